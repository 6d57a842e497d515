using UnityEngine;

/// <summary>
/// The canvas over an order's table: it holds the phase's progress bar.
/// </summary>
public class OrderCanvas : MonoBehaviour
{
    [SerializeField] private PhaseProgressBar phaseProgressBarPrefab;

    /// <summary>
    /// Shows a new, empty progress bar over the target.
    /// </summary>
    public PhaseProgressBar InitPhaseProgressBar(Transform target)
    {
        var bar = Instantiate(phaseProgressBarPrefab, transform, false);
        bar.transform.position = target.position;
        bar.Activate(bar.BadBorderValue);
        return bar;
    }
}
