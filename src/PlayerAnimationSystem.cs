/*
 * Sets each SpeedMixer's blend weight from the magnitude of the horizontal input, so -0.6 and 0.6
 * both give 0.6.
 */
using Unity.Entities;
using UnityEngine;
using Unity.Mathematics;

public class PlayerAnimationSystem : ComponentSystem
{
    private int anim_Speed = Animator.StringToHash("Speed");
    protected override void OnUpdate()
    {
        Entities.ForEach((
            SpeedMixer speedMixer,
            InputData inputData
            )=>{
            speedMixer.Weight = math.abs(inputData.Horizontal);
        });
    }
}
