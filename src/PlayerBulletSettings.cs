/*
 * Holds the per-shooter bullet direction, push force, base damage and hit force.
 */
using UnityEngine;

public class PlayerBulletSettings : MonoBehaviour
{
	public Transform bulletPrefab;
    public Vector3 bulletDir;
    public float bulletForce = 1000;
    public float bulletTargetForce = 20;
    public float bulletDamage = 20;
}
