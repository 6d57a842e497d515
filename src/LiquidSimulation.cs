using UnityEngine;

/// <summary>
/// Filler that sways and fills a liquid material as its object moves.
/// </summary>
public class LiquidSimulation : Filler
{
	public void SetMaterial(Material material)
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void SimulateLiquid()
	{
	}

	/// <summary>
	/// Amount is compared against fullFillAmount, the level treated as full.
	/// </summary>
	public override void SetFillAmount(float amount)
	{
	}

	public override void SetShakingAmount(float amount)
	{
	}

	public LiquidSimulation()
	{
	}

	[SerializeField]
	private float speed;

	[SerializeField]
	private float fullFillAmount;

	/// <summary>
	/// Position from the previous frame; the difference gives deltaPosition for the wave.
	/// </summary>
	private Vector3 prewPos;

	private Vector3 deltaPosition;

	private MeshRenderer mr;

	private float alpha;

	private float strengthX;

	private float strengthZ;

	private Vector3 liquidWave;

	private float fillAmount;

	private Material material;
}
