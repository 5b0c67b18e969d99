/*
 * Holds one pending hit; a non-null characterPartData marks it as not yet processed.
 */
using UnityEngine;

public class PlayerDamageData : MonoBehaviour
{
    public CharacterPartData characterPartData;
    public float damage;
    public float force;
    public Vector3 bulletDir;

    public bool takeDamage {get;set;}
}
