/*
 * Spawns, tracks and clears enemies. In the random mode set by Awake, Update spawns a random
 * prefab of the current level after each randomInterval plus a random extra. It moves to the next
 * level after that level's progressTime and shows the wave text. After the last level, spawning
 * stops and the clear is reported once no tracked enemy is left. Enemies register through addEnemy
 * and leave through enemyKo, which Enemy calls on death. It also loads the sounds that hitSe and
 * koSe play, and spawns score popups and the speech bubble.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class EnemyManager : MonoBehaviour
{
    private int randomLevel;            //ランダム時のレベル

    private float nextTime;
    public float interval=5;
    public float intervalRandLow;
    public float intervalRandHigh=1;

    private GameObject stageEnemyPrefab;
    private GameObject stageEnemyObj;
    public GameControl gameControll;

    public GameObject addScorePrefab;
    public EnemyPointManager enemyPointManager;

    public enum ENEMY_MANAGER_STATE
    {
        ENEMY_MANAGER_STATE_STAGE,
        ENEMY_MANAGER_STATE_RANDOM,
    };

    /// <summary>
    /// Static, so the mode is shared by every EnemyManager instance.
    /// </summary>
    public static ENEMY_MANAGER_STATE enemyManagerState;

    /// <summary>
    /// 敵のランダムデータ
    /// </summary>
    [Serializable]
    public struct RandomLevelData
    {
        public int progressTime;                 //進行時
        public float randomInterval;
        public float randomAddLow;
        public float randomAddHigh;
        public List<GameObject> randomEnemyPrefabList;
    }
    public List<RandomLevelData> randomLevelList= new List<RandomLevelData>();

    public List<GameObject> enemyPrefabList= new List<GameObject>();
    public List<GameObject> enemyObjList = new List<GameObject>();

    public List<GameObject> enemyPointList = new List<GameObject>();

    /// <summary>
    /// Starts at -1. If Start leaves it unset because only one level exists, the first Update
    /// passes it at once and ends the levels.
    /// </summary>
    private float levelUpNextTime = -1;

    public int debugNextWaveTime = -1;

    public WaveText waveTextScr;

    void Awake()
    {
        enemyManagerState = ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM;
        if(enemyManagerState== ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM)
        {
            return;
        }
        loadStage();
    }
    public void animationControl(bool isStop)
    {
        float speed;

        // 0 freezes and 1 restores every tracked enemy's Animator; each enemy must have one.
        speed = isStop ? 0 : 1;

        for (int i = 0; i < enemyObjList.Count; i++)
        {
            enemyObjList[i].GetComponent<Animator>().speed = speed;
        }
    }
    public hukidasi hukidasiScr;
    public void hukidasiAction(Vector3 pos,float spriteWidth,float spriteHeight)
    {
        // Lifts the bubble by a quarter of the sprite height and keeps the bubble's own z.
        pos.y += (spriteHeight/4);
        hukidasiScr.gameObject.SetActive(true);
        hukidasiScr.gameObject.transform.position = new Vector3(pos.x, pos.y, hukidasiScr.gameObject.transform.position.z);

        hukidasiScr.setText("ヒレステーキ４００グラムください");
    }

    /// <summary>
    /// ステージ
    /// </summary>
    private void loadStage()
    {
        stageEnemyPrefab = (GameObject)Resources.Load("Prefabs/Stage/StageEnemy"+GameControl.StageNo);
        stageEnemyObj = Instantiate(stageEnemyPrefab);

        // enemyPointList is appended to, not cleared. Every descendant of the stage object gets
        // the two managers, so each must have an EnemyPoint component.
        GetChildren(stageEnemyObj, ref enemyPointList);
        for (int i = 0;i< enemyPointList.Count; i++)
        {
            enemyPointList[i].GetComponent<EnemyPoint>().enemyManager = this;
            enemyPointList[i].GetComponent<EnemyPoint>().enemyPointManager = enemyPointManager;
        }
    }

    public void addScoreObjCreate(Vector3 pos,int conbo,int score)
    {
        GameObject addScoreObj = Instantiate(addScorePrefab);
        addScoreObj.GetComponent<addScore>().scoreSet(pos, conbo, score);
    }


    int enemyTotal = 0;
    public void addEnemy(GameObject enemy)
    {
        // sortingOrder follows the running count, which never goes down, so later enemies draw
        // above earlier ones.
        enemy.GetComponent<SpriteRenderer>().sortingOrder = enemyTotal;
        enemyObjList.Add(enemy);
        enemyTotal++;
        // Assigning parent keeps the world position, so an enemy placed by an EnemyPoint stays
        // where it was put while moving under the pausable object.
        enemy.transform.parent = pausableScript.gameObject.transform;

    }

    public void eraceEnemy(GameObject enemy)
    {
        enemyObjList.Remove(enemy);
    }

    bool isGameCrearReady;
    public void enemyKo(GameObject enemy)
    {
        eraceEnemy(enemy);
        // In random mode, an empty list counts only after the last level has ended.
        if (enemyManagerState== ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM)
        {
            if(isGameCrearReady==false)
            {
                return;
            }
        }
        if (enemyObjList.Count == 0)
        {
            // WaitForSeconds waits 0.5 seconds of Unity scaled time, not the game timer channel.
            StartCoroutine(DelayMethod(0.5f, () =>
            {
                gameControll.gameCrearRandom();
            }));
        }
    }

    IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    public void GetChildren(GameObject obj,ref List<GameObject> allChildren)
    {
        // GetComponentInChildren finds the object's own Transform first, so this is obj's
        // transform. The walk is depth-first, and each child is added before its own children.
        Transform children = obj.GetComponentInChildren<Transform>();
        if (children.childCount == 0)
            return;

        foreach (Transform child in children)
        {
            allChildren.Add(child.gameObject);
            GetChildren(child.gameObject, ref allChildren);
        }
    }
    void Start()
    {
        if(enemyManagerState == ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM)
        {
            // Example: time 10, randomInterval 5, randomAddLow 0 and randomAddHigh 1 give the
            // first spawn at a time between 15 and 16.
            nextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + randomLevelList[randomLevel].randomInterval + UnityEngine.Random.Range(randomLevelList[randomLevel].randomAddLow, randomLevelList[randomLevel].randomAddHigh);
            // No level-up time is set when this is the last level.
            if((randomLevel+1)< randomLevelList.Count)
            {
                levelUpNextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + randomLevelList[randomLevel].progressTime;
                // A positive debugNextWaveTime replaces progressTime for every level.
                if (debugNextWaveTime > 0)
                {
                    levelUpNextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + debugNextWaveTime;
                }
            }
        }
        // These keys are the ones hitSe and koSe play, so they must be loaded before any enemy is
        // hit.
        Sound.LoadSe("arigatou", "Voice/line-girl1_line-girl1-arigatougozaimasu1");
        Sound.LoadSe("dageki", "Se/punch-middle2");
        waveTextAct(randomLevel);
    }

    private void waveTextAct(int level)
    {
        if (level == 0)
        {
            waveTextScr.setLevel(level, false, false);
        }
        else
        {
            bool isEnemyTurn = false;
            bool isEnemyTurnTime = false;
            // The wave counts as bringing new enemies if the prefab count changes, or if any
            // prefab of this level is missing from the previous one. Prefabs are compared by
            // reference and in any order.
            if(this.randomLevelList[level - 1].randomEnemyPrefabList.Count!= this.randomLevelList[level].randomEnemyPrefabList.Count)
            {
                isEnemyTurn = true;
            }
            else
            {
                for(int i=0;i< this.randomLevelList[level - 1].randomEnemyPrefabList.Count;i++)
                {
                    int ind = this.randomLevelList[level - 1].randomEnemyPrefabList.IndexOf(this.randomLevelList[level].randomEnemyPrefabList[i]);
                    if(ind==-1)
                    {
                        isEnemyTurn = true;
                        break;
                    }
                }
            }
            // Compares interval plus both random bounds. For example, 5+0+1 before and 4+0+1 now
            // sets isEnemyTurnTime, as spawning gets faster.
            if ((randomLevelList[level - 1].randomInterval + randomLevelList[level - 1].randomAddLow + randomLevelList[level - 1].randomAddHigh)
                > (randomLevelList[level     ].randomInterval + randomLevelList[level    ].randomAddLow + randomLevelList[level    ].randomAddHigh))
            {
                isEnemyTurnTime = true;
            }

            if (level + 1 == randomLevelList.Count)
            {
                // The final level is passed to WaveText as -1.
                level = -1;
            }
            waveTextScr.setLevel(level,isEnemyTurn, isEnemyTurnTime);
        }
    }
    public Pausable pausableScript;
    // Update is called once per frame
    void Update()
    {
        if (enemyManagerState == ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM)
        {
            randomEnemyManagerWork();
        }
    }

    private void randomEnemyManagerWork()
    {
        // Once isGameCrearReady is set, this block stops, so a randomLevel past the end of the
        // list is never used as an index.
        if (isGameCrearReady == false)
        {
            if (MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time > nextTime)
            {
                // Random.Range with ints excludes the upper bound, so index covers the whole list;
                // the list must not be empty.
                int index = UnityEngine.Random.Range(0, randomLevelList[randomLevel].randomEnemyPrefabList.Count);
                nextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + randomLevelList[randomLevel].randomInterval + UnityEngine.Random.Range(randomLevelList[randomLevel].randomAddLow, randomLevelList[randomLevel].randomAddHigh);

                GameObject enemy = Instantiate(randomLevelList[randomLevel].randomEnemyPrefabList[index]);
                enemy.GetComponent<Enemy>().enemyManager = this;
                addEnemy(enemy);
            }
            if (MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time > levelUpNextTime)
            {
                randomLevel++;
                if (randomLevel < randomLevelList.Count)
                {
                    // Unlike Start, this also times the last level, so it lasts its progressTime
                    // before the clear phase.
                    levelUpNextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + randomLevelList[randomLevel].progressTime;
                    if (debugNextWaveTime > 0)
                    {
                        levelUpNextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + debugNextWaveTime;
                    }
                    waveTextAct(randomLevel);
                }
                else
                {
                    isGameCrearReady = true;
                    // Enemies all killed before the last level ended get no enemyKo after it, so
                    // the clear is reported here.
                    if (enemyObjList.Count == 0)
                    {
                        StartCoroutine(DelayMethod(0.5f, () => gameControll.gameCrearRandom()));
                    }
                }
            }
        }
    }

    public void koSe()
    {
        Sound.PlaySe("arigatou", Sound.SE_CHANNEL.SE_CHANNEL_SE_4);
    }

    public void hitSe()
    {
        Sound.PlaySe("dageki", Sound.SE_CHANNEL.SE_CHANNEL_SE_5);
    }
}
