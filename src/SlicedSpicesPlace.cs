using UnityEngine;

/// <summary>
/// A place on the roll that holds its sliced spice: the spice waits at the roll until the roll is
/// touched, sprinkles it and goes to its own place (localSpicesPlace) once let go.
/// </summary>
public class SlicedSpicesPlace : MonoBehaviour
{
    public Transform rollPos;
    public Transform localSpicesPlace;
    public Transform slicedSpiceParticlePos;

    /// <summary>
    /// The spice of this place is being used now.
    /// </summary>
    public bool rollSlice;

    /// <summary>
    /// The frames spice has fallen onto this place.
    /// </summary>
    public int SpicesOnPlace { get; set; }

    public bool IsPaused { get; set; }

    private GameObject spice;

    /// <summary>
    /// Given a spice prefab, the place takes its own copy from the pool, hidden at the roll.
    /// </summary>
    public GameObject sliceSpice
    {
        get => spice;
        set
        {
            spice = PoolObject.Spawn(value, rollPos.position, rollPos.rotation);
            spice.SetActive(false);
            spice.GetComponent<SlicedSpice>().currentSlP = this;
        }
    }
}
