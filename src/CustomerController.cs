using UnityEngine;

/// <summary>
/// The customer who gets the dish: the body, the stack of plates it holds, the finished dish and
/// the weight of the good and bad morsels it has eaten.
/// </summary>
public class CustomerController : Singleton<CustomerController>
{
    [SerializeField] private Transform body;
    [SerializeField] private PlateStack stack;
    [SerializeField] private FinishDish finishDish;
    [SerializeField] private HealthController healthController;
    [SerializeField] private FaceController faceController;

    public float goodMorsWeight;
    public float badMorsWeight;
    public int eatedColors;

    public Transform Body => body;
    public PlateStack Stack => stack;
    public FinishDish FinishDish => finishDish;
    public HealthController HealthController => healthController;
    public FaceController FaceController => faceController;
}
