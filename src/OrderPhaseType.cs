/// <summary>
/// Names the order phases; the last five members are aliases, so Soup equals Kettle (10).
/// </summary>
public enum OrderPhaseType
{
	Rolling,
	Cutting,
	Sprinkling,
	FishSlice,
	FishCleaning,
	Wok,
	Nigiri,
	Noodles,
	NigiriSurving,
	Rubbing,
	Kettle,
	Plates,
	ByingOrder,
	Soup = Kettle,
	Ingredient = Noodles,
	Flavoring = Sprinkling,
	Serving = NigiriSurving,
	FrezePhase = FishSlice
}
