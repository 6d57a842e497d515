using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The noodle machine's levels: the smiles each level needs, the noodle texture it gives and the
/// upgraded noodle form.
/// </summary>
public class NoodlesMachineData : MachineData
{
    public int[] levelSmilesCount;
    public List<Texture2D> noodlesTextures;
    public NoodleData noodlesData;
}
