using UnityEngine;

/// <summary>
/// The cut's highlight: the dash, a roll whose material glows when the inner ingredient is cut.
/// </summary>
public class CutEffect : MonoBehaviour
{
    public Roll dash;
}
