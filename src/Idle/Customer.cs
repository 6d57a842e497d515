using UnityEngine;
using PathCreation;
using DG.Tweening;

namespace Idle
{
    public class Customer : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        /// <summary>
        /// The hash is computed once so animator calls avoid string lookups.
        /// </summary>
        private int animatorIsWalk = Animator.StringToHash("IsWalk");
        private int direction;
        public void MoveOnPath(VertexPath path, int direction, float distance)
        {

        }
    }
}
