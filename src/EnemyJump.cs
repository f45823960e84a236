/*
 * Enemy that, while alive, moves left at moveDist per game-timer second and jumps each time it
 * lands.
 */
using UnityEngine;

public class EnemyJump : Enemy
{
    public uint jumpPower = 500;

    protected override void moveWork()
    {
        Vector3 pos = gameObject.transform.position;
        pos.x -= moveDist * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
        gameObject.transform.position = new Vector3(pos.x, pos.y, pos.z);

        if (m_isGround)
        {
            // Clearing the flag first limits it to one upward force per ground contact.
            m_isGround = false;
            myRigitbody2D.AddForce(Vector2.up * jumpPower);         //ジャンプ
        }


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
