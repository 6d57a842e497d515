using System;

/// <summary>
/// The plane a slice's cut is built on, and how far the cut must go to be perfect.
/// </summary>
[Serializable]
public class VisualLine
{
    public SliceRender visualPlane;
    public float releaseXStart = 0.8f;
}
