/*
 * Slides the logo in from startOffsetX units to the right over moveTime seconds of MultipleTimer's
 * game channel, so a timeScale of 0 halts it. Awake keeps the placed spot before Start moves the
 * logo out, and Start leaves it in place if actionSkip already ran.
 */
using UnityEngine;

/// <summary>
/// ロゴが横から配置位置まで飛び込んでくる
/// </summary>
public class IkinariLogo : MonoBehaviour
{
    public float startOffsetX = 12.0f;      //配置位置から開始位置までの距離
    public float moveTime = 0.3f;           //飛び込みにかかる時間

    private Vector3 endPos;
    private float progressTime;
    private bool isEnd = false;

    void Awake()
    {
        endPos = transform.position;
    }

    void Start()
    {
        // 先にスキップされていたら配置位置のまま
        if (!isEnd)
        {
            transform.position = endPos + new Vector3(startOffsetX, 0);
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
        float rate = Mathf.Min(progressTime / moveTime, 1.0f);
        // With offset 12 and moveTime 0.3, after 0.15 s the rate is 0.5 and the logo is 6 units
        // right of its spot; past 0.3 s the rate stays 1.
        transform.position = endPos + new Vector3(startOffsetX * (1.0f - rate), 0);
        isEnd = rate >= 1.0f;
    }

    public bool isWorkEnd()
    {
        return isEnd;
    }

    public void actionSkip()
    {
        isEnd = true;
        transform.position = endPos;
    }
}
