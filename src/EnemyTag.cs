/*
 * Marks an enemy and links its bullet, damage and health data.
 */
using UnityEngine;
public class EnemyTag: MonoBehaviour{
    public PlayerBulletData bulletData;
    public PlayerDamageData damageData;
    public PlayerHealthData healthData;
}
