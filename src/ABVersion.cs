/// <summary>
/// The A/B test group; NordeFenGameConfig.ABVerison holds it as a number.
/// </summary>
public enum ABVersion
{
	A = 0,
	B = 1
}
