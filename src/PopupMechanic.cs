/// <summary>
/// The popup that shows a mechanic found in a present.
/// </summary>
public class PopupMechanic : Popup
{
}
