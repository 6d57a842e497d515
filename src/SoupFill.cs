/*
 * Draws the soup level. SetFill stores the value and shows the soup particle object for positive
 * fill, hiding it at zero or below. It then grows the particle shape with fill and shifts each
 * child layer relative to the fill. IsInSoupSphere tests whether a point lies within a fixed
 * radius of the bounds transform.
 */
using UnityEngine;

public class SoupFill : MonoBehaviour
{
    [SerializeField] private Transform soupPlane;
    [SerializeField] private Transform maxFillPosition;
    [SerializeField] private Transform minFillPosition;
    [SerializeField] private SoupSubstanceData soupSubstanceData;
    [SerializeField] private Transform soupSphereBounds;
    [SerializeField] private float sphereBoundsSize = 1.15f;
    [SerializeField] private ParticleSystem soupPS;

    public Transform SoupPlane => soupPlane;
    public SoupSubstanceData SoupSubstanceData => soupSubstanceData;

    private bool isSoupPSEnabled;
    private float fill;

    public bool IsInSoupSphere(Vector3 point)
    {
        // The boundary is inclusive, so a point exactly sphereBoundsSize away counts as inside.
        return Vector3.Distance(point, soupSphereBounds.position) <= sphereBoundsSize;
    }

    public void SetSoupSubstanceData(SoupSubstanceData soupSubstanceData)
    {
        this.soupSubstanceData = soupSubstanceData;
    }

    public float GetFill() => fill;

    public void SetFill(float fillAmount)
    {
        fill = fillAmount;
        // The flag ensures SetActive is called only when visibility actually changes.
        if(fillAmount > 0 && !isSoupPSEnabled)
        {
            soupPS.gameObject.SetActive(true);
            isSoupPSEnabled = true;
        }
        if(fillAmount <= 0 && isSoupPSEnabled)
        {
            soupPS.gameObject.SetActive(false);
            isSoupPSEnabled = false;
        }

        var maxSize = 20;
        var minSize = 1f;
        var allSoupShape = soupPS.shape;
        // Depth is 20 * fill + 1 and width is its square root. For example, fill 0.4 gives a depth
        // of 9 and a width of 3.
        allSoupShape.scale = new Vector3(Mathf.Sqrt(maxSize * fillAmount + minSize), Mathf.Sqrt(maxSize * fillAmount + minSize), maxSize * fillAmount + minSize);
        for (int i = 0; i < soupPS.transform.childCount; i++)
        {
            var shape = soupPS.transform.GetChild(i).GetComponent<ParticleSystem>().shape;
            // Child i gets the value i / childCount. With 4 children, child 2 gets 0.5, and with
            // fill 0.4 the difference is 0.1.
            var localNormalizedValue = i * (1f / soupPS.transform.childCount);
            var nextChildSoupNormalized = (localNormalizedValue - fillAmount);

            shape.scale = allSoupShape.scale;

            // Continuing that example, a depth of 9 moves child 2 down by 9 / 2 * 0.1 = 0.45.
            // Children above the fill get a negative difference and move up.
            shape.position = allSoupShape.position - new Vector3(0, allSoupShape.scale.z / 2 * nextChildSoupNormalized, 0);
        }
    }
}
