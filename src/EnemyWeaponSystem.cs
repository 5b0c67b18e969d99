/*
 * Runs each living enemy's shot cycle from animator states and three latch flags. A shot needs
 * CanShot, a clear oncePerShot, layer 2 in its idle-shot state and layer 0 in idle. It fires the
 * shot animation and sound, parks the bullet hidden at the muzzle, aims it along the muzzle's
 * right axis and latches. Reaching the knife state re-arms the shot, and the bullet is shown once
 * per shot while CanShot holds. A dead enemy's bullet is hidden on every frame.
 */
using System;
using System.Threading.Tasks;
using Unity.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyWeaponSystem : ComponentSystem
{
    protected override void OnUpdate()
    {
        Entities.ForEach(async(
        InputData inputData, 
        PlayerAnimatorData animData,
        PlayerWeaponSoundData soundData,
        PlayerBulletSettings bulletSettings,
        PlayerWeaponSpawnData weaponSpawnData,
        EnemyTag enemyTag
        )=>{

                if(!enemyTag.healthData.Die)
                {

            if(inputData.CanShot && !animData.oncePerShot)
            {

                if(animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.IdleShotState && !animData.oncePerShot)
                {
                    if(animData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == animData.IdleState)
                    {
                        inputData.Shot = false;
                        animData.anim.SetTrigger(animData.ShotParam);
                        soundData.audioSource.PlayOneShot(soundData.shotRifel);
                        enemyTag.bulletData.SetPosition(weaponSpawnData.sniperSpawnPoint.position);
                        enemyTag.bulletData.SetRotation(weaponSpawnData.sniperSpawnPoint.rotation);
                        enemyTag.bulletData.SetVisible(false);
                        // The muzzle's local x axis becomes the direction BulletSystem pushes
                        // along.
                        bulletSettings.bulletDir = weaponSpawnData.sniperSpawnPoint.right;
                        animData.oncePerShot = true;
                        animData.oncePerShot2 = false;
                        animData.oncePerShot3 = false;
                        // Waits 1 to 4 whole seconds; the lambda returns here, and the checks
                        // below run only after the delay.
                        await Task.Delay(TimeSpan.FromSeconds(UnityEngine.Random.Range(1, 5)));
                    }
                }
            }
            
            if(animData)
            {
                if(animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.KnifeState && !animData.oncePerShot2)
                {
                    animData.oncePerShot2 = true;
                    animData.oncePerShot = false;
                    soundData.audioSource.PlayOneShot(soundData.knifeAnim);
                }
                if(inputData.CanShot && animData.oncePerShot && !animData.oncePerShot3)
                {
                    animData.oncePerShot3 = true;
                    enemyTag.bulletData.SetVisible(true);
                    // Clearing this lets EnemyAimSystem pick a new random spread for the next
                    // shot.
                    animData.oncePerShot11 = false;
                }
            }

                }
                else
                {
                    enemyTag.bulletData.SetVisible(false);
                }
        });

    }
}
