/// <summary>
/// The popup that shows a knife found in a present.
/// </summary>
public class PopupKnife : Popup
{
}
