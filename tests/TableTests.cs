using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests
{
    [Fact]
    public void RowsAreFoundByKeyAndARepeatedKeyKeepsItsFirstRow()
    {
        SongInfoData table = ScriptableObject.CreateInstance<SongInfoData>();
        table.data = new[]
        {
            new SongInfo { ID = 1, Name = "first" },
            new SongInfo { ID = 2, Name = "second" },
            new SongInfo { ID = 1, Name = "repeated" }
        };
        table.Init();
        Assert.Equal("first", table.GetTemplate(1).Name);
        Assert.Equal("second", table.GetTemplate(2).Name);
        Assert.Null(table.GetTemplate(3));
    }

    [Fact]
    public void IniTextWithWindowsLineEndingsGivesCleanValues()
    {
        LanguageStringData table = ScriptableObject.CreateInstance<LanguageStringData>();
        table.BuildIni("a=1\r\nb=2=3\r\n");
        table.Init();
        Assert.Equal("1", table.GetTemplate("a").Value);
        Assert.Equal("2=3", table.GetTemplate("b").Value);
    }

    [Fact]
    public void LoadedTablesDeriveTheirRowsFields()
    {
        Sandbox.Enter();
        bool loaded = false;
        TemplateManager.Init(() => loaded = true);
        Host.Run(0.1f);
        Assert.True(loaded);

        foreach (SongInfo song in TemplateManager.GetTemplateData<SongInfoData>().data)
        {
            Assert.Equal(Floats(song.CountDownpoints, ';'), song.countDownpoints);
            Assert.Equal(Floats(song.ColorChangeTime, ';'), song.colorChangeTimes);
            float[] rgb = Floats(song.ColorBase, ',');
            Assert.Equal(new Color(rgb[0] / 255f, rgb[1] / 255f, rgb[2] / 255f, 0f), song.colorBase);
        }
        AlbumInfo locked = TemplateManager.GetTemplateData<AlbumInfoData>().data.First(a => !string.IsNullOrEmpty(a.NeedSongs));
        Assert.Equal(locked.NeedSongs.Split(';'), locked.needSongs);
    }

    static float[] Floats(string raw, char separator)
    {
        return raw.Split(separator).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }
}
