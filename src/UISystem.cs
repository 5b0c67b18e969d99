/*
 * Starts the game paused with the pause panel shown, then each frame re-enables the hit button
 * when the player's base animator layer enters ComeOut or ComeIn.
 */
using Unity.Entities;
using UnityEngine;

public class UISystem : ComponentSystem
{
    PlayerAnimatorData playerAnimData;

    protected override void OnStartRunning()
    {
        Entities.ForEach((UIData uiData) => 
        {
            uiData.PausePannel.SetActive(true);
        });

        // With timeScale 0, Time.deltaTime is 0, so PlayerMovementSystem moves nothing until the
        // scale changes.
        Time.timeScale = 0;
    }

    protected override void OnUpdate()
    {
        if (!playerAnimData)
        {
            Entities.ForEach((PlayerTag PlayerTag, PlayerAnimatorData animatorData) =>
            {
                playerAnimData = animatorData;
            });
        }

        Entities.ForEach((UIData uiData) => 
        {
            // oncePerShot9 and oncePerShot10 alternate, so each state enables the button only once
            // per entry.
            if (playerAnimData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == playerAnimData.ComeOut && !playerAnimData.oncePerShot9)
            {
                playerAnimData.oncePerShot9 = true;
                playerAnimData.oncePerShot10 = false;
                uiData.HitBtn.interactable = true;
            }
            if (playerAnimData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == playerAnimData.ComeIn && !playerAnimData.oncePerShot10)
            {
                playerAnimData.oncePerShot9 = false;
                playerAnimData.oncePerShot10 = true;
                uiData.HitBtn.interactable = true;
            }
        });
    }
}
