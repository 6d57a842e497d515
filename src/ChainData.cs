/// <summary>
/// The sizes of one noodle chain, taken from its NoodleData.
/// </summary>
public class ChainData
{
    public float strip;
    public float lenght;
    public int segmentCount = 1;
    public float timeToFreeze = 2f;

    public void SetParameters(NoodleData noodleData)
    {
        strip = noodleData.segmentRadius;
        lenght = noodleData.segmentLenght;
    }
}
