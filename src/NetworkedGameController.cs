/*
 * Receives networked game events through its NetworkView and forwards each RPC to the matching
 * singleton: player spawning and registration, pooled particle, blood splat and effect spawns, and
 * HUD objective and retry updates. It also handles disconnects: it kills the local HUD player when
 * the server drops, and on the host it removes a departing client's buffered RPCs and player.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkView))]
public class NetworkedGameController : MonoBehaviour
{
	[RPC]
	public void SpawnPlayerFromClient(NetworkPlayer player)
	{
		MonoSingleton<PlayerManager>.instance.SpawnNetworkPlayer(player);
	}

	[RPC]
	public void RegisterPlayer(NetworkViewID viewID)
	{
		// Looks up the spawned player's view by ID and claims it for the local peer.
		NetworkView view = NetworkView.Find(viewID);
		
		Player NetPlayer = view.GetComponent<Player>();
		if(NetPlayer != null)
		{
			NetPlayer.Owner = Network.player;
			NetPlayer.AssignEquipment();
			
			MonoSingleton<Hud>.instance.RegisterCharacter(NetPlayer);

			Equipment characterEquipment = Singleton<GlobalData>.Instance.PlayerEquipment;
			// Sends the local equipment and skill levels to every other peer so they can set up
			// this player's weapons.
			NetPlayer.networkView.RPC("FixWeapons", RPCMode.Others, characterEquipment.PrimaryWeapon, 
			                          characterEquipment.Weapon1, characterEquipment.Weapon2, 
			                          characterEquipment.SpecialItem, characterEquipment.Hat,
			                          NetPlayer.SmartsSkills, NetPlayer.StrengthSkills, NetPlayer.QuicknessSkills);
		}
	}

	[RPC]
	public void SpawnParticle(int type, Vector3 position, Quaternion rotation)
	{
		// The type arrives as an int and is cast back to the enum.
		MonoSingleton<ParticlePoolManager>.instance.CreateParticleInstance((ParticleType)type, position, rotation);
	}
	
	[RPC]
	public void SpawnBloodSplat(Vector3 position, Quaternion rotation)
	{
		MonoSingleton<BloodSplatPoolManager>.instance.CreateSplatInstance(position, rotation);
	}

	
	[RPC]
	public void SpawnSingleEffect(Vector3 position, Quaternion rotation)
	{
		MonoSingleton<SingleEffectPoolManager>.instance.CreateEffectInstance(position, rotation);
	}

	[RPC]
	public void ShowRetry(bool alive)
	{
		MonoSingleton<Hud>.instance.ShowRetry(alive);
	}
	
	[RPC]
	public void UpdateObjectiveValue(string text)
	{
		MonoSingleton<Hud>.instance.UpdateObjectiveValue(text);
	}
	
	[RPC]
	public void ShowObjectiveText(string text)
	{
		MonoSingleton<Hud>.instance.ShowObjectiveText(text);
	}
	
	[RPC]
	public void SetObjectiveSprite(int sprite)
	{
		MonoSingleton<Hud>.instance.SetObjectiveSprite((ObjectiveImageType)sprite);
	}
	
	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		if(!MonoSingleton<Hud>.instance.HUDPlayer.IsDestroyed())
		{
			MonoSingleton<Hud>.instance.HUDPlayer.KillPlayer();
		}
		
		// Called directly rather than as an RPC, passing false to show the retry as not alive.
		ShowRetry(false);
	}
	
	public void OnPlayerDisconnected(NetworkPlayer player) 
	{
		// Removes the RPCs this player buffered so that later joiners do not replay them.
		Network.RemoveRPCs(player);
		MonoSingleton<PlayerManager>.instance.RemoveNetworkPlayer(player);
	}
}
