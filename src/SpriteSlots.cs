using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial sprites over the scene.
/// </summary>
public class SpriteSlots : MonoBehaviour
{
    public static SpriteSlots instance;

    public GameObject platesTutorial;

    [SerializeField] private float preDescrFinishDelay = 0.5f;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The plates tutorial stays a moment after its action is done, then hides.
    /// </summary>
    public IEnumerator ActivatePreDescrFinish()
    {
        yield return new WaitForSeconds(preDescrFinishDelay);
        platesTutorial.SetActive(false);
    }
}
