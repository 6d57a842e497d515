using UnityEngine;

namespace Phases.Game
{
    /// <summary>
    /// A phase's object in the level, with its icon on the level's circle of phases.
    /// </summary>
    public class BasePhase : MonoBehaviour
    {
        [SerializeField] private GameObject circleIcon;

        public GameObject CircleIcon => circleIcon;
    }
}
