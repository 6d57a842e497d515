/// <summary>
/// The player's standing with the shop: the discount percent decides which location some
/// boundary levels lie in.
/// </summary>
public class GameData
{
    public static int playerDiscountPercent;
}
