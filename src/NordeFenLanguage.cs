/// <summary>
/// The languages of RemoteLocalizedMessages; None keeps the system language.
/// </summary>
public enum NordeFenLanguage
{
	None = 0,
	English,
	Russian,
	German,
	French,
	Spanish,
	Italian,
	Portuguese,
	Japanese,
	Chinese,
	Korean,
	Arabic,
	Hindi
}
