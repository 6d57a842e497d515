using DG.Tweening;
using TMPro;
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
			return slicePhysic;
		}
	}

	/// <summary>
	/// Grabbers launched in the current run.
	/// </summary>
	public static int counter;

	[SerializeField]
	private float magnetDuration = 0.2f;

	[SerializeField]
	private TextMeshPro wordLabel;

	public SliceVisual visual;

	public Slice Slice { get; private set; }

	/// <summary>
	/// How the slice held was cut: 3 perfect, 2 good, 0 not yet.
	/// </summary>
	public int CutScore { get; private set; }

	/// <summary>
	/// Launches a grabber of this one's kind along the force, the last of the run marked.
	/// </summary>
	public SliceGraber Grab(Vector2 force, bool isLast)
	{
		SliceGraber graber = Instantiate(this, transform.parent);
		graber.Prepare(slicePlayer);
		graber.name = isLast ? "LastGraber" : "Graber" + counter;
		counter++;
		graber.tweener = graber.transform.DOMove(transform.position + new Vector3(0, force.y, force.x), magnetDuration);
		return graber;
	}

	/// <summary>
	/// Takes hold of the slice: it is shown by the grabber's visual from now on, so the knife can
	/// take it.
	/// </summary>
	public void SetFish(Slice slice)
	{
		Slice = slice;
		slice.Grabber = this;
		slice.visual = visual;
		transform.position = slice.transform.position;
		Track(slice.GetComponent<SlicePhysic>());
	}

	public void SetFishColors()
	{
		visual.SetColor(Slice.GetComponentInChildren<Renderer>().sharedMaterial.color);
	}

	public void Magnet(Vector3 position)
	{
		tweener?.Kill();
		tweener = transform.DOMove(position, magnetDuration);
	}

	public void ResetMagnet()
	{
		tweener?.Kill();
		transform.localPosition = Vector3.zero;
	}

	public void CancelSlice()
	{
		slicePlayer.SliceGrabers.Remove(this);
		UnCutCount();
	}

	public void SetParent(Transform parent)
	{
		transform.SetParent(parent, true);
	}

	/// <summary>
	/// Turns the grabber over to face the knife.
	/// </summary>
	public void Flip()
	{
		transform.localRotation *= Quaternion.Euler(0, 0, 180);
	}

	public void BeginSlice()
	{
		if (!slicePlayer.SliceGrabers.Contains(this))
		{
			slicePlayer.SliceGrabers.Add(this);
		}
	}

	public float GetPosY()
	{
		return transform.localPosition.y;
	}

	public void CutCount(int score)
	{
		CutScore = score;
	}

	public void UnCutCount()
	{
		CutScore = 0;
	}

	/// <summary>
	/// Shows one of the words, coloured as the cut was.
	/// </summary>
	public void PlayerWord(TMP_ColorGradient gradient, string[] words)
	{
		wordLabel.colorGradientPreset = gradient;
		wordLabel.text = words[Random.Range(0, words.Length)];
	}

	/// <summary>
	/// The slice has come down on the board: the grabber stops moving it.
	/// </summary>
	public void OnCollisionGround()
	{
		tweener?.Kill();
	}

	/// <summary>
	/// Lets the cut slice go down onto the board.
	/// </summary>
	public void Drop()
	{
		SetParent(null);
		tweener?.Kill();
		tweener = transform.DOMoveY(Slice.transform.position.y, magnetDuration);
	}

	// Token: 0x0600088F RID: 2191 RVA: 0x00553FE8 File Offset: 0x00553FE8
	public void Prepare(SlicePlayer slicePlayer)
	{
		this.slicePlayer = slicePlayer;
	}

	// Token: 0x06000890 RID: 2192 RVA: 0x00551C18 File Offset: 0x00551C18
	/// <summary>
	/// Follows the piece from now on; false when it was followed already.
	/// </summary>
	public bool Track(SlicePhysic slicePhysic)
	{
		if (this.slicePhysic == slicePhysic)
		{
			return false;
		}
		this.slicePhysic = slicePhysic;
		return true;
	}

	// Token: 0x06000891 RID: 2193 RVA: 0x00553FF0 File Offset: 0x00553FF0
	private void OnDisable()
	{
		tweener?.Kill();
	}

	// Token: 0x06000892 RID: 2194 RVA: 0x00553FFC File Offset: 0x00553FFC
	/// <summary>
	/// The piece followed stays under the grabber, which is in screen while its eye sees it.
	/// </summary>
	private void Update()
	{
		if (slicePhysic != null)
		{
			slicePhysic.transform.position = transform.position;
		}
		Vector3 view = Camera.main.WorldToViewportPoint(transform.position);
		inScreen = view.z > 0 && view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1;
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
