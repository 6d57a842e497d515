using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's transition objects, one for each level of play time: the current level's and the
/// lower ones are shown.
/// </summary>
public class ObjectBank : MonoBehaviour
{
    [SerializeField] private List<GameObject> transitions = new List<GameObject>();

    public static void SetTransitionLevel(int level)
    {
        foreach (ObjectBank bank in FindObjectsOfType<ObjectBank>())
        {
            for (int i = 0; i < bank.transitions.Count; i++)
                bank.transitions[i].SetActive(i <= level);
        }
    }

    public static void DisableAllLowerTransitions()
    {
        SetTransitionLevel(-1);
    }
}
