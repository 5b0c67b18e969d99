/*
 * Marks the player and links its bullet and damage data.
 */
using UnityEngine;
public class PlayerTag: MonoBehaviour{
    public PlayerBulletData bulletData;
    public PlayerDamageData damageData;
}
