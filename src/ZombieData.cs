/*
 * Per-type zombie tuning held as inspector fields, with helpers that pick a random sprite or moan.
 * Random.Range with int arguments excludes the upper bound, so picked indexes stay in range
 * whenever the arrays are non-empty.
 */
using UnityEngine;

public class ZombieData : MonoBehaviour
{
	public LayerMask AttackLayerMask;
	public byte MinHealth=3;

	public float MinMoveSpeed=0.35f;
	public float AttackCoolDown=1f;
	public float RotateUpdateDelay=0.1f;

	public float AttackDistanceSquared=0.1225f;
	public float AttackRadius=0.13f;
	public int AttackDamage=1;

	public string KilledMetricName;
	public string KillMetricName;

	public Sprite DeadSprite;
	public Sprite[] PossibleZombieSprite;

	public AudioClip HitSound;
	public AudioClip[] MoanSounds;

	public Sprite GetRandomZombieSprite()
	{
		return PossibleZombieSprite[Random.Range(0,PossibleZombieSprite.Length)];
	}

	public int GetRandomZombieMoanIndex()
	{
		return Random.Range(0,MoanSounds.Length);
	}

	public AudioClip GetMoanSound(int index)
	{
		return MoanSounds[index];
	}
}
