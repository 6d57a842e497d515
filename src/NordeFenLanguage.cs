/// <summary>
/// The languages of RemoteLocalizedMessages; None keeps the system language.
/// </summary>
public enum NordeFenLanguage
{
	None = 0
}
