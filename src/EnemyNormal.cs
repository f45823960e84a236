/*
 * Enemy whose only movement while alive is a steady move left at moveDist units per second of the
 * game timer channel.
 */
using UnityEngine;

public class EnemyNormal : Enemy
{
    protected override void moveWork()
    {
        Vector3 pos = gameObject.transform.position;
        pos.x -= moveDist * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
        gameObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
    }

    protected override void Start()
    {
        base.Start();

    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }
}
