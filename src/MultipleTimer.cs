/*
 * Instance makes the single timer object on first use and keeps it across scene loads, and each
 * Update adds Time.deltaTime times timeScale to every channel. No channel advances until something
 * has read Instance.
 */
using UnityEngine;

/// <summary>
/// チャンネルごとにタイムスケールを持つタイマー。シーンをまたいで使う
/// </summary>
public class MultipleTimer : MonoBehaviour
{
    public enum CHANNEL
    {
        CHANNEL_GAME = 0,           //ゲーム時間（ポーズで止まる）
    };

    public class Channel
    {
        public float time;
        public float deltaTime;
        public float timeScale = 1.0f;
    }

    // 1はポーズ中も進むシステム時間
    public Channel[] channel = { new Channel(), new Channel() };

    private static MultipleTimer instance;
    public static MultipleTimer Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("MultipleTimer");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<MultipleTimer>();
            }
            return instance;
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Channel ch in channel)
        {
            // With timeScale 0 on channel 0, game time stops while channel 1 keeps running. With
            // 0.5 and a 0.02 s frame, the channel gains 0.01.
            ch.deltaTime = Time.deltaTime * ch.timeScale;
            ch.time += ch.deltaTime;
        }
    }
}
