// Stand-in for PathCreator's example PathFollower: moves and turns its transform along a PathCreator's path at a fixed speed.
using UnityEngine;

namespace PathCreation.Examples
{
    /// <summary>
    /// Each frame advances distanceTravelled by speed and sets the transform's position and
    /// rotation at that distance.
    /// </summary>
    public class PathFollower : MonoBehaviour
    {
        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;
        public float speed = 5f;
        public float distanceTravelled;

        private void Start()
        {
            if (pathCreator != null) pathCreator.pathUpdated += OnPathChanged;
        }

        private void Update()
        {
            if (pathCreator == null) return;
            distanceTravelled += speed * Time.deltaTime;
            transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
            transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
        }

        private void OnPathChanged() => distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
    }
}
