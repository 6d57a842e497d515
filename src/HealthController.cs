using UnityEngine;

/// <summary>
/// How overfed the customer is: the bad morsels' share of what it has eaten, 1.5 at most.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float OverloadRate
    {
        get
        {
            CustomerController customer = CustomerController.Instance;
            float eaten = customer.goodMorsWeight + customer.badMorsWeight;
            return eaten > 0f ? 1.5f * customer.badMorsWeight / eaten : 0f;
        }
    }
}
