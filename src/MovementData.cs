/*
 * Holds a single movement speed value for an entity.
 */
using UnityEngine;

public class MovementData : MonoBehaviour
{
	public float Speed;
}
