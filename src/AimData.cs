/*
 * Holds a shooter's aim pivot, its aim angle in degrees as written by the aim systems, and a
 * horizontal target offset.
 */
using Unity.Mathematics;
using UnityEngine;

public class AimData : MonoBehaviour
{
    public float2 GetPosition => new float2(rootPos.position.x, rootPos.position.y);
    public Transform rootPos;
    public float angle;
    [Range(-100,10)]
    public float yOffset;
}
