using DG.Tweening;
using TMPro;
using UnityEngine;

public class SliceGraber : MonoBehaviour
{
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

	public void Prepare(SlicePlayer slicePlayer)
	{
		this.slicePlayer = slicePlayer;
	}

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

	private void OnDisable()
	{
		tweener?.Kill();
	}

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

	private SlicePhysic slicePhysic;

	private SlicePlayer slicePlayer;

	private Tweener tweener;

	public bool inScreen;
}
