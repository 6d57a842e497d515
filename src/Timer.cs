/// <summary>
/// The level's clock; TimeMulti speeds it up while the player sprinkles.
/// </summary>
public class Timer : Singleton<Timer>
{
    public float TimeMulti { get; set; } = 1f;
}
