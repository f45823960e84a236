/*
 * Drives the loading and Title scenes through the test host and checks four things. Loading hands
 * over to the title, the opening animation plays in order or is skipped by a touch, the help
 * window opens by itself on the first run and blocks the other buttons, and each title button has
 * its effect. Host.Tap returns whether a tap was accepted, which the help test uses to tell
 * blocked buttons from active ones.
 */
using UnityEngine;
using Xunit;
using static Sound.SE_CHANNEL;

public class TitleTests : GameTest
{
    [Fact]
    public void LoadingLeadsToTheTitleAfterThreeSecondsOrOnceTheAdsHaveLoaded()
    {
        Host.Start();
        // Without the ad load flag the title appears between 2.9 and 3.1 seconds after start; with
        // _isFirstLoaded set it appears after one step.
        Wait(2.9f);
        Assert.Null(Find<Title>());
        Wait(0.2f);
        Assert.NotNull(Find<Title>());

        Fresh();
        AdMob.Instance._isFirstLoaded = true;
        Host.Start();
        Step();
        Assert.NotNull(Find<Title>());
    }

    [Fact]
    public void OpeningPlaysThroughToTheButtonsAndTheHighScore()
    {
        // The high score is set to 120 before loading, so the title shows it once the opening
        // ends.
        SaveData.Instance.highScore = 120;
        Load("Title");
        Step();
        // The opening runs in order: start sound, the door slides to x ≤ -4, the camera settles at
        // size 4, and the tilted steak grows to at least 1.5, then returns to scale 1 as the logo
        // appears.
        Until(() => Playing(SE_CHANNEL_SE_1) == "game_swordman-start1");
        Until(() => Obj("Door").transform.position.x <= -4);
        Until(() => Find<Camera>().orthographicSize == 4);
        Assert.True(Obj("Steak").activeSelf);
        Until(() => Obj("Steak").transform.localScale.x >= 1.5f);
        Assert.NotEqual(0, Obj("Steak").transform.eulerAngles.z);
        Until(() => Obj("IkinariLogo").activeSelf);
        Assert.Equal(1, Obj("Steak").transform.localScale.x);
        Step();
        // The first logo slides in from the right to x = 0 before the second logo shows. The
        // buttons appear only after the second logo has settled at scale 1.
        Assert.True(Obj("IkinariLogo").transform.position.x > 1);
        Assert.False(Obj("SteakLogo").activeSelf);
        Until(() => Obj("SteakLogo").activeSelf);
        Assert.Equal(0, Obj("IkinariLogo").transform.position.x);
        Assert.False(Obj("EndlessButton").activeSelf);
        Until(() => Obj("EndlessButton").activeSelf);
        Assert.Equal(1, Obj("SteakLogo").transform.localScale.x);
        foreach (string name in new[] { "HelpButton", "CreditButton", "PrivacyButton", "HighScoreTelop", "HelpWindow" })
        {
            Assert.True(Obj(name).activeSelf, name);
        }
        Assert.Equal("120", TextOf("HighScoreNum"));
    }

    [Fact]
    public void TouchSkipsTheOpeningToItsEnd()
    {
        Load("Title");
        Wait(1);
        // A press one second in jumps to the final state within two steps: final camera size,
        // scales and logo position, the door and background hidden, and no sound on SE_1.
        Input.Press(Vector2.zero);
        Step();
        Step();
        Assert.True(Obj("EndlessButton").activeSelf);
        Assert.True(Obj("HighScoreNum").activeSelf);
        Assert.False(Obj("Door").activeSelf);
        Assert.False(Obj("Background").activeSelf);
        Assert.Equal(4, Find<Camera>().orthographicSize);
        Assert.Equal(1, Obj("Steak").transform.localScale.x);
        Assert.Equal(new Vector3(0, 2.5f), Obj("IkinariLogo").transform.position);
        Assert.Equal(1, Obj("SteakLogo").transform.localScale.x);
        Assert.Null(Playing(SE_CHANNEL_SE_1));
    }

    [Fact]
    public void HelpOpensByItselfOnTheFirstRunOnlyAndBlocksTheButtonsWhileOpen()
    {
        // On a first run the help window opens by itself, and while it is open, taps on other
        // buttons return false.
        SkipOpening();
        Assert.True(Obj("HelpWindow").activeSelf);
        Assert.False(Host.Tap("EndlessButton"));
        Assert.True(Host.Tap("HelpCloseButton"));
        Assert.False(Obj("HelpWindow").activeSelf);
        Assert.True(Host.Tap("HelpButton"));
        Assert.True(Obj("HelpWindow").activeSelf);
        Assert.False(Host.Tap("CreditButton"));
        Assert.True(Host.Tap("HelpCloseButton"));

        // After Fresh the help window stays closed, and Endless opens the game with the random
        // enemy mode.
        Fresh();
        SkipOpening();
        Assert.False(Obj("HelpWindow").activeSelf);
        Assert.True(Host.Tap("EndlessButton"));
        Assert.NotNull(Find<GameControl>());
        Assert.Equal(EnemyManager.ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM, EnemyManager.enemyManagerState);
    }

    [Fact]
    public void TitleButtonsOpenThePolicyAndLoadTheirScenes()
    {
        SkipOpening();
        Host.Tap("HelpCloseButton");
        // The privacy button's effect shows up as an OpenURL line in the host output.
        Host.Tap("PrivacyButton");
        Assert.Contains("[OpenURL] https://www.veltebex.example/", Output);
        // The start button sets the stage mode on the static enemyManagerState and loads
        // StageSelect, which removes the title.
        Find<Title>().startButtonClick();
        Step();
        Assert.Equal(EnemyManager.ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_STAGE, EnemyManager.enemyManagerState);
        Assert.Contains("[Scene] StageSelect loaded", Output);
        Assert.Null(Find<Title>());

        SkipOpening();
        // A credit tap is accepted and leaves an ExitGame component in the scene.
        Assert.True(Host.Tap("CreditButton"));
        Assert.NotNull(Find<ExitGame>());
    }
}
