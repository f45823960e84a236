using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敵地点管理
/// </summary>
public class EnemyPointManager : MonoBehaviour
{
    /// <summary>
    /// The index is the EnemyPoint.ENEMY_KIND value, so order matters.
    /// </summary>
    public List<GameObject> enemyPrefabList = new List<GameObject>();       //敵のリスト

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
