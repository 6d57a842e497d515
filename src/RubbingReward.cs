using UnityEngine;

/// <summary>
/// Marks the reward food of the box: it comes back from the grater with no particles or haptics.
/// </summary>
public class RubbingReward : MonoBehaviour
{
}
