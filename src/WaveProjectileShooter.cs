/*
 * Fires a fan of pooled projectiles in one shot, and on the server sends each projectile's
 * rotation and velocity to the other peers.
 */
using UnityEngine;

public class WaveProjectileShooter : ProjectileShooter
{
    public byte Projectiles = 3;

    public override void ShootProjectile()
    {
        MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, 0.1f);
        MoveCount = Time.deltaTime;
        
        for(int i = 0; i < Projectiles; ++i)
        {
            Projectile projectile = MonoSingleton<ProjectilePoolManager>.instance.GrabProjectileInstance(ProjectileType, transform.position, transform.rotation);
            // An empty pool ends the volley early and leaves the rest unfired.
            if(projectile == null)
                return;
            projectile.Shooter = Attacker;
			projectile.MetricKillsName = MetricKillName;
            // Integer halving centres the fan: with 3 projectiles the offsets are Spacing times
            // -1, 0 and 1.
            projectile.transform.Rotate(new Vector3(0, 0, Spacing * (i - Projectiles/2)));
            projectile.Shoot();
            if(Network.isServer)
                projectile.networkView.RPC("SetProjectileRotationAndVelocity", RPCMode.Others, projectile.transform.rotation, new Vector3(projectile.rigidbody2D.velocity.x, projectile.rigidbody2D.velocity.y));
        }
    }

    /// <summary>
    /// The client-side version plays only the sound and spawns no projectiles.
    /// </summary>
    public override void ClientFakeAttack(float ping)
    {
        MonoSingleton<AudioManager>.instance.PlayClip(ShootClip, 0.1f);
        MoveCount = Time.deltaTime;
    }
}
