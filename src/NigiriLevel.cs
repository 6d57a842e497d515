using System.Collections.Generic;
using System.Linq;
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

    public bool scalableFX;
    public UISlider uiSlider;
    public InputCanvasController inputCanvas;
    public SwingingBarrier swingingBarrier;
    [HideInInspector]
    public Extruder extruder;
    [HideInInspector]
    public List<ExtrudedTube> extrudedTubes = new List<ExtrudedTube>();
    [HideInInspector]
    public bool enableTimer;

    public float Lenght
    {
        get
        {
            return finishLine.finishLength;
        }
    }

    /// <summary>
    /// Gathers the finish line and the plates (each takes the Base tube it holds as its target).
    /// </summary>
    public void Prepare()
    {
        finishLine = GetComponentInChildren<FinishLine>();
        plates = GetComponentsInChildren<NigiriPlate>().ToList();
        foreach (NigiriPlate plate in plates)
        {
            plate.targetFish = plate.GetComponentInChildren<ExtrudedTube>();
            plate.Prepare();
        }
    }

    /// <summary>
    /// From now on every tube the extruder begins is one of the level's.
    /// </summary>
    public void StartPhase()
    {
        extrudedTubes.Clear();
        extruder.OnBeginExtrude += extrudedTubes.Add;
    }

    /// <summary>
    /// While the timer runs, the slider shows how full the extruded tube is.
    /// </summary>
    private void Update()
    {
        if (enableTimer && extruder.currentTube != null)
            uiSlider.Value = extruder.Fill;
    }

    /// <summary>
    /// Scores the plates: each plate's part is the number of its zones the level's tubes cover, kept
    /// in the shape data for the serving; the result is the percent of all zones covered.
    /// </summary>
    public int calculateNigiri()
    {
        List<int> parts = extruder.shapeData.nigiriParts;
        parts.Clear();
        int covered = 0, zones = 0;
        foreach (NigiriPlate plate in plates)
        {
            parts.Add(plate.GetResult(extrudedTubes));
            covered += parts[parts.Count - 1];
            zones += plate.boundaries.Count;
        }
        return zones == 0 ? 0 : Mathf.RoundToInt(covered * 100f / zones);
    }

    /// <summary>
    /// Applies the given material to the plates.
    /// </summary>
    public void UpdatePlatesMaterial(Material newMaterial)
    {
        foreach (NigiriPlate plate in plates)
            plate.UpdateMaterial(newMaterial);
    }

    private void OnDrawGizmos()
    {
    }
}
