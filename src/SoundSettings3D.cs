/*
 * Asset holding 3D audio source settings: doppler, spread, rolloff mode and distance range.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(menuName = "WokSimConfig/SoundSettings3D")]
public class SoundSettings3D : ScriptableObject
{
	[Range(0, 5)] public float dopplerLevel;
	/// <summary>
	/// The Inspector limits spread to 0–360; new assets start at 60.
	/// </summary>
	[Range(0, 360)] public int spread = 60;
	public AudioRolloffMode volumeRolloff;
	public float minDistance;
	public float maxDistance;
}
