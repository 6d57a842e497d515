using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Soup/Substance", menuName = "Soup/Substance Data")]
public class SoupSubstanceData : ScriptableObject
{
    /// <summary>
    /// The range only limits the inspector slider; code can still assign values outside 0.03 to
    /// 0.07.
    /// </summary>
    [Range(0.03f, 0.07f)]
    public float waterResistance;
    public Material soupMaterial;
    public GameObject soupJetPS;
    public GameObject[] splashPS;
}
