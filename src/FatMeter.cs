/// <summary>
/// How fat a roll has grown: one fat state for each layer rolled up in it.
/// </summary>
public class FatMeter
{
    public FatMeter(int fatStateID)
    {
        FatStateID = fatStateID;
    }

    public int FatStateID { get; }
}
