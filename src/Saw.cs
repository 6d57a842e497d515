/*
 * Swings a root transform back and forth around its local Z axis on a sine of accumulated time,
 * and publishes a Ray from this transform along its up direction every frame. The Slice coroutine
 * reads the same time field to swap between the root's first two children while Level.CanSlice
 * holds. OnDrawGizmos draws the swing in the editor from the same phase.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    public float speed;
    public Vector3 axis;
    public Transform root;
    public float yPositionAtRollRadius;
    [SerializeField]
    private GameObject fxSlice;
    private float time = 0;
    [SerializeField]
    private Transform _startRootPoint = null;
    public Ray Ray { get; private set; }
    private Vector3 _startPosition;

    private Coroutine sliceRoutine;
    private void Start()
    {
        _startPosition = transform.position;
    }
    public void SetEnabled(bool active)
    {
    }

    public void Update()
    {
        time += Time.deltaTime;
        // The sine lies in [-1, 1] and is then treated as radians, so the swing spans about -57.3
        // to 57.3 degrees. For a sine of 0.5 the root turns about 28.6 degrees.
        float z = Mathf.Sin(time * speed);
        var angle = Mathf.Rad2Deg*z;
        // The swing is relative to this transform's own rotation, so rotating the Saw rotates the
        // whole swing.
        root.transform.rotation = transform.rotation * Quaternion.Euler(0, 0, angle);
        Debug.DrawRay(transform.position, transform.up * 1000f, Color.red, 0.2f);
        Ray = new Ray(transform.position, transform.up);
    }
    System.Collections.IEnumerator Slice()
    {
        bool isSliced = false;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (Level.CanSlice)
            {
                float z = Mathf.Sin(time * speed);

                var angle = Mathf.Rad2Deg * z;
                // Child 0 is hidden and child 1 shown when the angle enters (0, 90]. Since the
                // angle stays below about 57.3, the swap back happens when it drops below zero.
                if (!isSliced)
                    if (angle > 0 && angle <= 90)
                    {
                        isSliced = true;
                        Debug.Log("Slice: Start");
                        root.GetChild(0).gameObject.SetActive(false);
                        root.GetChild(1).gameObject.SetActive(true);
                    }
                if (isSliced)
                    if (angle > 90 || angle < 0)
                    {
                        isSliced = false;
                        Debug.Log("Slice: Finish");

                        root.GetChild(1).gameObject.SetActive(false);
                        root.GetChild(0).gameObject.SetActive(true);
                    }
            }
        }
    }

    public void UpdatePositionTo(Vector3 newPosition)
    {
        if (newPosition != transform.position)
            transform.position = newPosition;
    }
    private void OnSliceResult(GameObject neg,GameObject pos)
    {
        Debug.Log("Slice Result:" + neg.name + " " + pos.name);
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        float z = Mathf.Sin(time * speed);
        // Here the sine is scaled to ±90 degrees rather than converted from radians. At z = 1 the
        // offsets are x 1 and y 0.
        var yDegrees = z * 90;
        var yOffset = Mathf.Cos(Mathf.Deg2Rad * yDegrees);
        var xOffset = Mathf.Sin(Mathf.Deg2Rad * yDegrees);      
        Gizmos.DrawLine(root.GetChild(0).position, transform.position + new Vector3(0, 0, yPositionAtRollRadius * xOffset));
        Gizmos.DrawLine(root.GetChild(1).position, transform.position + new Vector3(0, yPositionAtRollRadius * yOffset, 0));

        Gizmos.color = Color.green;
        Gizmos.DrawLine(_startRootPoint.position, _startRootPoint.position+root.up*yPositionAtRollRadius);
    }
}
