using System;

/// <summary>
/// The obstacles rolled into the roll; each is told when it comes in and when it dissolves.
/// </summary>
public class MergedObjects
{
    public event Action<ComplexRollingObject> OnNewObjectAdded;
    public event Action<ComplexRollingObject> OnObjectDissolved;
}
