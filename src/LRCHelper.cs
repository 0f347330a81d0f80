/*
 * Loads a lyric text resource by name from the "Lrc/" folder and parses each "[mm:ss]text" line
 * into a map from seconds (plus an offset) to the line's text. The result is both stored in the
 * public lrcs field and handed to the callback. Both happen inside the resource-load callback, so
 * lrcs holds the new data only once that has run.
 */
using System;
using UnityEngine;


public class LRCHelper
{
    private const string lrcPath = "Lrc/";

    public DictionaryEx<float, string> lrcs;

    public void Load(string name, float offSet, Action<DictionaryEx<float, string>> callback)
    {
        ResourceManager.LoadRes(UtilTools.StringBuilder(lrcPath, name), (args) =>
        {
            lrcs = new DictionaryEx<float, string>();

            TextAsset textAsset = (TextAsset)(args[0]);
            // Splits at the first blank line, and what follows the header block is read as timed
            // lines; a file with no blank line is read whole.
            string[] sArray = textAsset.text.Split(new string[] { "\n\r\n", "\n\n" }, 2, StringSplitOptions.None);

            // Removes carriage returns so Windows line endings don't stay at the end of each lyric
            // text; blank lines are then dropped by RemoveEmptyEntries.
            sArray[sArray.Length - 1] = sArray[sArray.Length - 1].Replace("\r", string.Empty);
            string[] array = sArray[sArray.Length - 1].Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string str = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                str = array[i];
                string[] ttTemp = str.Split(']');
                string[] sTimeTemp = ttTemp[0].Split(':');
                if (sTimeTemp.Length != 2)
                {
                    Debug.Log(str);
                }
                // Example: "[01:23.45]Hello" splits into "[01" and "23.45", giving 1 * 60 + 23.45
                // = 83.45 seconds.
                float time = UtilTools.FloatParse(sTimeTemp[0].Replace("[", string.Empty), 0) * 60 + UtilTools.FloatParse(sTimeTemp[1], 0);
                if (ttTemp.Length == 1)
                {
                    Debug.LogError(str);
                }
                if (lrcs.ContainsKey(time + offSet))
                {
                    Debug.LogError("ContainsKey:" + time);
                }
                // The key includes the offset, so with -0.3 the line above is stored at 83.15;
                // only the text between the first and second ']' is kept.
                lrcs.Add(time + offSet, ttTemp[1]);
            };
            if (callback != null)
                callback(lrcs);
        });
    }
}
