using System.Collections;
using UnityEngine;

/// <summary>
/// The canvas that takes the player's taps; it shows, then waits for its appearing time.
/// </summary>
public class InputCanvasController : MonoBehaviour
{
    [SerializeField] private float appearTime = 0.3f;

    public IEnumerator ActiveCanvas()
    {
        gameObject.SetActive(true);
        yield return new WaitForSeconds(appearTime);
    }
}
