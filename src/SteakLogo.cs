/*
 * Grows the logo from zero to the scale it was placed with over scaleTime seconds of
 * MultipleTimer's game channel. Awake keeps that scale before Start shrinks it, unless actionSkip
 * already set it, and isWorkEnd turns true once growing or a skip is done.
 */
using UnityEngine;

/// <summary>
/// ロゴが大きさ0から配置時の大きさまで拡大する
/// </summary>
public class SteakLogo : MonoBehaviour
{
    public float scaleTime = 0.3f;          //拡大にかかる時間

    private Vector3 endScale;
    private float progressTime;
    private bool isEnd = false;

    void Awake()
    {
        endScale = transform.localScale;
    }

    void Start()
    {
        // 先にスキップされていたら配置時の大きさのまま
        if (!isEnd)
        {
            transform.localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isEnd)
        {
            return;
        }
        progressTime += MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
        float rate = Mathf.Min(progressTime / scaleTime, 1.0f);
        // With scaleTime 0.3, after 0.1 s the logo is a third of its size.
        transform.localScale = endScale * rate;
        isEnd = rate >= 1.0f;
    }

    public bool isWorkEnd()
    {
        return isEnd;
    }

    public void actionSkip()
    {
        isEnd = true;
        transform.localScale = endScale;
    }
}
