/*
 * Marks a place in a stage where one enemy spawns. Start creates the prefab that enemyKind indexes
 * in EnemyPointManager's list and registers it with EnemyManager. In the editor, gizmos show the
 * point with a colour and icon by kind.
 */
using UnityEngine;

/// <summary>
/// 敵地点管理
/// </summary>
public class EnemyPoint : MonoBehaviour
{
    /// <summary>
    /// Order must match enemyPrefabList, since a kind's number is used as the list index.
    /// </summary>
    public enum ENEMY_KIND
    {
        ENEMY_KIND_NORMAL,
        ENEMY_KIND_JUMP,
        ENEMY_KIND_DEBU,
        ENEMY_KIND_NORMAL_2,
        ENEMY_KIND_JUMP_2,
        ENEMY_KIND_DEBU_2,
        ENEMY_KIND_MAX,
    };

    public ENEMY_KIND enemyKind;
    public EnemyPointManager enemyPointManager;

    public EnemyManager enemyManager;
    // Start is called before the first frame update
    void Start()
    {
        GameObject enemy = Instantiate(enemyPointManager.enemyPrefabList[(int)enemyKind],Vector3.zero,Quaternion.identity);
        // With worldPositionStays false, the enemy sits at the point's position; addEnemy then
        // reparents it and keeps that position.
        enemy.transform.SetParent(transform, false);
        enemy.GetComponent<Enemy>().enemyManager = enemyManager;
        enemyManager.addEnemy(enemy);
    }

    Color getColor()
    {
        // Each kind and its _2 variant share a colour: red, green or blue, all half transparent.
        Color color = new Color(0,0,1,0.5f);
        switch (enemyKind)
        {
            case ENEMY_KIND.ENEMY_KIND_NORMAL:
                color = new Color(1, 0, 0, 0.5f);
                break;
            case ENEMY_KIND.ENEMY_KIND_JUMP:
                color = new Color(0, 1, 0, 0.5f);
                break;
            case ENEMY_KIND.ENEMY_KIND_DEBU:
                color = new Color(0, 0, 1, 0.5f);
                break;
            case ENEMY_KIND.ENEMY_KIND_NORMAL_2:
                color = new Color(1, 0, 0, 0.5f);
                break;
            case ENEMY_KIND.ENEMY_KIND_JUMP_2:
                color = new Color(0, 1, 0, 0.5f);
                break;
            case ENEMY_KIND.ENEMY_KIND_DEBU_2:
                color = new Color(0, 0, 1, 0.5f);
                break;
        }
        return (color);
    }

    private void OnDrawGizmos()
    {
        Vector3 pos = new Vector3(0, 0.5f, 0);
        Color color = getColor();

        Gizmos.color = color;
        // Sphere of radius 0.5 raised 0.5 above the point; the icon is looked up by the prefab's
        // name.
        Gizmos.DrawSphere(transform.position+pos, 0.5f);
        if (enemyPointManager.enemyPrefabList[(int)enemyKind] != null)
        {
            Gizmos.DrawIcon(transform.position + pos, enemyPointManager.enemyPrefabList[(int)enemyKind].name, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
