/// <summary>
/// What the player has earned over all the levels: the smiles that unlock the machines' levels.
/// </summary>
[System.Serializable]
public class GlobalData
{
    public int smilesCount;
}
