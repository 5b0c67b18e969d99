/*
 * Points each enemy's aim at the player, adds a random spread of whole degrees that is picked once
 * per shot, and feeds the resulting angle to the animator.
 */
using Unity.Entities;
using UnityEngine;
using Unity.Mathematics;
using UnityEngine.SceneManagement;

public class EnemyAimSystem : ComponentSystem
{
    private Transform playerTransform;
    private float angle;
    private float distance;
    private Vector2 offset;
    private float randomAngle;
    protected override void OnStartRunning()
    {
    }
    protected override void OnUpdate()
    {
        // The player's Transform is looked up only until one is found and is then reused; if there
        // are several players, the last one visited wins.
        if(!playerTransform)
        {
            Entities.ForEach((
            PlayerTag player, Transform transform)=>{
                playerTransform = transform;
            });
        }
        Entities.ForEach((
            EnemyTag enemyTag,
            AimData aimData,
            PlayerAnimatorData animData)=>{
                // yOffset shifts the target along world x.
                offset = playerTransform.position - aimData.rootPos.position + (Vector3.right * aimData.yOffset);
                if(!animData.oncePerShot11)
                {
                    animData.oncePerShot11 = true;
                    // The int overload gives -10 to 9; the spread is drawn again only after
                    // EnemyWeaponSystem clears oncePerShot11 when it shows the bullet.
                    randomAngle = UnityEngine.Random.Range(-10, 10);
                }
                // x is negated, which mirrors the angle for enemies facing the player.
                angle = math.atan2(offset.y,-offset.x) * Mathf.Rad2Deg + randomAngle;
                // For example, a player straight to the left gives an offset of (-5, 0), atan2(0,
                // 5) = 0, so the angle is just the spread.
                aimData.angle = angle;
                animData.anim.SetFloat(animData.AimParam,angle);
            }
        );
    }
}
