using DG.Tweening;
using UnityEngine;

// Token: 0x02000106 RID: 262
public class SliceGraber : MonoBehaviour
{
	// Token: 0x17000191 RID: 401
	// (get) Token: 0x0600088E RID: 2190 RVA: 0x00553FE0 File Offset: 0x00553FE0
	public SlicePhysic SlicePhysic
	{
		get
		{
			// SlicePhysic always returns null, not the tracked slicePhysic field, so callers must
			// test for null first.
			return null;
		}
	}

	// Token: 0x0600088F RID: 2191 RVA: 0x00553FE8 File Offset: 0x00553FE8
	public void Prepare(SlicePlayer slicePlayer)
	{
	}

	// Token: 0x06000890 RID: 2192 RVA: 0x00551C18 File Offset: 0x00551C18
	public bool Track(SlicePhysic slicePhysic)
	{
		// Track always answers false whatever instance it is given, null included, so callers see
		// every piece as untracked.
		return false;
	}

	// Token: 0x06000891 RID: 2193 RVA: 0x00553FF0 File Offset: 0x00553FF0
	private void OnDisable()
	{
	}

	// Token: 0x06000892 RID: 2194 RVA: 0x00553FFC File Offset: 0x00553FFC
	private void Update()
	{
	}

	// Token: 0x04000785 RID: 1925
	private SlicePhysic slicePhysic;

	// Token: 0x04000786 RID: 1926
	private SlicePlayer slicePlayer;

	// Token: 0x04000787 RID: 1927
	private Tweener tweener;

	// Token: 0x04000788 RID: 1928
	public bool inScreen;
}
