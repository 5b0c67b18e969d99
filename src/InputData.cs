/*
 * Holds per-entity input: the horizontal axis, the aim point in screen pixels, and the shot flags.
 */
using UnityEngine;
using Unity.Mathematics;

public class InputData : MonoBehaviour
{
	public float Horizontal;
    public float2 AimPos;
    public bool Shot;
    public bool CanShot;
}
