using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorToolTests
{
    /// <summary>
    /// Runs the action of the component's context menu with that name, as the editor does.
    /// </summary>
    static void Menu(Component c, string item)
    {
        c.GetType().GetMethods().Single(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == item).Invoke(c, null);
    }

    static T Make<T>(string name) where T : Component
    {
        return new GameObject(name, typeof(RectTransform)).AddComponent<T>();
    }

    [Fact]
    public void MapToolsBuildOnePiecePerLyricLineAndLineThem()
    {
        Sandbox.Enter();
        MapHelper map = Make<MapHelper>("Map");
        map.prefab = new GameObject("Piece", typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(Unit));
        Make<Text>("Text").transform.SetParent(map.prefab.transform);
        map.prefab.SetActive(false);
        map.LRCName = "L1";
        Menu(map, "CreatPrefabByTime");

        string lrc = Resources.Load<TextAsset>("Lrc/L1").text;
        Match[] lines = Regex.Matches(lrc, @"^\[(\d+):([\d.]+)\](.*?)\r?$", RegexOptions.Multiline).ToArray();
        float[] times = lines.Select(l => int.Parse(l.Groups[1].Value) * 60 + float.Parse(l.Groups[2].Value)).ToArray();
        Assert.Equal(lines.Length, map.transform.childCount);
        for (int i = 0; i < lines.Length; i++)
        {
            RectTransform piece = (RectTransform)map.transform.GetChild(i);
            float width = i + 1 < times.Length ? 200 * (times[i + 1] - times[i]) : 0;
            Assert.Equal(width, piece.sizeDelta.x, 2);
            Assert.Equal(width, piece.GetComponent<BoxCollider2D>().size.x, 2);
            Assert.Equal((times[i] - 0.6f) * 200 - 400, piece.anchoredPosition3D.x, 2);
            Assert.Equal(-286.5f, piece.anchoredPosition3D.y);
            Assert.Equal(lines[i].Groups[3].Value, piece.GetComponentInChildren<Text>().text);
            Assert.Equal(lines[i].Groups[3].Length > 0, piece.GetComponent<Image>().color == Color.green);
            Menu(piece.GetComponent<Unit>(), "GetTimeByPosition");
            Assert.Equal(times[i] - 0.3f, piece.GetComponent<Unit>().time, 3);
        }

        RectTransform first = (RectTransform)map.transform.GetChild(0);
        Unit unit = first.GetComponent<Unit>();
        unit.time = times[0] - 0.3f;
        Menu(unit, "GetPositionByTime");
        Assert.Equal(first.anchoredPosition3D.x, unit.oriPos.x, 2);
        first.localScale = new Vector3(2, 1, 1);
        MapChecker checker = map.gameObject.AddComponent<MapChecker>();
        checker.linePrefab = Make<Image>("Line").gameObject;
        checker.lineRoot = new GameObject("Lines", typeof(RectTransform)).transform;
        Menu(checker, "CheckMapSize");
        float w = 400 * (times[1] - times[0]);
        Assert.Equal(w, first.sizeDelta.x, 2);
        Assert.Equal(w, first.GetComponent<BoxCollider2D>().size.x, 2);
        Assert.Equal(1, first.localScale.x);

        Menu(checker, "CreatLine");
        Assert.Equal(4 * lines.Length, checker.lineRoot.childCount);
        Vector2[] sizes = Enumerable.Range(0, 4).Select(i => ((RectTransform)checker.lineRoot.GetChild(i)).sizeDelta).ToArray();
        Assert.Equal(new[] { new Vector2(w, 4), new Vector2(w, 4), new Vector2(4, 152), new Vector2(4, 152) }, sizes);
        Assert.Equal(first.anchoredPosition3D.x + w - 2, ((RectTransform)checker.lineRoot.GetChild(3)).anchoredPosition3D.x, 2);

        Menu(map, "RemoveTexts");
        Assert.Empty(map.GetComponentsInChildren<Text>());
        Assert.Equal(lines.Length, map.transform.childCount);
    }

    [Fact]
    public void SetFrameMovieFillsTheRunAndStandFramesOfTheSkin()
    {
        Sandbox.Enter();
        FrameMovie movie = Make<FrameMovie>("Skin");
        movie.run = new Sprite[12];
        movie.stand = new Sprite[7];
        FrameMovieHelper helper = movie.gameObject.AddComponent<FrameMovieHelper>();
        helper.skinroot = "Skin1";
        Menu(helper, "SetFrameMovie");
        Assert.Equal(Enumerable.Range(1, 12).Select(i => "_00" + (i - 1).ToString("D2") + "_跑00" + i.ToString("D2")), movie.run.Select(s => s.name));
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "_00" + (i - 1).ToString("D2") + "_站00" + i.ToString("D2")), movie.stand.Select(s => s.name));
    }
}
