/*
 * Fills a stats panel by setting its title and then spawning one row per StatPair. Each row sits
 * YOffset further below the panel's world position and is parented to the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsGroup : MonoBehaviour
{
    public UILabel Title;
    public StatsObject ObjectPrefab;
    public float YOffset = 10;

    public void InitStatGroup(string name, List<StatPair> stats)
    {
        Title.text = name;

        for (int i = 0; i < stats.Count; ++i)
        {
            StatsObject newObject = Instantiate(ObjectPrefab, new Vector3(transform.position.x, transform.position.y - YOffset * (i+1), transform.position.z), Quaternion.identity) as StatsObject;
            newObject.transform.parent = transform;
            newObject.Init(stats[i]);
        }
    }
}
