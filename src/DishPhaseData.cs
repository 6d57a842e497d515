/// <summary>
/// What a serving dish's phase left of it: whether it was served.
/// </summary>
public class DishPhaseData
{
    public bool Succeeded { get; set; }
}
