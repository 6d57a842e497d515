using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level holding the finish line and the plates, which are hidden in the inspector.
/// </summary>
public class NigiriLevel : MonoBehaviour
{
    [HideInInspector]
    public FinishLine finishLine;
    [HideInInspector]
    public List<NigiriPlate> plates;

    public float Lenght
    {
        get
        {
            return 0;
        }
    }

    public void Prepare()
    {
    }

    /// <summary>
    /// Applies the given material to the plates.
    /// </summary>
    public void UpdatePlatesMaterial(Material newMaterial)
    {
    }

    private void OnDrawGizmos()
    {
    }
}
