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
    
    public void DestroyKnife()
    {
    }
}
