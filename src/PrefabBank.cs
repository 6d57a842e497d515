/// <summary>
/// The prefabs' kinds; a doctor of a kind other than empty plays with the player.
/// </summary>
public class PrefabBank
{
    public enum DoctorType
    {
        empty
    }
}
