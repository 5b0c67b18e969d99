/*
 * Fires the player's rifle and reacts to weapon animation states on animator layer 2. A shot needs
 * CanShot, the pointer off the hit button, a click this frame, the idle-shot state and a clear
 * oncePerShot. When these hold, it triggers the animation and sound and moves the bullet to the
 * sniper spawn point. The oncePerShot flags let each reaction run once per shot cycle.
 */
using Unity.Entities;
using UnityEngine;

public class PlayerWeaponSystem : ComponentSystem
{
    UIData uiData;

    protected override void OnUpdate()
    {
        if (!uiData)
        {
            Entities.ForEach((UIData uiData) => 
            {
                this.uiData = uiData;
            });
        }

        Entities.ForEach((InputData inputData, PlayerAnimatorData animData, PlayerWeaponSoundData soundData, PlayerBulletSettings bulletSettings, PlayerWeaponSpawnData weaponSpawnData, PlayerTag playerTag) => 
        {
            if (inputData.CanShot)
            {
                if (uiData.OnHitHover == false)
                {
                    if (inputData.Shot)
                    {
                        if (animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.IdleShotState &&
                            !animData.oncePerShot)
                        {
                            // Consumes the click so that later code in this frame does not read it
                            // as a new shot.
                            inputData.Shot = false;
                            animData.anim.SetTrigger(animData.ShotParam);

                            soundData.audioSource.PlayOneShot(soundData.shotRifel);

                            playerTag.bulletData.SetPosition(weaponSpawnData.sniperSpawnPoint.position);
                            playerTag.bulletData.SetRotation(weaponSpawnData.sniperSpawnPoint.rotation);

                            bulletSettings.bulletDir = weaponSpawnData.sniperSpawnPoint.right;

                            playerTag.bulletData.SetVisible(false);
                            // Setting oncePerShot blocks more shots until the knife state clears
                            // it, and clearing the other four flags re-arms the reactions below
                            // for this shot.
                            animData.oncePerShot = true;

                            animData.oncePerShot2 = false;
                            animData.oncePerShot3 = false;
                            animData.oncePerShot4 = false;
                            animData.oncePerShot5 = false;
                        }
                    }
                }
            }

            if (animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.KnifeState && !animData.oncePerShot2)
            {
                animData.oncePerShot2 = true;
                animData.oncePerShot = false;
                soundData.audioSource.PlayOneShot(soundData.knifeAnim);
            }

            // Firing sets oncePerShot and clears oncePerShot3 just above, so this runs in the same
            // update and shows the bullet again after it was moved while hidden.
            if (animData.oncePerShot && !animData.oncePerShot3)
            {
                animData.oncePerShot3 = true;
                playerTag.bulletData.SetVisible(true);
            }
            // Entering ComeIn or ComeOut clears the ComeInParam bool and fires ComeInTrigger, once
            // per shot cycle for each state.
            if(animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.ComeIn && !animData.oncePerShot4)
            {
                animData.oncePerShot4 = true;
                animData.anim.SetBool(animData.ComeInParam, false);
                animData.anim.SetTrigger(animData.ComeInTrigger);
            }
            if (animData.anim.GetCurrentAnimatorStateInfo(2).fullPathHash == animData.ComeOut && !animData.oncePerShot5)
            {
                animData.oncePerShot5 = true;
                animData.anim.SetBool(animData.ComeInParam, false);
                animData.anim.SetTrigger(animData.ComeInTrigger);
            }
        });
    }
}
