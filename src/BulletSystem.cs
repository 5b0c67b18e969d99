/*
 * Moves each player's and enemy's single bullet every frame and turns recorded hits into damage. A
 * bullet that is not moving stays at its shooter's muzzle and carries the opposing side's tag. A
 * moving bullet is turned to the aim angle and pushed along bulletDir, and once it leaves a
 * 100-unit box it is parked, hidden, at the muzzle. Later passes hand any body part the bullet
 * recorded to DamageSetup, which fills that part's damage data for PlayerDamageSystem to apply.
 */
using Unity.Entities;
using UnityEngine;
using Unity.Mathematics;
public class BulletSystem : ComponentSystem
{
    private GameObject bulletPrefab;
    private Transform spawnPos;
    private string playerTag = "Player",
                   enemyTag="Enemy";
    protected override void OnStartRunning()
    {

    }
    protected override void OnUpdate()
    {
        Entities.ForEach((
        PlayerWeaponSpawnData spawnData,
        PlayerDamageData damageData,
        PlayerBulletSettings bulletSettings,
        PlayerTag player,
        AimData aimData
        )=>{
            // The tag is rewritten on every frame while the bullet is idle, so a player's bullet
            // always carries the enemy tag when it starts moving.
            if(!player.bulletData.move)
            {
                player.bulletData.SetPosition(spawnData.sniperSpawnPoint.position);
                player.bulletData.tag = enemyTag;
            }

            if(player.bulletData.move)
            {
                player.bulletData.SetRotation(Quaternion.Euler(new Vector3(0,0,aimData.angle)));
                Debug.DrawRay(spawnData.sniperSpawnPoint.position, bulletSettings.bulletDir * 10);
                // Force is applied on every frame the bullet moves, using the bulletDir stored at
                // firing; with the default bulletForce of 1000 and a unit direction, that is 1000
                // per frame.
                Vector3 force = bulletSettings.bulletDir * bulletSettings.bulletForce;
                player.bulletData.AddForce(force);
                // Either coordinate beyond 100 in magnitude counts as out of range; for example, x
                // = -101 triggers the reset even when y is 0.
                if(math.abs(player.bulletData.position.x) > 100 ||
                   math.abs(player.bulletData.position.y) > 100) 
                {
                    player.bulletData.SetPosition(spawnData.sniperSpawnPoint.position);
                    player.bulletData.SetVisible(false);
                }
            }
        });

        Entities.ForEach((
        PlayerWeaponSpawnData spawnData,
        PlayerDamageData damageData,
        PlayerBulletSettings bulletSettings,
        EnemyTag enemy,
        AimData aimData
        )=>{
            if(!enemy.bulletData.move)
            {
                enemy.bulletData.SetPosition(spawnData.sniperSpawnPoint.position);
                enemy.bulletData.tag = playerTag;
            }

            if(enemy.bulletData.move)
            {
                enemy.bulletData.SetRotation(Quaternion.Euler(new Vector3(0,0,aimData.angle)));
                Debug.DrawRay(spawnData.sniperSpawnPoint.position, bulletSettings.bulletDir * 10);
                Vector3 force = bulletSettings.bulletDir * bulletSettings.bulletForce;
                enemy.bulletData.AddForce(force);
                 if(math.abs(enemy.bulletData.position.x) > 100 ||
                   math.abs(enemy.bulletData.position.y) > 100) 
                {
                    enemy.bulletData.SetPosition(spawnData.sniperSpawnPoint.position);
                    enemy.bulletData.SetVisible(false);
                }
            }
        });
        Entities.ForEach((
            PlayerTag playerTag,
            PlayerBulletSettings bulletSettings
        )=>{
            // The damage data passed here belongs to the struck part, not to this shooter.
            if(playerTag.bulletData.characterPartData)
            {
                DamageSetup(playerTag.bulletData, playerTag.bulletData.characterPartData.damageData, bulletSettings);
            }
        });
        Entities.ForEach((
            EnemyTag enemyTag,
            PlayerBulletSettings bulletSettings
        )=>{
            if(enemyTag.bulletData.characterPartData)
            {
                DamageSetup(enemyTag.bulletData, enemyTag.bulletData.characterPartData.damageData, bulletSettings);
            }
            
        });

    }
    /// <summary>
    /// Copies the hit into the struck part's damage data and hides the bullet. Damage is the base
    /// bullet damage scaled by the part's ratio, e.g. 20 × 1.5 = 30. Nothing is written when either
    /// the part or its damage data is missing.
    /// </summary>
    public void DamageSetup(PlayerBulletData bulletData, PlayerDamageData damageData, PlayerBulletSettings bulletSettings)
    {
        if(bulletData.characterPartData && damageData)
        {
            Debug.Log("Take Damage " + bulletData.characterPartData.name);
        damageData.characterPartData = bulletData.characterPartData;
        damageData.damage = bulletSettings.bulletDamage * bulletData.characterPartData.GetDamageRatio;
        damageData.bulletDir = bulletData.GetDirection;
        damageData.force = bulletSettings.bulletTargetForce;
        damageData.takeDamage = false;
        bulletData.SetVisible(false);
        }
    }
}
