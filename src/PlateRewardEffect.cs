/*
 * Turns the one assigned effect object on or off by a flag.
 */
using UnityEngine;
public class PlateRewardEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject _effect;
    public void SetAs(bool state)
    {
        _effect.SetActive(state);
    }
}
