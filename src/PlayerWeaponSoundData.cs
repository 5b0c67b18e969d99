/*
 * Holds the shot and knife clips and the audio source that plays them.
 */
using UnityEngine;

public class PlayerWeaponSoundData : MonoBehaviour
{
	public AudioClip shotRifel, knifeAnim;
	public AudioSource audioSource;
}
