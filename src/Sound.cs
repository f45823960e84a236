/*
 * Plays effects and music on one Sound object that the first call needing a source creates and
 * keeps across scenes: one AudioSource per SE channel, seven in all, and a looping one for music.
 * Clips must first be loaded into the two key tables. Playing a key that was never loaded throws
 * KeyNotFoundException, and a path that loads nothing stores null under its key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド管理。SEはチャンネルごとに1つ、BGMは1つのAudioSourceで鳴らす
/// </summary>
public static class Sound
{
    public enum SE_CHANNEL
    {
        SE_CHANNEL_SE_1 = 0,
        SE_CHANNEL_SE_2,
        SE_CHANNEL_SE_3,
        SE_CHANNEL_SE_4,
        SE_CHANNEL_SE_5,
        SE_CHANNEL_SYSTEM_1,
        SE_CHANNEL_SYSTEM_2,
        SE_CHANNEL_MAX
    };

    static GameObject soundObj;
    static AudioSource[] seSource;
    static AudioSource bgmSource;
    static Dictionary<string, AudioClip> seClip = new Dictionary<string, AudioClip>();
    static Dictionary<string, AudioClip> bgmClip = new Dictionary<string, AudioClip>();

    // シーンをまたいで使うAudioSourceを用意する
    static AudioSource source(int index)
    {
        // Unity's null check is also true for a destroyed object, so a lost Sound object is made
        // again.
        if (soundObj == null)
        {
            soundObj = new GameObject("Sound");
            Object.DontDestroyOnLoad(soundObj);
            seSource = new AudioSource[(int)SE_CHANNEL.SE_CHANNEL_MAX];
            for (int i = 0; i < seSource.Length; i++)
            {
                seSource[i] = soundObj.AddComponent<AudioSource>();
            }
            bgmSource = soundObj.AddComponent<AudioSource>();
            bgmSource.loop = true;
        }
        // Indices 0 to 6 are the SE channels. SE_CHANNEL_MAX, which is 7, falls through to the
        // music source, and that is how bgm reaches it.
        return index < seSource.Length ? seSource[index] : bgmSource;
    }
    static AudioSource se(SE_CHANNEL ch) { return source((int)ch); }
    static AudioSource bgm { get { return source((int)SE_CHANNEL.SE_CHANNEL_MAX); } }

    public static void LoadSe(string key, string path)
    {
        seClip[key] = Resources.Load(path) as AudioClip;
    }
    public static void LoadBgm(string key, string path)
    {
        bgmClip[key] = Resources.Load(path) as AudioClip;
    }

    public static void PlaySe(string key, SE_CHANNEL ch)
    {
        se(ch).clip = seClip[key];
        se(ch).Play();
    }
    public static void StopSe(SE_CHANNEL ch) { se(ch).Stop(); }
    public static void PauseSe(SE_CHANNEL ch) { se(ch).Pause(); }
    public static void UnPauseSe(SE_CHANNEL ch) { se(ch).UnPause(); }
    public static void SeChangeVol(float vol, SE_CHANNEL ch) { se(ch).volume = vol; }

    public static void PlayBgm(string key)
    {
        bgm.clip = bgmClip[key];
        bgm.Play();
    }
    public static void StopBgm() { bgm.Stop(); }
    public static void BgmChageVol(float vol) { bgm.volume = vol; }
}
