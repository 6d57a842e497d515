using UnityEngine;

namespace Phases.Rolling
{
    /// <summary>
    /// The rolled dish of a rolling level; its SlicingSystem holds the slices cut from it.
    /// </summary>
    public class RollingLevelObject : MonoBehaviour
    {
    }
}
