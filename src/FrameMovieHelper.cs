/*
 * An editor context-menu tool that fills a FrameMovie's run and stand sprite arrays from Resources
 * under Skin/skinroot.
 */
using UnityEngine;

public class FrameMovieHelper : MonoBehaviour {
	public string skinroot;

	[ContextMenu("SetFrameMovie")]
	public void SetFrameMovie()
	{
		FrameMovie frameMovie = this.gameObject.GetComponent<FrameMovie>();

		for (int i = 0; i<12; i++)
		{
			string path ="";
			// Run frames come from folder 1, and the second number is one higher than the first.
			// For i=3 the path ends in _0003_跑0004. The run array needs at least 12 slots.
			path= UtilTools.StringBuilder("Skin/", skinroot, "/1/_00", i.ToString("D2"),"_跑00", (i+1).ToString("D2"));
			var loadSprite = Resources.Load<Sprite>(path);
            frameMovie.run[i] = loadSprite;
		}
        for (int i = 0; i < 7; i++)
        {
            string path="";
            path = UtilTools.StringBuilder("Skin/", skinroot, "/2/_00", i.ToString("D2"), "_站00", (i + 1).ToString("D2"));
            var loadSprite = Resources.Load<Sprite>(path);
            frameMovie.stand[i] = loadSprite;
        }
	}

	void Start () 
	{
		
	}

	void Update () {
		
	}
}
