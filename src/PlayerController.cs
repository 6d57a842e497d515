using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The player's tools in the scene (its knife controller), and its hands at the counter: they pull
/// the finished dish over to the customer.
/// </summary>
public class PlayerController : Singleton<PlayerController>
{
    [SerializeField] private float pullDuration = 0.5f;

    public IEnumerator PullDish()
    {
        Transform dish = CustomerController.Instance.FinishDish.transform;
        yield return dish.DOMove(CustomerController.Instance.transform.position, pullDuration).WaitForCompletion();
    }
}
