using UnityEngine;

public class KnifeDestroyer : MonoBehaviour
{
    [SerializeField]
    private GameObject realKnife;
    [SerializeField]
    private Transform[] knifeParts;
    /// <summary>
    /// Force range shared by all instances.
    /// </summary>
    private static float minForce = 2.5f;
    private static float maxForce = 5.5f;
    
    /// <summary>
    /// Swaps the whole knife for its parts, which fly apart with a random force.
    /// </summary>
    public void DestroyKnife()
    {
        realKnife.SetActive(false);
        foreach (Transform part in knifeParts)
        {
            part.gameObject.SetActive(true);
            Rigidbody body = part.GetComponent<Rigidbody>();
            if (body == null)
            {
                body = part.gameObject.AddComponent<Rigidbody>();
            }
            body.AddForce(Random.onUnitSphere * Random.Range(minForce, maxForce), ForceMode.Impulse);
        }
    }
}
