using UnityEngine;
using PathCreation;
using DG.Tweening;

namespace Idle
{
    public class Customer : MonoBehaviour
    {
        public Animator animator;
        /// <summary>
        /// The hash is computed once so animator calls avoid string lookups.
        /// </summary>
        private int animatorIsWalk = Animator.StringToHash("IsWalk");
        private int direction;
        /// <summary>
        /// Walks to the point at distance along the path, facing the way it goes (1 forward, -1 back).
        /// </summary>
        public void MoveOnPath(VertexPath path, int direction, float distance)
        {
            this.direction = direction;
            animator.SetBool(animatorIsWalk, true);
            Vector3 target = path.GetPointAtDistance(distance, EndOfPathInstruction.Stop);
            transform.DOKill();
            transform.DOLookAt(target, 0.2f);
            transform.DOMove(target, 0.5f).SetEase(Ease.Linear).OnComplete(() => animator.SetBool(animatorIsWalk, false));
        }
    }
}
