using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every lookup by name returns null regardless of the list contents.
/// </summary>
public class KnifeDatabaseOld : Singleton<KnifeDatabaseOld>
{
    [SerializeField] public List<GameObject> knifes;

    public GameObject GetKnife(string name)
    {
        return null;
    }
    protected override void Setup()
    {
    }
}
