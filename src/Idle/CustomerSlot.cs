using PathCreation;
using UnityEngine;

namespace Idle
{
    public class CustomerSlot : MonoBehaviour
    {
        public VertexPath Path => pathCreator.path;
        public RoomItem Item => item;
        public float Multiplier => pathCreator.path.length;

        [SerializeField] PathCreator pathCreator;
        /// <summary>
        /// Where the slot's customer stands.
        /// </summary>
        public Transform pointer;
        RoomItem item;

        private void Awake()
        {
            item = GetComponentInParent<RoomItem>();
        }

        private void OnDrawGizmos()
        {
#if UNITY_EDITOR

            if (pathCreator != null)
            {
                for (int i = 0; i < pathCreator.path.NumPoints; i++)
                {
                    if (i < pathCreator.path.NumPoints - 1)
                    {
                        Gizmos.DrawLine(pathCreator.path.GetPoint(i),
                            pathCreator.path.GetPoint(i + 1));
                    }
                }
            }
#endif
        }
    }
}
