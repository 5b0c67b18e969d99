/*
 * Lists the body parts whose rigidbodies make up the ragdoll.
 */
using UnityEngine;

public class PlayerRagdollData : MonoBehaviour
{
    public CharacterPartData[] characterParts;
}
