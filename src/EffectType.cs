/// <summary>
/// Kinds of effect; the only one named is the water particle.
/// </summary>
public enum EffectType
{
    WaterParticle
}
