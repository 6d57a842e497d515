/*
 * Asset holding a level's environment colours and prefabs. GetWall and GetTable both return the
 * first entry of their regular arrays, so those arrays must not be empty.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(menuName = "Alrivan/Environment data")]
public class EnvironmentData : SerializedScriptableObject
{
    public Color colorA;
    public Color colorB;
    public GameObject orderWall;
    public GameObject orderTable;
    public GameObject[] regularTable;
    public GameObject[] regualrWall;
    int indexWall;

    public GameObject GetWall()
    {
        return regualrWall[0];
    }

    public GameObject GetTable()
    {
        return regularTable[0];

    }
}
