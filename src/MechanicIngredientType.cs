/// <summary>
/// The kind of an item in the mechanic progress, which picks the silhouette shown before it opens.
/// </summary>
public enum MechanicIngredientType
{
	Default,
	FishCleaningPhase
}
