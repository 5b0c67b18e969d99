/*
 * Aims the player at the screen point held in InputData and writes the angle in degrees to AimData
 * and the animator.
 */
using Unity.Entities;
using UnityEngine;
using Unity.Mathematics;

public class PlayerAimSystem : ComponentSystem
{
    private float angle;
    private float distance;
    private Vector2 offset;
    protected override void OnUpdate()
    {
        Entities.ForEach((
            InputData data,
            AimData aimData,
            PlayerAnimatorData animData,
            PlayerTag playerTag)=>{
                // Converts the aim point from screen pixels to world space, and the Vector2 drops
                // z; a point directly left of the pivot gives 180.
                offset = Camera.main.ScreenToWorldPoint(new Vector2(data.AimPos.x,data.AimPos.y)) - aimData.rootPos.position;
                // A point straight above the pivot gives 90.
                angle = math.atan2(offset.y,offset.x) * Mathf.Rad2Deg;
                aimData.angle = angle;
                animData.anim.SetFloat(animData.AimParam,angle);
            }
        );
    }
}
