/*
 * Copies Unity's legacy input into every InputData each frame: the Horizontal axis, whether the
 * left button went down this frame, and the mouse's screen position.
 */
using Unity.Entities;
using Unity.Mathematics;
using UnityEngine;

public class PlayerInputSystem : ComponentSystem 
{
    protected override void OnUpdate()
    {
        Entities.ForEach((InputData inputData) =>
        {
            inputData.Horizontal = Input.GetAxis("Horizontal");

            // true / false
            inputData.Shot = Input.GetMouseButtonDown(0);

            inputData.AimPos = new float2(Input.mousePosition.x, Input.mousePosition.y);
        });
    }
}
