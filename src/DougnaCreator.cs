using System;
using UnityEngine;

/// <summary>
/// A served burger: its grills and the body that goes onto the plate.
/// </summary>
public class DougnaCreator : MonoBehaviour
{
    public Transform grills;
    public BurgerInteractables burgerInteractables;

    [Serializable]
    public class BurgerInteractables
    {
        public Transform body;
    }
}
