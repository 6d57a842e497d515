using UnityEngine;

/// <summary>
/// The level's scene objects that the phases take: the freezing box, the noodle stove and the slot
/// the progress bars go in.
/// </summary>
public class LevelPrefab : MonoBehaviour
{
    public GameObject freezingBox;
    public GameObject noodleStove;
    public GameObject progtressBarSlot;
}
