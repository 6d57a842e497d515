using UnityEngine;

/// <summary>
/// A container whose contents show how full it is; setting fillAmount hands the level to the
/// filler's own display.
/// </summary>
public abstract class Filler : MonoBehaviour
{
    public Texture2D fillingTexture;

    private float amount;

    public float fillAmount
    {
        get { return amount; }
        set
        {
            amount = value;
            SetFillAmount(value);
        }
    }

    public abstract void SetFillAmount(float amount);

    public abstract void SetShakingAmount(float amount);
}
