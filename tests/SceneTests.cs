using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneTests
{
    static Transform Points(params float[] xs)
    {
        Transform root = new GameObject("RevivePoints").transform;
        foreach (float x in xs)
        {
            new GameObject("P").transform.SetParent(root);
            root.GetChild(root.childCount - 1).position = new Vector3(x, 1, 0);
        }
        return root;
    }

    static ReviveMgr ReviveMgrWith(params float[] xs)
    {
        Sandbox.Enter();
        ReviveMgr mgr = new GameObject("ReviveMgr").AddComponent<ReviveMgr>();
        mgr.AddLevelRevivePoints(Points(xs));
        return mgr;
    }

    static SpringPlayer Runner(float x)
    {
        GameObject go = new GameObject("Player", typeof(CharacterController));
        go.tag = "Player";
        go.transform.position = new Vector3(x, 0, 0);
        return go.AddComponent<SpringPlayer>();
    }

    static void Click(string name, float seconds = 1)
    {
        UserInput.Click(UserInput.Target(name));
        Host.Run(seconds);
    }

    /// <summary>
    /// A GamePanelMgr of the level or festival scene after the start: every object it names is a new
    /// object, each sprite list has four sprites, and a run is timed.
    /// </summary>
    static GamePanelMgr PanelMgr(bool festival)
    {
        Sandbox.Launch();
        SpringModeCon.main.isSpringMode = festival;
        new GameObject("TimeCtrl").AddComponent<TimeCtrl>();
        GameObject go = new GameObject("GamePanelMgr");
        go.SetActive(false);
        GamePanelMgr mgr = go.AddComponent<GamePanelMgr>();
        foreach (FieldInfo f in typeof(GamePanelMgr).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(mgr, new GameObject(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(mgr, new GameObject(f.Name, f.FieldType).GetComponent(f.FieldType));
            else if (f.FieldType == typeof(List<Sprite>)) f.SetValue(mgr, new List<Sprite>(new Sprite[4]));
        }
        mgr.resultTime.transform.SetParent(new GameObject("Time").transform);
        go.SetActive(true);
        Host.Step();
        return mgr;
    }

    [Fact]
    public void FestivalBackLoadsTheMenuOnceUnfrozenAndAGonePanelHearsNoRevive()
    {
        List<string> errors = new List<string>();
        Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) errors.Add(text.Split(" couldn't")[0]); };
        GamePanelMgr mgr = PanelMgr(true);
        Application.logMessageReceived += log;
        try
        {
            Singleton<GameEvent>.Instance.heroDie();
            Host.Run(1);
            Assert.True(mgr.resultLose.activeSelf);
            mgr.pause.onClick.Invoke();
            Assert.Equal(0, Time.timeScale);
            mgr.BackBtn.onClick.Invoke();
            Assert.Equal(new[] { "Scene with build index: 0" }, errors.Where(e => e.StartsWith("Scene")));
            Assert.Equal(1, Time.timeScale);
            mgr.gameObject.SetActive(false);
            Assert.Null(Record.Exception(() => Singleton<GameEvent>.Instance.revive()));
        }
        finally
        {
            Application.logMessageReceived -= log;
            Object.DestroyImmediate(mgr.gameObject);
        }
    }

    [Fact]
    public void ADeathWithNoRevivesLeftShowsTheGameOverPanel()
    {
        GamePanelMgr mgr = PanelMgr(false);
        GlobalData.reviveTimes = 0;
        try
        {
            Singleton<GameEvent>.Instance.heroDie();
            Host.Run(1);
            Assert.True(mgr.overobj.gameObject.activeSelf);
            Assert.False(mgr.finishobj.gameObject.activeSelf);
        }
        finally
        {
            GlobalData.reviveTimes = 999;
            Object.DestroyImmediate(mgr.gameObject);
        }
    }

    [Fact]
    public void SpringAndLevelStartsReachTheirSceneLoads()
    {
        List<string> errors = new List<string>();
        Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) errors.Add(text.Split(" couldn't")[0]); };
        Application.logMessageReceived += log;
        try
        {
            Sandbox.Launch(5.5f);
            Click("Start", 6);
            Assert.True(UIManager.HasPanel<LoadingPanel>());
            Assert.True(SpringModeCon.main.isSpringMode);
            Assert.Equal(1, UserInput.Target("ProgressSlider").GetComponent<UnityEngine.UI.Slider>().value);
            Assert.Equal(new[] { "Scene with build index: 3" }, errors);

            Sandbox.Enter();
            CSData data = new CSData();
            data.coin = 5;
            data.Save();
            Sandbox.Start(5.5f);
            GlobalData.gameMode = GameModel.ENDLESS;
            Click("Info");
            UserInput.Drag(UserInput.Target("Scroll"), new Vector2(-340, 0));
            Host.Run(1);
            Click("CoinUnlockBtn");
            Click("CommitBtn");
            UserInput.Drag(UserInput.Target("Scroll"), new Vector2(-340, 0));
            Host.Run(1);
            Click("StartBtn", 2);
            Assert.Equal(GameModel.LEVEL, GlobalData.gameMode);
            Assert.Equal(1, GlobalData.curLevel);
            Assert.Equal("Scene with build index: 1", errors.Last());
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
    }

    [Theory]
    [InlineData(7, 5)]
    [InlineData(5, 5)]
    [InlineData(12, 10)]
    [InlineData(-3, 0)]
    public void ReviveTakesTheNearestPointBehindOrTheFirst(float x, float revive)
    {
        Assert.Equal(revive, ReviveMgrWith(0, 10, 5).GetRevivePoints(new Vector3(x, 3, 0)).x);
    }

    [Fact]
    public void LevelPointsReplaceEarlierOnesAndEndlessChunksAddUp()
    {
        Assert.Equal(4, ReviveMgrWith().GetRevivePoints(new Vector3(4, 0, 0)).x);
        ReviveMgr mgr = ReviveMgrWith(0, 10);
        mgr.AddLevelRevivePoints(Points(20));
        Assert.Equal(20, mgr.GetRevivePoints(new Vector3(15, 0, 0)).x);
        Transform chunk = Points(30);
        mgr.AddEndlessRevivePoints(chunk);
        Assert.Equal(30, mgr.GetRevivePoints(new Vector3(35, 0, 0)).x);
        Object.DestroyImmediate(chunk.gameObject);
        Assert.Equal(20, mgr.GetRevivePoints(new Vector3(35, 0, 0)).x);
    }

    [Fact]
    public void TimeCtrlKeepsTheFurthestProgressAndTimesOnlyTheRun()
    {
        Sandbox.Enter();
        TimeCtrl run = new GameObject("TimeCtrl").AddComponent<TimeCtrl>();
        run.totalProgress = 10;
        Transform hero = Runner(-2).transform;
        Host.Run(1);
        Assert.Equal(1, run.time, 2);
        Assert.Equal(0, run.progress);

        hero.position = new Vector3(5, 0, 0);
        Host.Step();
        hero.position = new Vector3(3, 0, 0);
        Host.Step();
        Assert.Equal(50, run.progress);
        Assert.Equal(7, run.distance, 3);

        Singleton<GameEvent>.Instance.heroDie();
        float time = run.time;
        hero.position = new Vector3(12, 0, 0);
        Host.Run(1);
        Assert.Equal(time, run.time);
        Assert.Equal(50, run.progress);

        Singleton<GameEvent>.Instance.revive();
        Host.Step();
        Assert.True(run.time > time);
        Assert.Equal(100, run.progress);
    }

    [Fact]
    public void RunEventsReachTheSceneListenersUntilTheyAreDisabled()
    {
        Sandbox.Enter();
        SpringPlayer player = Runner(0);
        GameObject monster = new GameObject("Monster");
        monster.AddComponent<MonsterMoveBase>();
        monster.SetActive(false);
        MonsterFat_1 fat = new GameObject("MonsterFat_1").AddComponent<MonsterFat_1>();
        fat.monsterPre = monster.GetComponent<MonsterMoveBase>();
        fat.birthPos = new GameObject("Birth").transform;
        Host.Step();
        fat.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
        foreach (Transform m in fat.birthPos) m.gameObject.SetActive(true);
        Host.Run(1);
        Singleton<GameEvent>.Instance.heroDie();
        Assert.Equal(HeroBase.HeroState.die, player.curState);
        Assert.Equal(-1, fat.birthPos.GetChild(1).localPosition.x - 1.4f, 1);

        Singleton<GameEvent>.Instance.revive();
        Assert.Equal(HeroBase.HeroState.run, player.curState);
        Assert.Equal(new[] { 0, 1.4f, 2.8f }, fat.birthPos.Cast<Transform>().Select(m => m.localPosition.x));

        Singleton<GameEvent>.Instance.finishRun();
        Assert.Equal(HeroBase.HeroState.stand, player.curState);
        player.gameObject.SetActive(false);
        Singleton<GameEvent>.Instance.heroDie();
        Assert.Equal(HeroBase.HeroState.stand, player.curState);
    }
}
