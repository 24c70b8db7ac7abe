/*
 * Keeps a list of distinct instances and hands out the first one whose component is disabled or
 * whose object is inactive.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InstancePool<Type> where Type : MonoBehaviour
{
    public Type InstancePrefab;

    private List<Type> Pool = new List<Type>();
  
    public void Add(Type instance)
    {
        if(!Pool.Contains(instance))
            Pool.Add(instance);
    }

    public bool Contains(Type instance)
    {
        return Pool.Contains(instance);
    }

    /// <summary>
    /// Returns null when every instance is enabled and active. The returned instance is not marked, so it
    /// still counts as free until the caller enables or activates it.
    /// </summary>
    public Type GrabInstance()
    {
        for(int i = 0; i < Pool.Count; ++i)
        {
            if (Pool[i].enabled == false || Pool[i].gameObject.activeSelf == false)
                return Pool[i];
        }

        return null;
    }
}
