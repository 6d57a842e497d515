using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home town's page: each building with the box the camera looks at.
/// </summary>
public class HomePage : Singleton<HomePage>
{
    public List<DemoObject> demoObjects = new List<DemoObject>();

    [Serializable]
    public class DemoObject
    {
        public AchievementBuilding.BuildingType key;
        public Building value;
    }

    [Serializable]
    public class Building
    {
        public Transform box;
    }
}
