using UnityEngine;

/// <summary>
/// A segment of noodle: a head body at the nozzle and two tail bodies a segment length behind it;
/// previous is the strip extruded before it.
/// </summary>
public class Strip
{
    public Rigidbody head;
    public Rigidbody leftTail;
    public Rigidbody rightTail;
    public Strip previous;
    public float strip;

    public Strip(Transform nozzle, Strip previous, GameObject chainPrefab, NoodleData noodleData)
    {
        this.previous = previous;
        strip = noodleData.segmentLenght;
        head = Spawn(nozzle, chainPrefab, Vector3.zero);
        leftTail = Spawn(nozzle, chainPrefab, new Vector3(-noodleData.segmentRadius, -strip, 0f));
        rightTail = Spawn(nozzle, chainPrefab, new Vector3(noodleData.segmentRadius, -strip, 0f));
    }

    private Rigidbody Spawn(Transform nozzle, GameObject chainPrefab, Vector3 offset)
    {
        return Object.Instantiate(chainPrefab, nozzle.TransformPoint(offset), nozzle.rotation).GetComponent<Rigidbody>();
    }
}
