/*
 * Gives each sprinkle an impulse burst at Start, then on its first eligible Update points it
 * toward SprinklesSpawnTrigger's hit point. It deactivates on touching RollSlice, on a trigger in
 * layerMask, or when the extra camera object is inactive.
 */
using UnityEngine;

public class Sprinkles : MonoBehaviour
{
    [SerializeField] private LayerMask layerMask;
    [SerializeField] private float startForce;

    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
		// Clearing the shared flag here lets the next sprinkle to update take a new direction.
		SprinklesSpawnTrigger.Instance.IsDirectionAssigned = false;
        // Integer Random.Range excludes its maximum, so the x and z offsets are -1 or 0 and the y
        // offset is always 0. The centre is therefore the substance position plus 0 or 1 on x and
        // z, with radius 4 to 6 and upward modifier 3 or 4.
        rb.AddExplosionForce(startForce, Administrator.Instance.Substance.transform.position - new Vector3(Random.Range(-1, 1), Random.Range(0, 1), Random.Range(-1, 1)), 
            Random.Range(4f, 6f), Random.Range(3, 5), ForceMode.Impulse);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (LayerMask.LayerToName(collision.gameObject.layer) == "RollSlice")
        {
            SoundManager.Instance.StopSound(GlobalConsts.SHAKING_CLICK_SOUND_NAME);
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // OR-ing in the layer's bit leaves the mask unchanged only if that bit was already set, so
        // this tests membership in layerMask.
        if (layerMask == (layerMask | (1 << other.gameObject.layer)))
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
		if (ExtraCamera.Instance.Camera.isActiveAndEnabled && !SprinklesSpawnTrigger.Instance.IsDirectionAssigned)
		{
			// The velocity is 16 times the offset to the hit point. The shared flag then blocks
			// other sprinkles until one clears it again.
			rb.velocity = (SprinklesSpawnTrigger.Instance.GetHitPoint() - rb.transform.position) * 16f;
			SprinklesSpawnTrigger.Instance.IsDirectionAssigned = true;
		}

        if (ExtraCamera.Instance.Camera.gameObject.activeSelf == false)
            gameObject.SetActive(false);
    }
}
