/// <summary>
/// A building of the home town, where the player can come to a chest from.
/// </summary>
public class AchievementBuilding
{
    public enum BuildingType
    {
        TownHall,
        BankOfCoin,
        Oil,
        SolarPower,
        FishingPond,
        Farm,
        Forge,
        Mine,
        Zoo,
        Casino,
        MobileCells,
        Hotel
    }
}
