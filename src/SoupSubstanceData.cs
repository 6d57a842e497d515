using System;
using System.Collections.Generic;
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

    /// <summary>
    /// The kettle stops pouring at this fill: past the bar's border it overheats the soup.
    /// </summary>
    public float MAX_OVERHEAT_FILL = 1f;
    public float minHoldTime;
    /// <summary>
    /// Seconds the kettle takes along its path to the pour.
    /// </summary>
    public float time;
    public float addFill;
    public GameObject soupInstance;
    public Dictionary<EffectType, GameObject> substanceInstance = new Dictionary<EffectType, GameObject>();
}
