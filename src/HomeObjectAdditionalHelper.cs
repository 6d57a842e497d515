using System.Collections.Generic;

/// <summary>
/// What the home objects counted during one level: good and bad pieces, the offers and ads shown,
/// the presses on ads, the upgrade times and the bank; Runtime clears it when a level completes.
/// </summary>
public static class HomeObjectAdditionalHelper
{
    public static int Bad;
    public static int Good;
    public static List<Id> Offers = new List<Id>();
    public static List<Id> Adds = new List<Id>();
    public static BuildingWinkType WinkType;
    public static int AddPressCount;
    public static List<int> UpgTimes = new List<int>();
    public static int Bank;
}
