/*
 * Moves each entity with input and movement data along x and turns it about y to face the last
 * direction pressed.
 */
using Unity.Entities;
using UnityEngine;

public class PlayerMovementSystem : ComponentSystem
{
    int momentHorizontal;

    protected override void OnUpdate()
    {
        Entities.ForEach((Transform transform, InputData inputData, MovementData movementData) => 
        {
            Vector3 newPos = transform.position;
            Quaternion rotateDir = transform.rotation;

            float deltaTime = Time.deltaTime;

            if (inputData.Horizontal > 0)
            {
                momentHorizontal = 0;
            }
            else if(inputData.Horizontal < 0)
            {
                momentHorizontal = 1;
            }

            // Example: Speed 5, axis 1 and deltaTime 0.02 move it 0.1 units right, and because
            // momentHorizontal keeps its value at axis 0, the facing stays put.
            newPos.x += movementData.Speed * inputData.Horizontal * deltaTime;
            // Turns 180 degrees about y to face left, and back to 0 to face right.
            rotateDir = Quaternion.Euler(0, momentHorizontal * 180, 0);

            transform.position = newPos;
            transform.rotation = rotateDir;
        });
    }
}
