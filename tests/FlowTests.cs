using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Sound.SE_CHANNEL;

public class FlowTests : GameTest
{
    static GameControl Round()
    {
        Load("Game");
        Step();
        return Find<GameControl>();
    }

    [Fact]
    public void ScoreAboveTheHighScoreIsSavedBadgedAndShownOnTheTitle()
    {
        SaveData.Instance.highScore = 50;
        SaveData.Instance.Save();
        GameControl gc = Round();
        gc.addScore(58);
        gc.resultAction(false);
        Assert.Equal("58", Settled().scoreText.text);
        Text badge = Obj("NewRecord").GetComponent<Text>();
        Assert.True(badge.gameObject.activeSelf);
        Until(() => !badge.enabled, 1);
        Until(() => badge.enabled, 1);

        Fresh();
        Load("Title");
        Step();
        Assert.Equal("58", TextOf("HighScoreNum"));
    }

    [Fact]
    public void ScoreNotAboveTheHighScoreGetsNoBadge()
    {
        SaveData.Instance.highScore = 58;
        GameControl gc = Round();
        gc.addScore(58);
        gc.resultAction(true);
        Settled();
        Assert.False(Obj("NewRecord").activeSelf);
        Assert.Equal(58, SaveData.Instance.highScore);
    }

    [Fact]
    public void PauseStopsClockAnimationsBodiesAndBakeSoundAndResumeBringsThemBack()
    {
        GameControl gc = Round();
        Wait(2.2f);
        Enemy customer = Customer(3);
        Throw(200, 200);
        Rigidbody2D steak = Find<Steak>().GetComponent<Rigidbody2D>();
        Assert.Equal("205", Playing(SE_CHANNEL_SE_1));
        Host.Tap("PauseButton");
        Assert.True(Obj("PauseMenu").activeSelf);
        Vector3 flying = steak.transform.position, walking = customer.transform.position;
        float clock = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time;
        Wait(1);
        Assert.Equal(flying, steak.transform.position);
        Assert.Equal(walking, customer.transform.position);
        Assert.Equal(clock, MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time);
        Assert.Equal(0, gc.Player.GetComponent<Animator>().speed);
        Assert.Equal(0, customer.GetComponent<Animator>().speed);
        Assert.Null(Playing(SE_CHANNEL_SE_1));
        Assert.False(Host.Tap("PauseButton"));

        Host.Tap("ResumeButton");
        Assert.False(Obj("PauseMenu").activeSelf);
        Assert.Equal("205", Playing(SE_CHANNEL_SE_1));
        Assert.Equal(1, customer.GetComponent<Animator>().speed);
        Step();
        Assert.True(steak.transform.position.x > flying.x);
        Assert.True(customer.transform.position.x < walking.x);
        Assert.True(MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time > clock);
    }

    [Fact]
    public void RetryTitleStageAndGameOverLeaveTheRound()
    {
        GameControl gc = Round();
        gc.resultAction(false);
        ResultWindow rw = Settled();
        Assert.True(rw.retryButton.Click());
        Assert.False(rw.retryButton.Click());
        Assert.False(rw.homeButton.Click());
        Step();
        GameControl again = Find<GameControl>();
        Assert.NotSame(gc, again);

        Step();
        Assert.Equal("tw079", Playing(SE_CHANNEL_MAX));
        again.resultAction(false);
        Settled();
        Assert.True(Host.Tap("ResultTitleButton"));
        Assert.NotNull(Find<Title>());
        Assert.Null(Playing(SE_CHANNEL_MAX));

        Round();
        Host.Tap("PauseButton");
        Button title = Obj("PauseTitleButton").GetComponent<Button>();
        Assert.True(Host.Tap("PauseTitleButton"));
        Assert.False(title.enabled);
        Assert.NotNull(Find<Title>());
        Assert.Null(Playing(SE_CHANNEL_MAX));

        gc = Round();
        gc.pauseExe();
        gc.stageButtonClick();
        Step();
        Assert.Contains("[Scene] StageSelect loaded", Output);
        Assert.Equal(1, MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale);
        gc = Round();
        gc.gameOver();
        Step();
        Assert.NotNull(Find<Title>());
    }

    [Fact]
    public void ShareOpensTheTweetPageWithTheScore()
    {
        GameControl gc = Round();
        gc.addScore(87);
        gc.resultAction(false);
        Settled();
        Host.Tap("ShareButton");
        Assert.Contains("[OpenURL] https://twitter.com/intent/tweet?text=", Output);
        Assert.Contains(Uri.EscapeDataString("87点"), Output);
    }

    [Fact]
    public void ClearingTheNewestStageUnlocksTheNextAndEnemyPointsMakeTheirCustomers()
    {
        GameControl gc = Round();
        gc.gameCrear();
        Step();
        Assert.Contains("[Scene] StageSelect loaded", Output);
        Fresh();
        Assert.Equal(2, SaveData.Instance.nextStage);
        gc = Round();
        gc.gameCrear();
        Fresh();
        Assert.Equal(2, SaveData.Instance.nextStage);

        Round();
        EnemyManager em = Find<EnemyManager>();
        EnemyPoint point = new GameObject("EnemyPoint").AddComponent<EnemyPoint>();
        point.transform.position = new Vector3(2, -2.5f);
        point.enemyKind = EnemyPoint.ENEMY_KIND.ENEMY_KIND_JUMP;
        point.enemyManager = em;
        point.enemyPointManager = em.enemyPointManager;
        Step();
        Enemy made = em.enemyObjList.Single().GetComponent<Enemy>();
        Assert.IsType<EnemyJump>(made);
        Assert.Same(em, made.enemyManager);
        Assert.Equal(2, made.transform.position.x);
    }

    [Fact]
    public void CreditLinksOpenExitQuitsAndTheTextCyclesColours()
    {
        Load("Credit");
        Step();
        Assert.True(Host.Tap("SoundCreditButton"));
        Assert.Contains("[OpenURL] https://example.com/sound-effects", Output);
        TextMesh text = Obj("CreditText").GetComponent<TextMesh>();
        Color before = text.color;
        Step();
        Assert.NotEqual(before, text.color);
        Assert.True(Host.Tap("ExitButton"));
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void SoundChannelsPlayStopPauseAndSetVolumesEachOnItsOwn()
    {
        Sound.LoadSe("juu", "Se/205");
        Sound.LoadSe("puyon", "Se/puyon1");
        Sound.LoadBgm("bgm", "BGM/tw079");
        Sound.PlaySe("juu", SE_CHANNEL_SE_1);
        Sound.PlaySe("puyon", SE_CHANNEL_SE_2);
        Sound.StopSe(SE_CHANNEL_SE_1);
        Assert.Null(Playing(SE_CHANNEL_SE_1));
        Assert.Equal("puyon1", Playing(SE_CHANNEL_SE_2));
        Sound.PauseSe(SE_CHANNEL_SE_2);
        Assert.Null(Playing(SE_CHANNEL_SE_2));
        Sound.UnPauseSe(SE_CHANNEL_SE_2);
        Assert.Equal("puyon1", Playing(SE_CHANNEL_SE_2));
        Sound.SeChangeVol(0.3f, SE_CHANNEL_SE_3);
        Assert.Equal(0.3f, Channel(SE_CHANNEL_SE_3).volume);
        Assert.Equal(1, Channel(SE_CHANNEL_SE_2).volume);
        Sound.PlayBgm("bgm");
        Assert.True(Channel(SE_CHANNEL_MAX).loop);
        Assert.Equal("tw079", Playing(SE_CHANNEL_MAX));
        Sound.BgmChageVol(0.4f);
        Assert.Equal(0.4f, Channel(SE_CHANNEL_MAX).volume);
        Assert.Equal(1, Channel(SE_CHANNEL_SE_2).volume);
        Sound.StopBgm();
        Assert.Null(Playing(SE_CHANNEL_MAX));
    }

    [Fact]
    public void MusicFadesOutOverFadeOutCountFramesThenStops()
    {
        GameControl gc = Round();
        gc.bgmFadeOut();
        for (int i = 0; i < 10; i++) Step();
        Assert.Equal(0.5f, Channel(SE_CHANNEL_MAX).volume, 3);
        Assert.Equal("tw079", Playing(SE_CHANNEL_MAX));
        for (int i = 0; i < 10; i++) Step();
        Assert.Equal(0, Channel(SE_CHANNEL_MAX).volume);
        Assert.Null(Playing(SE_CHANNEL_MAX));
    }
}
