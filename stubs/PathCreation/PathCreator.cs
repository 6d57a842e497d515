// Stand-in for PathCreator's PathCreator (plus the game's Instance, actualDistance, GetPathDistance): holds local points; `path` runs through them.
using System;
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public static PathCreator Instance { get; private set; }
        public float actualDistance;
        public event Action pathUpdated;

        [SerializeField] private Vector3[] points = new Vector3[0];
        [SerializeField] private bool isClosed;
        private VertexPath cached;

        static PathCreator() { Engine.ResetAll += () => Instance = null; }

        private void Awake()
        {
            if (Instance == null) Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        public VertexPath path
        {
            get
            {
                if (cached == null || cached.transform != transform || cached.localPoints != points) cached = new VertexPath(points, transform, isClosed);
                return cached;
            }
        }

        /// <summary>Stand-in only: gives the path its points, local to this transform (as the editor would).</summary>
        public void SetPoints(params Vector3[] localPoints) => SetPoints(false, localPoints);

        /// <summary>Stand-in only: gives the path its points, local to this transform, optionally closing the loop.</summary>
        public void SetPoints(bool closedLoop, params Vector3[] localPoints)
        {
            points = (Vector3[])(localPoints ?? new Vector3[0]).Clone();
            isClosed = closedLoop;
            cached = null;
            pathUpdated?.Invoke();
        }

        // The game's own addition: a distance along the path, kept within the path's length.
        public float GetPathDistance(float distance) => Mathf.Clamp(distance, 0f, path.length);
    }
}
