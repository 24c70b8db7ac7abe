/*
 * Plain per-run tallies: kills by cause and by enemy kind, scrap, pickups, breakage and survival
 * time, plus counts from the zombie side. Nothing here updates them.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour 
{
	public int Kills { get; set;}
	public int FireKills { get; set;}
	public int MeleeKills { get; set;}
	public int ExplosionKills { get; set;}
	public int ScrapCollected { get; set;}
	public int Pickups { get; set;}
	public int WindowsBroken { get; set;}
	public int BarrelsExploded { get; set;}
	/// <summary>
	/// TimeAlive is the only tally that is not an integer.
	/// </summary>
	public float TimeAlive { get; set;}

	public int SprinterKills { get; set;}
	public int BruteKills { get; set;}
	public int BombKills { get; set;}
	public int BrainsEaten { get; set;}
	public int ScrapStolen { get; set;}
	public int TimesDiedAsZombie { get; set;}

	public ScoreKeeper ()
		{
		}
	}
