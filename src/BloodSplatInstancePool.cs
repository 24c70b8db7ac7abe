/*
 * An InstancePool of PooledBloodSplat with a PreSpawnCount field that defaults to 10.
 */
using System;

[Serializable]
public class BloodSplatInstancePool : InstancePool<PooledBloodSplat>
{
	public int PreSpawnCount = 10;
}
