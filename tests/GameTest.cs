using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install: a new engine, timer, sound and save folder. The scenes are
// the host's, driven as the host drives them.
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
    readonly StringWriter output = new StringWriter();
    protected string Output => output.ToString();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Console.SetOut(output);
        Fresh();
    }

    // A new run of the program: what is saved stays.
    protected static void Fresh()
    {
        typeof(SaveData).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        AdMob.Instance._isFirstLoaded = false;
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    // The scene is there after this frame; its scripts start on the next.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Step();
    }

    protected static void Step() => Engine.Step();
    protected static void Wait(float seconds) => Host.Wait(seconds);

    protected static void Until(Func<bool> condition, float seconds = 10)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < seconds * 60, "timed out");
            Step();
        }
    }

    protected static GameObject Obj(string name) => Engine.objects.First(g => g.name == name);
    protected static T Find<T>() => Engine.objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    protected static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

    protected static AudioSource Channel(Sound.SE_CHANNEL ch) => Obj("Sound").GetComponentsInChildren<AudioSource>()[(int)ch];
    protected static string Playing(Sound.SE_CHANNEL ch) => Channel(ch).isPlaying ? Channel(ch).clip.name : null;

    // The title, its opening skipped by a touch.
    protected static void SkipOpening()
    {
        Load("Title");
        Step();
        Input.Press(Vector2.zero);
        Step();
    }

    // A customer that has walked in, made from the round's own prefabs (0 walks, 1 hops).
    protected static Enemy Customer(float x, int kind = 0)
    {
        EnemyManager em = Find<EnemyManager>();
        GameObject g = UnityEngine.Object.Instantiate(em.enemyPointManager.enemyPrefabList[kind]);
        g.GetComponent<Enemy>().enemyManager = em;
        em.addEnemy(g);
        g.transform.position = new Vector3(x, -2.5f);
        Step();
        g.GetComponent<Enemy>().enemyApper();
        return g.GetComponent<Enemy>();
    }

    // A swipe whose pull is (x, y) pixels.
    protected static void Throw(float x, float y)
    {
        Host.Run("touch 500 500");
        Host.Run($"drag {500 - x} {500 - y}");
        Host.Run("release");
    }

    protected static ResultWindow Settled()
    {
        ResultWindow rw = Find<ResultWindow>();
        Until(() => rw.gameObject.activeSelf, 2);
        Step();
        Until(() => rw.retryButton.enabled, 5);
        return rw;
    }
}
