/*
 * Represents one body part, with a damage multiplier and a 2D rigidbody that can be switched
 * between kinematic and dynamic and pushed by hits.
 */
using UnityEngine;
using Unity.Mathematics;
public class CharacterPartData : MonoBehaviour
{
    /// <summary>
    /// Scales incoming bullet damage in BulletSystem.DamageSetup; the inspector keeps it between
    /// 0.1 and 4.
    /// </summary>
    [SerializeField, Range(0.1f, 4)]
    private float damageRatio;

    private Rigidbody2D rigidbody2D;
    private Vector2 forceCache;

    public PlayerDamageData damageData;
    public float GetDamageRatio => damageRatio;
    public bool IsRagdoll { get; set; }
    void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        forceCache = Vector2.one;
    }
    /// <summary>
    /// IsRagdoll ends up true exactly when the body was made kinematic. Start must have cached the
    /// rigidbody before this is called.
    /// </summary>
    public void EnableRigidbody(bool value)
    {
        if(!value)
        {
            rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
        }
        else
        {
            rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        }

       IsRagdoll = !value;
    }
    /// <summary>
    /// Pushes the part by the force as an impulse; each call pushes by its own force alone.
    /// </summary>
    public void ApplyForce(float2 force)
    {
        forceCache.x = force.x;
        forceCache.y = force.y;
        rigidbody2D.AddForce(forceCache, ForceMode2D.Impulse);
    }
}
