/*
 * Drives enemy timing from animator state. An idle enemy ducks in and out after random delays, and
 * an enemy in the empty state gets the Start trigger after a random wait, while a player in the
 * empty state gets Start at once. Each case sets a latch flag before awaiting, so later frames
 * start no second timer while one is pending. The async method clears the latch when it is done,
 * letting the cycle repeat.
 */
using System;
using System.Threading.Tasks;
using Unity.Entities;
using UnityEngine;

public class EnemyBehaviorSystem : ComponentSystem
{
    protected override void OnUpdate()
    {   
        Entities.ForEach(async (
            EnemyTag enemyTag,
            PlayerAnimatorData animData)=>{
                if(animData.anim)
                {
                    if(animData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == animData.IdleState && !animData.oncePerShot6)
                    { 
                        animData.oncePerShot6 = true;
                        // The lambda returns at this await, so the ForEach moves on and the rest
                        // of the work runs after the delays.
                        await ComeInOut(animData);
                    }
                }
            }
        );
        Entities.ForEach(async (
            EnemyTag enemyTag,
            PlayerAnimatorData animData)=>{
                if(animData.anim)
                {
                    if(animData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == animData.EmptyState && !animData.oncePerShot8)
                    {
                        animData.oncePerShot8 = true;
                        await Start(animData);
                    }
                }
            }
        );

        Entities.ForEach((
            PlayerTag PlayerTag,
            PlayerAnimatorData animData)=>{
                if(animData.anim)
                {
                    if(animData.anim.GetCurrentAnimatorStateInfo(0).fullPathHash == animData.EmptyState && !animData.oncePerShot7)
                    {
                        // Nothing in this file clears oncePerShot7, so the player gets this
                        // trigger only once.
                        animData.oncePerShot7 = true;
                        animData.anim.SetTrigger(animData.StartTrigger);
                    }
                }
            }
        );


    }
    async Task ComeInOut(PlayerAnimatorData animData)
    {
          // The delays are whole seconds: Range(1, 3) gives 1 or 2, and Range(3, 15) gives 3 to
          // 14.
          await Task.Delay(TimeSpan.FromSeconds(UnityEngine.Random.Range(1, 3)));
          // The animator is checked again after each delay because the object may have been
          // destroyed in the meantime.
          if(animData.anim)
          {
              animData.anim.SetBool(animData.ComeInParam, false);
              animData.anim.SetTrigger(animData.ComeInTrigger);
          }
          await Task.Delay(TimeSpan.FromSeconds(UnityEngine.Random.Range(3, 15)));
          if(animData.anim)
          {
              animData.anim.SetBool(animData.ComeInParam, true);
              animData.anim.SetTrigger(animData.ComeInTrigger);
              animData.oncePerShot6 = false;
          }
    }
    async Task Start(PlayerAnimatorData animData)
    {
        await Task.Delay(TimeSpan.FromSeconds(UnityEngine.Random.Range(3, 15)));
        if(animData.anim)
        {
            animData.anim.SetTrigger(animData.StartTrigger);
        }
            // Unlike ComeInOut, this clears the latch even when the animator is gone.
            animData.oncePerShot8 = false;
    }
}
