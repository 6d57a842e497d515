using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The woks on the table: the parents their bodies and caps go under, and the dishes served in them.
/// </summary>
public class WokManager : MonoBehaviour
{
    [SerializeField] private GameObject wokParent;
    [SerializeField] private GameObject krishkaParent;

    private readonly List<ISurvDish> dishes = new List<ISurvDish>();

    public GameObject WokParent => wokParent;
    public GameObject KrishkaParent => krishkaParent;

    public void AddDish(ISurvDish dish)
    {
        dishes.Add(dish);
    }
}
