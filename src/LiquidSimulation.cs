/*
 * Makes liquid in a container slosh as it moves. Each frame, the distance moved on X and Z feeds
 * two decaying strengths. These become a swirling wave, which is written into the material's
 * shader along with the fill level. The setters only change fields, and Update pushes them to the
 * shader.
 */
using UnityEngine;

public class LiquidSimulation : Filler
{
	public void SetMaterial(Material material)
	{
		this.material = material;
		mr.material = material;
	}

	private void Awake()
	{
		mr = GetComponent<MeshRenderer>();
	}

	private void Start()
	{
		// A material given through SetMaterial before Start is kept; otherwise the renderer's own
		// material is used.
		material ??= mr.material;
		if (fillingTexture != null)
			material.mainTexture = fillingTexture;
		prewPos = transform.position;
	}

	private void Update()
	{
		SimulateLiquid();
	}

	/// <summary>
	/// Moving pushes the liquid's wobble up; it swings at speed and settles back over about a
	/// second.
	/// </summary>
	private void SimulateLiquid()
	{
		deltaPosition = transform.position - prewPos;
		prewPos = transform.position;
		alpha += Time.deltaTime * speed;
		// Example: with deltaTime 0.02, strength 0.5 and a 0.1 move on X, the strength becomes 0.5
		// × 0.98 + 0.1 = 0.59.
		strengthX = Mathf.Lerp(strengthX, 0f, Time.deltaTime) + Mathf.Abs(deltaPosition.x);
		strengthZ = Mathf.Lerp(strengthZ, 0f, Time.deltaTime) + Mathf.Abs(deltaPosition.z);
		// Sine on X and cosine on Z keep the two axes a quarter turn apart, so the tilt of the
		// surface circles.
		liquidWave = new Vector3(strengthX * Mathf.Sin(alpha), 0f, strengthZ * Mathf.Cos(alpha));
		material.SetFloat("_WobbleX", liquidWave.x);
		material.SetFloat("_WobbleZ", liquidWave.z);
		material.SetFloat("_Fill", fillAmount);
	}

	public override void SetFillAmount(float amount)
	{
		// The amount is capped above at fullFillAmount only; smaller or negative amounts pass
		// through unchanged.
		fillAmount = Mathf.Min(amount, fullFillAmount);
	}

	public override void SetShakingAmount(float amount)
	{
		strengthX = strengthZ = amount;
	}

	public LiquidSimulation()
	{
	}

	[SerializeField]
	private float speed;

	[SerializeField]
	private float fullFillAmount;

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
