/*
 * Drives the Game scene through a test host, advancing simulated time with Wait, Step and Until
 * and sending touch commands, then checks steak baking, aiming and throwing, scoring and combos,
 * the wave banner, customer movement and the two ways a round ends. Each test loads the scene by
 * itself and reads state straight from components, from scene objects by name, from the sound
 * playing on each channel and from the host's text output. The assertions use fixed waits, so
 * changing bake, walk, blink or wave timing in the game moves these numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Sound.SE_CHANNEL;

public class RoundTests : GameTest
{
    [Fact]
    public void SteaksBakeIntoAStackUpToSteakMaxTakenFromTheTop()
    {
        Load("Game");
        SteakManager sm = Find<SteakManager>();
        Step();
        Assert.True(Obj("BakingSteak").activeSelf);
        Assert.Equal("205", Playing(SE_CHANNEL_SE_1));
        // The first steak lands between 1.9 and 2.1 seconds after the first frame, and the count
        // stays at zero until then.
        Wait(1.9f);
        Assert.Equal(0, sm.steakCount());
        Wait(0.2f);
        Assert.Equal(1, sm.steakCount());
        Assert.Equal("puyon1", Playing(SE_CHANNEL_SE_2));
        // Ten more seconds bring the stack to five and no further, and the baking object switches
        // off once the stack is full.
        Wait(10);
        Assert.Equal(5, sm.steakCount());
        Assert.False(Obj("BakingSteak").activeSelf);
        // The top of the stack is the steak object with the greatest y, and consumSteak must hand
        // back that same object and lower the count by one.
        GameObject top = Engine.objects.Where(g => g.GetComponent<Steak>() != null).OrderBy(g => g.transform.position.y).Last();
        Assert.Same(top, sm.consumSteak());
        Assert.Equal(4, sm.steakCount());
    }

    [Fact]
    public void TouchDragAndReleaseAimAndThrowTheTopSteak()
    {
        Load("Game");
        // At 2.2 seconds the first bake has just finished, so exactly one steak is ready, and the
        // count is read while the game is paused.
        Wait(2.2f);
        SteakManager sm = Find<SteakManager>();
        Host.Tap("PauseButton");
        Assert.Equal(1, sm.steakCount());
        Host.Tap("ResumeButton");
        Steak steak = Find<Steak>();
        GameObject arrow = Obj("Arrow");
        // Touching puts the top steak into the ALLOWING state at the launch point (-7, -2) and
        // shows the aiming arrow.
        Host.Run("touch 500 500");
        Assert.Equal(Steak.STEAK_STATE.STEAK_STATE_ALLOWING, steak.Stete);
        Assert.Equal(new Vector3(-7, -2), steak.transform.position);
        Assert.True(arrow.activeSelf);
        // Dragging 200 pixels left and 200 down turns the arrow to 45 degrees and stretches it to
        // about 2.83, which is the 283-pixel pull divided by 100.
        Host.Run("drag 300 300");
        Assert.Equal(45, arrow.transform.eulerAngles.z, 2);
        Assert.Equal(2.83f, arrow.transform.localScale.x, 2);
        // Release throws the steak opposite to the drag, with each velocity component at 6.67.
        // That is a speed of about 9.43, the arrow length times 10/3. The steak spins with
        // negative angular velocity and leaves the stack.
        Host.Run("release");
        Assert.False(arrow.activeSelf);
        Assert.Equal(Steak.STEAK_STATE.STEAK_STATE_THLOW, steak.Stete);
        Rigidbody2D body = steak.GetComponent<Rigidbody2D>();
        Assert.Equal(6.67f, body.velocity.x, 2);
        Assert.Equal(6.67f, body.velocity.y, 2);
        Assert.True(body.angularVelocity < 0);
        Assert.Equal(0, sm.steakCount());
    }

    [Fact]
    public void PullIsCappedAtTouchDistMax()
    {
        Load("Game");
        Wait(2.2f);
        Host.Run("touch 500 500");
        // A 500-pixel downward pull would give a length of 5, but the arrow stops at 3, and the
        // throw speed follows the capped length: 3 × 10/3 = 10 straight up.
        Host.Run("drag 500 0");
        Assert.Equal(3, Obj("Arrow").transform.localScale.x, 2);
        Host.Run("release");
        Assert.Equal(10, Find<Steak>().GetComponent<Rigidbody2D>().velocity.y, 2);
    }

    [Fact]
    public void CustomersComeInWavesUnderASlidingBanner()
    {
        Load("Game");
        GameObject wave = Obj("WaveText");
        // The first wave's banner shows on the first frame with no subtitle line, starts at x = 12
        // and reaches x = 0 within a second.
        Step();
        Assert.True(wave.activeSelf);
        Assert.Equal("WAVE1", TextOf("WaveTitle"));
        Assert.False(Obj("WaveLine1").activeSelf);
        Assert.Equal(12, wave.transform.position.x);
        Until(() => wave.transform.position.x == 0, 1);
        // The banner then rests at (0, 2) and hides within two more seconds. Customers start
        // arriving only after that, the first within four seconds and of the normal kind.
        Wait(1.9f);
        Assert.Equal(new Vector3(0, 2), wave.transform.position);
        Until(() => !wave.activeSelf, 2);
        EnemyManager em = Find<EnemyManager>();
        Assert.Empty(em.enemyObjList);
        Until(() => em.enemyObjList.Count == 1, 4);
        Assert.IsType<EnemyNormal>(em.enemyObjList[0].GetComponent<Enemy>());
    }

    [Fact]
    public void WaveBannerTellsOfNewCustomersSpeedAndTheLastWave()
    {
        Load("Game");
        // Setting debugNextWaveTime to one second moves the waves along fast enough to see the
        // second banner at about 1.1 seconds and the last one at about 2.1 seconds, each with
        // exactly one subtitle line.
        Find<EnemyManager>().debugNextWaveTime = 1;
        Wait(1.1f);
        Assert.Equal("WAVE2", TextOf("WaveTitle"));
        Assert.Equal("ご新規様ご来店!", TextOf("WaveLine1"));
        Assert.False(Obj("WaveLine2").activeSelf);
        Wait(1);
        Assert.Equal("LAST WAVE", TextOf("WaveTitle"));
        Assert.Equal("来店スピードアップ！", TextOf("WaveLine1"));
        Assert.False(Obj("WaveLine2").activeSelf);
    }

    [Fact]
    public void CustomersWalkInAreGreetedAndHoppersHopOnEachLanding()
    {
        Load("Game");
        EnemyManager em = Find<EnemyManager>();
        Until(() => em.enemyObjList.Count == 1, 6);
        Enemy walker = em.enemyObjList[0].GetComponent<Enemy>();
        Assert.Equal(Enemy.ENEMY_STATE.ENEMY_STATE_READY, walker.Stete);
        // A walking customer moves left at about one unit per second, both while READY and after
        // turning ALIVE; precision 1 compares the positions to one decimal place.
        float x = walker.transform.position.x;
        Wait(0.5f);
        Assert.Equal(x - 0.5f, walker.transform.position.x, 1);
        // The greeting sound on SE_3 plays when the customer turns ALIVE.
        Until(() => walker.Stete == Enemy.ENEMY_STATE.ENEMY_STATE_ALIVE, 2);
        Assert.Equal("line-girl1_line-girl1-irasshaimase1", Playing(SE_CHANNEL_SE_3));
        x = walker.transform.position.x;
        Wait(0.5f);
        Assert.Equal(x - 0.5f, walker.transform.position.x, 1);

        // The customer made by Customer(0, 1) must rise above y = -2 and drop back to -2.49 or
        // lower twice, each rise within one second and each landing within two.
        Transform hopper = Customer(0, 1).transform;
        for (int hop = 0; hop < 2; hop++)
        {
            Until(() => hopper.position.y > -2, 1);
            Until(() => hopper.position.y <= -2.49f, 2);
        }
    }

    [Fact]
    public void HitScoresFlashesAndKnocksOutTheCustomer()
    {
        Load("Game");
        Wait(2.2f);
        // One customer is placed at x = -4.5, in the path of the throw; a single hit is worth 29
        // points.
        Enemy customer = Customer(-4.5f);
        Throw(300, 0);
        Until(() => Find<GameControl>().scoreText.text == "29", 1);
        Assert.Equal(Enemy.ENEMY_STATE.ENEMY_STATE_HIT, customer.Stete);
        Assert.Equal("punch-middle2", Playing(SE_CHANNEL_SE_5));
        // The hit effect plays near the customer, between x = -5.3 and -4.5, and the score popup
        // reads COMBO 1.
        ParticleSystem effect = customer.GetComponentInChildren<ParticleSystem>();
        Assert.True(effect.isPlaying);
        Assert.InRange(effect.transform.position.x, -5.3f, -4.5f);
        addScore popup = Find<addScore>();
        Assert.Equal("COMBO 1", popup.comboTextMesh.text);
        Renderer look = customer.GetComponent<Renderer>();
        // The renderer goes off and then back on, each within 0.2 seconds. The customer is then
        // destroyed within a second, the thank-you sound plays on SE_4 and the enemy list is
        // empty.
        Until(() => !look.enabled, 0.2f);
        Until(() => look.enabled, 0.2f);
        Until(() => customer == null, 1);
        Assert.Equal("line-girl1_line-girl1-arigatougozaimasu1", Playing(SE_CHANNEL_SE_4));
        Assert.Empty(Find<EnemyManager>().enemyObjList);
        // Over 1.5 seconds the popup rises and fades to a partial alpha, and it is destroyed
        // within the following second.
        float y = popup.transform.position.y;
        Wait(1.5f);
        Assert.True(popup.transform.position.y > y);
        Assert.InRange(popup.comboTextMesh.color.a, 0.01f, 0.9f);
        Until(() => popup == null, 1);
    }

    [Fact]
    public void ComboScoresTwentyNineTimesTheHitsOfOneSteakColouredFromTheList()
    {
        Load("Game");
        Wait(2.2f);
        // Two customers in line are both hit by one steak, scoring 29 + 29 × 2 = 87, and the
        // second popup shows COMBO 2 in yellow.
        Customer(-4.5f);
        Customer(-3.2f);
        Throw(300, 0);
        Wait(0.5f);
        GameControl gc = Find<GameControl>();
        Assert.Equal("87", gc.scoreText.text);
        addScore second = Engine.objects.Select(g => g.GetComponent<addScore>()).Last(p => p != null);
        Assert.Equal("COMBO 2", second.comboTextMesh.text);
        Assert.Equal("29 × 2", second.scoreTextMesh.text);
        Assert.Equal(new Color(1, 1, 0, 1), second.comboTextMesh.color);
        Wait(1.5f);
        // A later steak that hits one customer adds only 29 (87 + 29 = 116), so the combo starts
        // over with each steak.
        Customer(-4.5f);
        Throw(300, 0);
        Wait(0.5f);
        Assert.Equal("116", gc.scoreText.text);

        // A popup created directly with 4 changes colour from one frame to the next, and its
        // colour, ignoring alpha, matches no entry of comboColorList.
        Find<EnemyManager>().addScoreObjCreate(Vector3.zero, 4, 116);
        addScore rainbow = Engine.objects.Select(g => g.GetComponent<addScore>()).Last(p => p != null);
        Step();
        Color first = rainbow.comboTextMesh.color;
        Step();
        Assert.NotEqual(first, rainbow.comboTextMesh.color);
        Assert.DoesNotContain(rainbow.comboColorList, c => c.r == first.r && c.g == first.g && c.b == first.b);
    }

    [Fact]
    public void CustomerWithHitPointsLeftWalksOnAfterFlashing()
    {
        Load("Game");
        Step();
        Enemy customer = Customer(3);
        // With two hit points, one steakHit puts the customer in HIT only until it returns to
        // ALIVE within a second, visible and still walking left.
        customer.hitPoint = 2;
        customer.steakHit(customer.transform.position);
        Assert.Equal(Enemy.ENEMY_STATE.ENEMY_STATE_HIT, customer.Stete);
        Until(() => customer.Stete == Enemy.ENEMY_STATE.ENEMY_STATE_ALIVE, 1);
        Assert.True(customer.GetComponent<Renderer>().enabled);
        float x = customer.transform.position.x;
        Wait(0.5f);
        Assert.True(customer != null && customer.transform.position.x < x);
    }

    [Fact]
    public void LandedSteakBlinksAndGoesAfterSteakEraceTime()
    {
        Load("Game");
        Wait(2.2f);
        // This pull throws the steak so that it lands, and its renderer switching off within a
        // second marks the landing time.
        Throw(0, -300);
        Steak steak = Find<Steak>();
        Renderer look = steak.GetComponent<Renderer>();
        Until(() => !look.enabled, 1);
        float landed = Time.time;
        Until(() => look.enabled, 0.2f);
        // The steak is destroyed about one second after landing; precision 1 rounds both sides to
        // one decimal place.
        Until(() => steak == null, 2);
        Assert.Equal(1, Time.time - landed, 1);
    }

    [Fact]
    public void CustomerAtTheCounterEndsTheRoundWithTheLoss()
    {
        Load("Game");
        Step();
        GameControl gc = Find<GameControl>();
        // A customer placed at x = -5 reaches the counter within a second. That shows the speech
        // bubble, sets the game timer channel's timeScale to 0 and sets the pausing flag.
        Customer(-5);
        Until(() => Obj("Hukidasi").activeSelf, 1);
        Assert.Equal("ヒレステーキ４００グラムください", TextOf("HukidasiText"));
        Assert.Equal(0, MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale);
        Assert.True(gc.pausableScript.pausing);
        // Half a second later the result window is still hidden. It appears within the next 1.1
        // seconds above the screen with its retry button disabled, and it slides to the origin
        // once settled.
        Wait(0.5f);
        Assert.Null(Playing(SE_CHANNEL_MAX));
        Assert.False(Obj("ResultWindow").activeSelf);
        Wait(1.1f);
        ResultWindow rw = Find<ResultWindow>();
        Assert.True(rw.gameObject.activeSelf);
        Assert.True(rw.transform.position.y > 0);
        Assert.False(rw.retryButton.enabled);
        Settled();
        Assert.Equal(Vector3.zero, rw.transform.position);
        Assert.Equal("コントのオチ02（チャンチャン）", Playing(SE_CHANNEL_SYSTEM_2));
        // A loss writes the ad marker to the host output, and a clear does not.
        Assert.Contains("[AdMob]", Output);
    }

    [Fact]
    public void LastCustomerServedAfterTheLastLevelClearsTheRound()
    {
        Load("Game");
        // One-second waves let the last level begin during the test. Serving a customer before
        // then, or while another customer remains, must not open the result window.
        Find<EnemyManager>().debugNextWaveTime = 1;
        Step();
        Enemy[] customers = { Customer(3), Customer(4), Customer(5) };
        customers[0].steakHit(Vector3.zero);
        Wait(1);
        Assert.False(Obj("ResultWindow").activeSelf);
        Wait(2.5f);
        customers[1].steakHit(Vector3.zero);
        Wait(1);
        Assert.False(Obj("ResultWindow").activeSelf);
        // Serving the last remaining customer after the last wave has begun clears the round:
        // result window, confetti, the congratulation image reaching scale 1 once settled, and the
        // cheer sound on SYSTEM_2.
        customers[2].steakHit(Vector3.zero);
        Wait(1);
        Assert.True(Obj("ResultWindow").activeSelf);
        Assert.True(Find<GameControl>().confettiEffObj.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Obj("CongraImage").activeSelf);
        Assert.Equal("people_people-performance-cheer1", Playing(SE_CHANNEL_SYSTEM_2));
        Settled();
        Assert.Equal(1, Obj("CongraImage").transform.localScale.x);
        Assert.DoesNotContain("[AdMob]", Output);
    }

    [Fact]
    public void RoundWhoseCustomersAreAllServedBeforeTheLastLevelEndsClearsWhenItEnds()
    {
        Load("Game");
        Find<EnemyManager>().debugNextWaveTime = 1;
        Step();
        // With the only customer served early, the clear waits until the last level ends, which
        // happens within four seconds when waves last one second.
        Customer(3).steakHit(Vector3.zero);
        Wait(4);
        Assert.True(Obj("ResultWindow").activeSelf);
        Assert.True(Obj("CongraImage").activeSelf);
    }
}
