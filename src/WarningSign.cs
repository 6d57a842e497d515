/*
 * Each frame until it fires, checks how far the sign is from the fixed point (0, 12), and the
 * first time it comes within detectRollDistance it triggers vibration once.
 */
using UnityEngine;

public class WarningSign : MonoBehaviour
{
    [SerializeField] private Transform signTransform;
    [SerializeField] private float detectRollDistance;

    private bool isShow = false;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isShow)
            return;
        
        var distance = Vector2.Distance(signTransform.position, new Vector2(0, 12));

        if (distance < detectRollDistance)
            ShowSign();
    }

    private void ShowSign()
    {
        // Set before vibrating, so Update returns early from then on and the sign fires at most
        // once.
        isShow = true;
        VibrationInitiator.Instance.UpdateVibrationByType(ComplexSurface.IngredientTypes.Yellow);
        VibrationInitiator.Instance.AmountOfQuickVibrate(5, .2f);
    }
}
