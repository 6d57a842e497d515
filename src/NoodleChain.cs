using UnityEngine;

/// <summary>
/// One link of a noodle: its strip of bodies and its data. A class, so a chain taken from a list
/// is the chain itself.
/// </summary>
public class NoodleChain
{
    public Rigidbody rigidbody;
    public Joint joint;
    public Transform transform;
    public float timeToFreeze;
    public bool isActiveFreezeTimer;

    public Strip strip;
    public ChainData data;
    public NoodlePhysic noodlePhysic;
    public Rigidbody physicMoveLeft;
    public Rigidbody physicMoveRight;
    public bool isFreeze;
    public bool isBroken;
    public float angle;

    public float MomentumAngle { get; set; }

    public NoodleChain(Strip strip, ChainData data, NoodlePhysic noodlePhysic)
    {
        this.strip = strip;
        this.data = data;
        this.noodlePhysic = noodlePhysic;
        rigidbody = strip.head;
        transform = strip.head.transform;
        physicMoveLeft = strip.leftTail;
        physicMoveRight = strip.rightTail;
        timeToFreeze = data.timeToFreeze;
    }

    /// <summary>
    /// Keeps the chain's swing angle; once the freeze timer runs out the chain stops and holds
    /// its shape.
    /// </summary>
    public void SetAngle(float angle)
    {
        this.angle = angle;
        timeToFreeze -= Time.fixedDeltaTime;
        if (timeToFreeze > 0f)
            return;
        isFreeze = true;
        physicMoveLeft.isKinematic = physicMoveRight.isKinematic = rigidbody.isKinematic = true;
    }
}
