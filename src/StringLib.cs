/// <summary>
/// Names of the effects the nigiri serving makes, by nigiri size and plate (1..3).
/// </summary>
public static class StringLib
{
    /// <summary>
    /// Each value is FX_Nigiri_, then the size, an underscore and a number from 1 to 3; the
    /// identifier names the same size and number.
    /// </summary>
    public const string NIGIRI_EFFECT_SMALLEST_FX_1 = "FX_Nigiri_Smallest_1";
    public const string NIGIRI_EFFECT_SMALLEST_FX_2 = "FX_Nigiri_Smallest_2";
    public const string NIGIRI_EFFECT_SMALLEST_FX_3 = "FX_Nigiri_Smallest_3";
    public const string NIGIRI_EFFECT_SMALL_FX_1 = "FX_Nigiri_Small_1";
    public const string NIGIRI_EFFECT_SMALL_FX_2 = "FX_Nigiri_Small_2";
    public const string NIGIRI_EFFECT_SMALL_FX_3 = "FX_Nigiri_Small_3";
    /// <summary>
    /// Sizes run Smallest, Small, Medium, Big and Biggest, with three constants each, fifteen in
    /// all.
    /// </summary>
    public const string NIGIRI_EFFECT_MEDIUM_FX_1 = "FX_Nigiri_Medium_1";
    public const string NIGIRI_EFFECT_MEDIUM_FX_2 = "FX_Nigiri_Medium_2";
    public const string NIGIRI_EFFECT_MEDIUM_FX_3 = "FX_Nigiri_Medium_3";
    public const string NIGIRI_EFFECT_BIG_FX_1 = "FX_Nigiri_Big_1";
    public const string NIGIRI_EFFECT_BIG_FX_2 = "FX_Nigiri_Big_2";
    public const string NIGIRI_EFFECT_BIG_FX_3 = "FX_Nigiri_Big_3";
    /// <summary>
    /// Because these are const, the strings are copied into any code that uses them when that code
    /// is compiled.
    /// </summary>
    public const string NIGIRI_EFFECT_BIGGEST_FX_1 = "FX_Nigiri_Biggest_1";
    public const string NIGIRI_EFFECT_BIGGEST_FX_2 = "FX_Nigiri_Biggest_2";
    public const string NIGIRI_EFFECT_BIGGEST_FX_3 = "FX_Nigiri_Biggest_3";
}
