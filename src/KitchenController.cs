using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The restaurant's kitchens.
/// </summary>
public class KitchenController : MonoBehaviour
{
    [SerializeField] private List<Kitchen> kitchens = new List<Kitchen>();

    /// <summary>
    /// The unlocked kitchens; the downstairs ones only when downKichen is set.
    /// </summary>
    public IEnumerable<Kitchen> GetUnlockedKitchens(bool downKichen)
    {
        return kitchens.Where(k => k.IsUnlocked && (downKichen || !k.IsDown));
    }
}
