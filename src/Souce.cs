/*
 * A drop that flies to a target through Mover along a drop curve. On arrival it spawns its effect
 * under the given parent, records that parent as Owner and destroys itself.
 */
using UnityEngine;

public class Souce : MonoBehaviour
{
    [SerializeField] private float _moveDuration;

    [SerializeField] private AnimationCurve _dropCurve;

    [SerializeField] private GameObject _dropEffect;

    /// <summary>
    /// What the drop landed on; null while it is still flying.
    /// </summary>
    public Transform Owner { get; private set; }

    public void LaunchTo(Vector3 targetPosition, Transform par)
    {
        var mover = GetComponent<Mover>();
        mover.OnStop += () =>
        {
            Instantiate(_dropEffect, transform.position, transform.rotation, par);
            Owner = par;
            Destroy(gameObject);
        };
        mover.MoveTo(targetPosition, _moveDuration, _dropCurve);
    }
}
