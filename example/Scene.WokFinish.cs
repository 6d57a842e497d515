public static partial class MainSceneBuilder
{
    /// <summary>The level's finish of the wok: its serving plate and the client's order.</summary>
    private static void PartWokFinish() => NigiriWokParts.WokFinishLevel();
}
