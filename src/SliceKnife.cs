using MoreMountains.NiceVibrations;
using UnityEngine;

// Token: 0x02000107 RID: 263
public class SliceKnife : SliceBaseKnife
{
	// Token: 0x06000894 RID: 2196 RVA: 0x005543B4 File Offset: 0x005543B4
	public override void BeginCut()
	{
		cutInitSfx.Play();
		sparks.Play();
	}

	// Token: 0x06000895 RID: 2197 RVA: 0x005543F4 File Offset: 0x005543F4
	public override void Cut()
	{
		cutSfx.Play();
		MMVibrationManager.Haptic(HapticTypes.Selection);
	}

	// Token: 0x06000896 RID: 2198 RVA: 0x0055440C File Offset: 0x0055440C
	public override void EndCut()
	{
		sparks.Stop();
		endCutSfx.Play();
	}

	// Token: 0x06000897 RID: 2199 RVA: 0x0055444C File Offset: 0x0055444C
	/// <summary>
	/// The knife starts on the player's knife root with its sparks off.
	/// </summary>
	public override void Prepare(SlicePlayer player)
	{
		transform.SetPositionAndRotation(player.KnifeRoot.position, player.KnifeRoot.rotation);
		sparks.Stop();
	}

	// Token: 0x04000789 RID: 1929
	[SerializeField]
	private ParticleSystem sparks;

	// Token: 0x0400078A RID: 1930
	[SerializeField]
	private SoundEffect cutSfx;

	// Token: 0x0400078B RID: 1931
	[SerializeField]
	private SoundEffect endCutSfx;

	// Token: 0x0400078C RID: 1932
	[SerializeField]
	private SoundEffect cutInitSfx;
}
