using System;

/// <summary>
/// A target mark on the progress bar that the pour must reach.
/// </summary>
[Serializable]
public class WaveData
{
    public float targetTimeImage;
    public float minFillValueToWaveTargetTime;
    public SoupSubstanceData usedBySubstanceData;
}
