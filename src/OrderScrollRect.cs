/// <summary>
/// The order's progress, scrolled along as the steps are done; SizeProgress is how far it is.
/// </summary>
public class OrderScrollRect : UnityEngine.UI.ScrollRect
{
	public float SizeProgress => horizontalNormalizedPosition;
}
