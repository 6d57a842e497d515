using UnityEngine;

// Token: 0x02000105 RID: 261
public abstract class SliceBaseKnife : MonoBehaviour
{
	// Token: 0x06000888 RID: 2184
	public abstract void Prepare(SlicePlayer player);

	// Token: 0x06000889 RID: 2185
	public abstract void BeginCut();

	// Token: 0x0600088A RID: 2186
	public abstract void Cut();

	// Token: 0x0600088B RID: 2187
	public abstract void EndCut();

	// Token: 0x0600088C RID: 2188 RVA: 0x00553178 File Offset: 0x00553178
	private void OnDrawGizmos()
	{
	}
}
