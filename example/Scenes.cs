// The scenes, built in code as the Unity editor would have saved them: the objects, their scripts
// and the values set in the Inspector. World units: the screen spans x -8.9 to 8.9, y -5 to 5.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Builds the named scene; an unknown name only prints a note, so that scene stays empty.
    /// </summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "Loading": LoadingScene(); break;
            case "Title": TitleScene(); break;
            case "Game": GameScene(); break;
            case "Credit": CreditScene(); break;
            default: Console.WriteLine("[Scene] no script fills " + name + ": it is empty"); break;
        }
    }

    /// <summary>
    /// The parent is set with worldPositionStays false and the position as localPosition, so x and
    /// y are offsets from the parent; a null parent makes a root object, where they are world
    /// coordinates.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, float x, float y, string text, Transform parent = null, bool active = true)
    {
        Text label = Obj(name, x, y, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, float x, float y, Action click, Transform parent = null, bool active = true)
    {
        // A button is a label whose caption is its own name, so Host.Tap and Host.Show find it by
        // that name.
        Button button = Label(name, x, y, name, parent, active).gameObject.AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    // A private [SerializeField] field, as the Inspector sets it.
    static void Serialized(object script, string field, object value)
    {
        // Sets a private instance field by name through reflection. A misspelt name makes GetField
        // return null, and SetValue then throws NullReferenceException; a value of the wrong type
        // makes SetValue throw ArgumentException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    static void LoadingScene()
    {
        Serialized(Obj("Loading").AddComponent<Loading>(), "slider", Obj("Slider", 0, -3).AddComponent<Slider>());
    }

    static void TitleScene()
    {
        Obj("Main Camera").AddComponent<Camera>();
        Title t = Obj("Title").AddComponent<Title>();
        t.BgObj = Obj("Background");
        t.doorObj = Obj("Door");
        t.doorAddX = -4;
        t.doorReachX = -4;
        t.cameraZoomAdd = -2;
        t.cameraZoomEnd = 4;
        t.steakObj = Obj("Steak", 0, 0, null, false);
        t.steakObj.transform.localScale = Vector3.zero;
        t.steakScaleAdd = 2;
        t.steakScaleEnd = 1.5f;
        t.steakRotateZAdd = 360;
        t.steakFrontMoveTime = 0.5f;
        t.steakScaleEndFront = 1;
        t.steakRotateEndFront = 0;
        // Both logos start inactive. IkinariLogo keeps (0, 2.5) as its end position and starts 12
        // units to the right of it, and SteakLogo keeps this object's scale as its end scale and
        // grows from zero.
        t.ikinariLogoObj = Obj("IkinariLogo", 0, 2.5f, null, false);
        t.ikinariLogoObj.AddComponent<IkinariLogo>();
        t.steakLogoObj = Obj("SteakLogo", 0, 1, null, false);
        t.steakLogoObj.AddComponent<SteakLogo>();
        // The four buttons and both high score labels start hidden, and each button calls Title's
        // own handler.
        t.endlessButtonObj = Btn("EndlessButton", 0, -1, t.endlessButtonClick, null, false).gameObject;
        t.helpButtonObj = Btn("HelpButton", -4, -3, t.helpButtonClick, null, false).gameObject;
        t.creditButtonObj = Btn("CreditButton", 0, -3, t.creditButtonClick, null, false).gameObject;
        // Host.Tap needs the object name PrivacyButton, not the field's spelling.
        t.pribacyButtonObj = Btn("PrivacyButton", 4, -3, t.pribacyButtonClick, null, false).gameObject;
        t.HighScoreTelopText = Label("HighScoreTelop", -1, -4.5f, "HIGH SCORE", null, false);
        t.HighScoreNumText = Label("HighScoreNum", 1, -4.5f, "", null, false);
        // HelpText and the close button are children of the hidden help window, so they show only
        // while it is active, and Show prints them indented under it.
        t.helpWinodwObj = Obj("HelpWindow", 0, 0, null, false);
        HelpWindow help = t.helpWinodwObj.AddComponent<HelpWindow>();
        Label("HelpText", 0, 0, "スワイプでステーキを投げて、カウンターに着く前にお客様に届けよう", help.transform);
        help.closeButton = Btn("HelpCloseButton", 6, 3.5f, help.closeButtonClick, help.transform);
    }

    static void GameScene()
    {
        GameControl gc = Obj("GameControl").AddComponent<GameControl>();
        gc.shareController = gc.gameObject.AddComponent<ShareController>();
        gc.pausableScript = Obj("Pausable").AddComponent<Pausable>();
        gc.scoreText = Label("Score", -7, 4.5f, "");
        gc.allowDispMag = 0.01f;
        gc.Player = Obj("Player", -7, -2);
        gc.Player.AddComponent<Animator>();
        gc.arrowUI = Obj("Arrow", -7, -2, null, false);

        GameObject ground = Obj("Ground", 0, -4);
        // The ground is 40 wide and 2 high at y -4. If centred, it spans y -5 to -3, the bottom of
        // the screen, and reaches far past both of its sides.
        ground.tag = "StageGround";
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);

        gc.steakPrefab = Obj("Steak");
        gc.steakPrefab.AddComponent<SpriteRenderer>();
        gc.steakPrefab.AddComponent<Rigidbody2D>().mass = 1.5f;
        gc.steakPrefab.AddComponent<CapsuleCollider2D>().size = new Vector2(0.6f, 0.4f);
        gc.steakPrefab.AddComponent<Steak>().interval = 0.1f;
        Engine.Prefab(gc.steakPrefab);
        // The steak manager stands at (-8.3, -2.7), near the player at (-7, -2), and its baking
        // steak waits hidden near the top-left at y 3.
        gc.steakManager = Obj("SteakManager", -8.3f, -2.7f).AddComponent<SteakManager>();
        gc.steakManager.steakPrefab = gc.steakPrefab;
        gc.steakManager.bakeSteakObj = Obj("BakingSteak", -8.3f, 3, null, false);
        gc.steakManager.pausableScript = gc.pausableScript;
        gc.steakManager.interval = 2;

        GameObject hitEffect = Engine.Prefab(Obj("HitEffect"));
        hitEffect.AddComponent<ParticleSystem>();
        // Both customer kinds share one hit effect. Only the hopper has enemyType and jumpPower
        // set, so the walker keeps Enemy's defaults for them.
        GameObject walker = Customer<EnemyNormal>("Customer", hitEffect).gameObject;
        EnemyJump hop = Customer<EnemyJump>("HoppingCustomer", hitEffect);
        hop.enemyType = Enemy.ENEMY_TYPE.ENEMY_TYPE_JUMP;
        hop.jumpPower = 300;
        GameObject hopper = hop.gameObject;

        GameObject popup = Obj("ScorePopup");
        addScore score = popup.AddComponent<addScore>();
        // The combo line sits 0.6 above the points line, and comboColorList runs white, yellow,
        // orange.
        score.comboTextMesh = Obj("ComboText", 0, 0.6f, popup.transform).AddComponent<TextMesh>();
        score.scoreTextMesh = Obj("PointText", 0, 0, popup.transform).AddComponent<TextMesh>();
        score.addY = 1;
        score.addAlpha = -1;
        score.comboColorList = new List<Color> { new Color(1, 1, 1), new Color(1, 1, 0), new Color(1, 0.5f, 0) };
        Engine.Prefab(popup);

        // WaveText hides itself in its Start, which runs before EnemyManager's shows the first wave.
        WaveText wave = Obj("WaveText", 0, 2).AddComponent<WaveText>();
        wave.waveText = Label("WaveTitle", 0, 0, "", wave.transform);
        wave.contentTextList.Add(Label("WaveLine1", 0, -1, "", wave.transform));
        wave.contentTextList.Add(Label("WaveLine2", 0, -2, "", wave.transform));

        hukidasi bubble = Obj("Hukidasi", 0, 0, null, false).AddComponent<hukidasi>();
        bubble.text = Label("HukidasiText", 0, 0, "", bubble.transform);

        EnemyManager em = Obj("EnemyManager").AddComponent<EnemyManager>();
        gc.enemyManager = em;
        em.gameControll = gc;
        em.pausableScript = gc.pausableScript;
        em.addScorePrefab = popup;
        em.waveTextScr = wave;
        em.hukidasiScr = bubble;
        em.enemyPointManager = Obj("EnemyPointManager").AddComponent<EnemyPointManager>();
        // Both kinds are listed for EnemyPointManager, while each level below picks from its own
        // list.
        em.enemyPointManager.enemyPrefabList = new List<GameObject> { walker, hopper };
        // Wave 1 walkers; wave 2 brings hoppers; the last wave comes faster.
        em.randomLevelList.Add(Level(20, 4, walker));
        em.randomLevelList.Add(Level(20, 4, walker, hopper));
        em.randomLevelList.Add(Level(20, 2, walker, hopper));

        // If centred, the welcome area spans x 6.5 to 7.5 and y -4 to 0. Customers start at x 9.5,
        // past the right edge at 8.9, so one moving left crosses this area before the counter
        // trigger at x -6, which is 0.5 wide.
        GameObject area = Obj("IrassyaimaseArea", 7, -2);
        area.AddComponent<BoxCollider2D>().size = new Vector2(1, 4);
        // Both areas are triggers, so bodies pass through them instead of being stopped.
        area.GetComponent<BoxCollider2D>().isTrigger = true;
        area.AddComponent<IrassyaimaseArea>();
        GameObject counter = Obj("Goal", -6, -2);
        counter.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 4);
        counter.GetComponent<BoxCollider2D>().isTrigger = true;
        Goal goal = counter.AddComponent<Goal>();
        goal.gameControll = gc;
        goal.enemyManager = em;
        goal.steakManager = gc.steakManager;

        // Confetti sits at y 5, the top edge of the screen.
        gc.confettiEffObj = Obj("Confetti", 0, 5);
        gc.confettiEffObj.AddComponent<ParticleSystem>();
        gc.congraImageObj = Obj("CongraImage", 0, 3, null, false);
        gc.congraImageObj.AddComponent<CongraImage>();

        gc.resultWindow = Obj("ResultWindow", 0, 0, null, false).AddComponent<ResultWindow>();
        ResultWindow rw = gc.resultWindow;
        rw.actionType = ResultWindow.ACTION_TYPE.ACTION_TYPE_SLIDE_UP;
        rw.damping = 0.5f;
        rw.scoreText = Label("ResultScore", 0, 1, "", rw.transform);
        rw.retryButton = Btn("RetryButton", -3, -2, rw.retryButtonClick, rw.transform);
        rw.homeButton = Btn("ResultTitleButton", 0, -2, rw.titleButtonClick, rw.transform);
        // The share button calls GameControl's handler, not ResultWindow's, and no field keeps it.
        Btn("ShareButton", 3, -2, gc.twitterButtonClick, rw.transform);
        rw.newRecordObj = Label("NewRecord", 0, 2.5f, "NEW RECORD!", rw.transform, false).gameObject;
        rw.newRecordObj.AddComponent<NewRecordText>();

        // The pause button sits near the top-right corner at (8.9, 5). The Resume button under the
        // pause menu is also kept in no field.
        gc.pauseButtonObj = Btn("PauseButton", 8, 4.5f, gc.pauseButtonClick).gameObject;
        gc.pauseUI = Obj("PauseMenu", 0, 0, null, false);
        Btn("ResumeButton", 0, 1, gc.resumeButtonClick, gc.pauseUI.transform);
        gc.titleButtonObj = Btn("PauseTitleButton", 0, -1, gc.titleButtonClick, gc.pauseUI.transform).gameObject;
    }

    /// <summary>
    /// Builds one customer template with the Enemy tag, a sprite, an animator, a body, a box
    /// collider and the script T, all with the shared hit effect and the same move values. It
    /// starts at (9.5, -2.5), just past the right edge of the screen and half a unit above the
    /// ground's top at -3.
    /// </summary>
    static T Customer<T>(string name, GameObject hitEffect) where T : Enemy, new()
    {
        GameObject g = Obj(name, 9.5f, -2.5f);
        g.tag = "Enemy";
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<BoxCollider2D>();
        T customer = g.AddComponent<T>();
        customer.hitEffPrefab = hitEffect;
        customer.readyMoveDist = 1;
        customer.moveDist = 1;
        customer.interval = 0.1f;
        Engine.Prefab(g);
        return customer;
    }

    static EnemyManager.RandomLevelData Level(int progressTime, float interval, params GameObject[] kinds)
    {
        // Every level here uses randomAddHigh 1, and the kinds are copied into a new list.
        return new EnemyManager.RandomLevelData { progressTime = progressTime, randomInterval = interval, randomAddHigh = 1, randomEnemyPrefabList = new List<GameObject>(kinds) };
    }

    /// <summary>
    /// The credit scene has no camera, and the exit button's handler belongs to a separate ExitGame
    /// object.
    /// </summary>
    static void CreditScene()
    {
        Link("SoundCreditButton", 2, "https://example.com/sound-effects");
        Link("MusicCreditButton", 1, "https://example.com/music");
        Btn("ExitButton", 0, -2, Obj("ExitGame").AddComponent<ExitGame>().exit);
        TextMesh credit = Obj("CreditText", 0, 4).AddComponent<TextMesh>();
        credit.text = "CREDIT";
        credit.gameObject.AddComponent<testText>();
    }

    static void Link(string name, float y, string url)
    {
        // The button is made with no handler because OpenURL must first be added to its object.
        // onClick is then pointed at the link once its private _url is set.
        Button button = Btn(name, 0, y, null);
        OpenURL link = button.gameObject.AddComponent<OpenURL>();
        Serialized(link, "_url", url);
        button.onClick = link.onClickButton;
    }
}
