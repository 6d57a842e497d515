using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The knife prefabs, looked up by name.
/// </summary>
public class KnifeDatabaseOld : Singleton<KnifeDatabaseOld>
{
    [SerializeField] public List<GameObject> knifes;

    public GameObject GetKnife(string name)
    {
        return knifes.Find(x => x.name == name);
    }
    protected override void Setup()
    {
    }
}
