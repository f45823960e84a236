/*
 * Base behaviour for an enemy that moves left on the game timer and flashes after hits. It starts
 * ready on the EnemyReady layer. enemyApper makes it alive on the Enemy layer, where Update calls
 * the subclass's moveWork. steakHit costs a hit point and starts the flash. hitEff ends the flash
 * by returning to alive or, at zero hit points, by destroying the enemy and reporting to
 * EnemyManager.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int hitPoint=1;

    private Renderer render;

    public float interval=1;
    private float nextTime;

    public int flashNum=5;
    private int flashCnt;


    public enum ENEMY_TYPE
    {
        ENEMY_TYPE_NORMAL=0,                //通常
        ENEMY_TYPE_JUMP,                    //ジャンプ
    };

    public enum ENEMY_STATE
    {
        ENEMY_STATE_READY=0,                //待機中
        ENEMY_STATE_ALIVE,                  //生存
        ENEMY_STATE_HIT,                    //攻撃食らって赤点滅
        ENEMY_STATE_DEATH,                  //倒された
    };

    public ENEMY_TYPE enemyType;            //キャラタイプ
    public EnemyManager enemyManager;
    private ENEMY_STATE state;              //状態

    public ENEMY_STATE Stete
    {
        get { return state; }
    }

    public float moveDist = 0.1f;
    public float readyMoveDist = 0.1f;

    protected Rigidbody2D myRigitbody2D;     //リジッドボディ
    protected BoxCollider2D myBoxCollider2D; //ボックスコライダー
    /// <summary>
    /// Set on touching a StageGround-tagged collider and never cleared here; subclasses consume it.
    /// </summary>
    protected bool m_isGround = false;

    public GameObject hitEffPrefab;
    private GameObject hitEffObj;
    private ParticleSystem effParticle;

    protected virtual void Start()
    {
        render = GetComponent<Renderer>();
        state = ENEMY_STATE.ENEMY_STATE_READY;
        gameObject.layer = LayerMask.NameToLayer("EnemyReady");
        myRigitbody2D = gameObject.GetComponent<Rigidbody2D>();
        myBoxCollider2D = gameObject.GetComponent<BoxCollider2D>();

        // Parented to the enemy, so the effect is destroyed with it.
        hitEffObj= Instantiate(hitEffPrefab);
        effParticle = hitEffObj.GetComponent<ParticleSystem>();
        hitEffObj.transform.parent = gameObject.transform;
        hitEffObj.transform.position = gameObject.transform.position;
    }
    public void enemyApper()
    {
        state = ENEMY_STATE.ENEMY_STATE_ALIVE;
        gameObject.layer = LayerMask.NameToLayer("Enemy");
    }

    protected virtual void Update()
    {
        switch(state)
        {
            case ENEMY_STATE.ENEMY_STATE_READY:
                Vector3 pos = gameObject.transform.position;
                // Before appearing, the enemy drifts left at readyMoveDist units per second of the
                // game timer channel.
                pos.x -= readyMoveDist * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                gameObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
                break;
            case ENEMY_STATE.ENEMY_STATE_ALIVE:
                moveWork();
                break;
            case ENEMY_STATE.ENEMY_STATE_HIT:
                hitEff();
                break;
            case ENEMY_STATE.ENEMY_STATE_DEATH:
                break;
        }
    }
    protected virtual void moveWork()
    {

    }

    public void steakHit(Vector3 effPos)
    {
        hitPoint--;
        // Starting from the current time makes the first toggle happen on the next frame whose
        // time is later. A hit during an earlier flash restarts this time but keeps flashCnt.
        nextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time;
        state = ENEMY_STATE.ENEMY_STATE_HIT;
        enemyManager.hitSe();

        hitEffObj.transform.position = effPos;
        effParticle.Play();
    }

    private void hitEff()
    {
        if (MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time > nextTime)
        {
            // Toggles visibility once per interval. With interval 1 and flashNum 5, the flash ends
            // about 4 seconds after the hit, on the fifth toggle. That toggle leaves the renderer
            // off, hence the explicit re-enable below.
            render.enabled = !render.enabled;
            nextTime += interval;
            flashCnt++;
            if (flashCnt >= flashNum)
            {
                if (hitPoint <= 0)
                {
                    state = ENEMY_STATE.ENEMY_STATE_DEATH;
                    // Destroy takes effect at the end of the frame, so the manager calls below
                    // still run, and enemyKo removes this object from its list.
                    Destroy(gameObject);

                    enemyManager.koSe();
                    enemyManager.enemyKo(gameObject);
                }
                else
                {
                    state = ENEMY_STATE.ENEMY_STATE_ALIVE;
                    flashCnt = 0;
                    render.enabled = true;
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "StageGround")
        {
            m_isGround = true;
        }

    }

}
