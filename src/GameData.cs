/*
 * Holds the number of enemies killed and whether the player has died.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
	public int enemyDiesCount;
	public bool playerDie;
}
