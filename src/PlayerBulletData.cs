using UnityEngine;

/// <summary>
/// A shooter's bullet; it flies while visible and keeps the part it touched until the hit is taken.
/// </summary>
public class PlayerBulletData : MonoBehaviour
{
    public bool move;
    public CharacterPartData characterPartData;

    private Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

    public Vector3 position => transform.position;
    /// <summary>
    /// The direction the bullet flies in.
    /// </summary>
    public Vector3 GetDirection => rigidbody2D.velocity.normalized;
    public void SetPosition(Vector3 value)
    {
        transform.position = value;
    }
    public void SetRotation(Quaternion value)
    {
        transform.rotation = value;
    }
    /// <summary>
    /// true shows the bullet and sets it moving; false hides it, stops it and forgets the part it
    /// hit.
    /// </summary>
    public void SetVisible(bool value)
    {
        gameObject.SetActive(value);
        move = value;
        if(!value)
        {
            rigidbody2D.velocity = Vector2.zero;
            characterPartData = null;
        }
    }
    public void AddForce(Vector3 force)
    {
        rigidbody2D.AddForce(force);
    }
    /// <summary>
    /// A touched part is kept only if it carries the bullet's tag, the side the bullet may hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        CharacterPartData part = other.GetComponent<CharacterPartData>();
        if(part && other.tag == tag)
        {
            characterPartData = part;
        }
    }
}
