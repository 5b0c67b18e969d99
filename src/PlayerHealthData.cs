using UnityEngine;

/// <summary>
/// Health of a character, whether it has died, and the part that took the last hit.
/// </summary>
public class PlayerHealthData : MonoBehaviour
{
    public float health = 100;
    public bool Die;
    public CharacterPartData characterPartData;
}
