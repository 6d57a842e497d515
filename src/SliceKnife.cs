/*
 * Gives the knife its sound, sparks and haptics: sparks run from BeginCut until EndCut, and each
 * Cut plays a sound and a buzz.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class SliceKnife : SliceBaseKnife
{
	public override void BeginCut()
	{
		cutInitSfx.Play();
		sparks.Play();
	}

	public override void Cut()
	{
		cutSfx.Play();
		// Buzzes on every cut step, unlike the slice's own light impact, which is limited to once
		// per vibrationDelay.
		MMVibrationManager.Haptic(HapticTypes.Selection);
	}

	public override void EndCut()
	{
		sparks.Stop();
		endCutSfx.Play();
	}

	/// <summary>
	/// The knife starts on the player's knife root with its sparks off.
	/// </summary>
	public override void Prepare(SlicePlayer player)
	{
		transform.SetPositionAndRotation(player.KnifeRoot.position, player.KnifeRoot.rotation);
		sparks.Stop();
	}

	[SerializeField]
	private ParticleSystem sparks;

	[SerializeField]
	private SoundEffect cutSfx;

	[SerializeField]
	private SoundEffect endCutSfx;

	[SerializeField]
	private SoundEffect cutInitSfx;
}
