/*
 * Holds the muzzle Transform where bullets are parked and aimed.
 */
using UnityEngine;

public class PlayerWeaponSpawnData : MonoBehaviour
{
	public Transform sniperSpawnPoint;
}
