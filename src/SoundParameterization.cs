using System;

/// <summary>
/// A sound with its parameters: the clip holds the sound event that is posted.
/// </summary>
[Serializable]
public class SoundParameterization
{
    public ClipData Clip;

    public static implicit operator SoundParameterization(SoundEffect effect)
    {
        return new SoundParameterization { Clip = new ClipData { soundEvent = effect } };
    }

    [Serializable]
    public class ClipData
    {
        public SoundEffect soundEvent;
    }
}
