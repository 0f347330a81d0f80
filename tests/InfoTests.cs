using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InfoTests
{
    static GameObject Child(string name) => UIManager.GetPanelGameObject<InfoPanel>().FindChild(name);

    static void Click(string name, float seconds = 0.6f)
    {
        UserInput.Click(UserInput.Target(name));
        Host.Run(seconds);
    }

    static bool At(string name, string mark) => Child(name).transform.position == Child(mark).transform.position;

    [Fact]
    public void ScoreModeOpensInfoWithTheLastThumbnailHelpAndTabs()
    {
        Sandbox.Launch(6);
        Click("RecordBtn");
        Click("ScoreMode");
        Assert.False(Child("NoMovie").activeSelf);
        Assert.True(Child("PlayMovie").activeSelf);
        Assert.Equal(854, Child("MovieImage").GetComponent<Image>().sprite.texture.height);

        Click("Help");
        Assert.True(Child("CloseSettingBtn").activeSelf);
        Assert.True(At("Tip", "OpenPosition"));
        Click("CloseSettingBtn");
        Assert.True(At("Tip", "ClosePosition"));

        Click("SongBtn1");
        Assert.True(At("SongRoot", "SongRootOpen") && At("InfoRoot", "SongPos"));
        Click("MovieBtn1");
        Assert.True(At("MovieRoot", "MovieRootOpen") && At("SongRoot", "SongRootClose"));
        Click("Close");
        Assert.Null(UIManager.GetPanelGameObject<InfoPanel>());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RowsOnlyForSongsWithProgress(bool played)
    {
        Sandbox.Launch();
        SongInfo[] songs = TemplateManager.GetTemplateData<SongInfoData>().data;
        if (played)
        {
            Player.main.songPercent[songs[0].ID] = 0.5f;
            Player.main.songPercent[songs[2].ID] = 0.001f;
            Player.main.songPercent[songs[3].ID] = 0f;
        }
        UIManager.CreatePanel<InfoPanel>();
        Host.Run(0.2f);
        Transform rows = Child("SongInfoRoot").transform;
        Assert.Equal(played ? 2 : 0, rows.childCount);
        Assert.Equal(!played, Child("NoSong").activeSelf);
        Assert.True(Child("NoMovie").activeSelf);
        if (!played) return;
        Assert.Equal(songs[0].Name, rows.GetChild(0).gameObject.FindChild<Text>("Name").text);
        Assert.Equal("50%", rows.GetChild(0).gameObject.FindChild<Text>("Percent").text);
        Assert.Equal("1%", rows.GetChild(1).gameObject.FindChild<Text>("Percent").text);

        InfoPanel info = UIManager.GetPanelScript<InfoPanel>();
        info.Close();
        info.Open();
        Host.Run(0.2f);
        Assert.Equal(2, rows.childCount);
    }
}
