using System;
using System.Collections.Generic;

/// <summary>
/// The obstacles rolled into the roll; each is told when it comes in and when it dissolves.
/// </summary>
public class MergedObjects
{
    private readonly List<ComplexRollingObject> objects = new List<ComplexRollingObject>();

    public IReadOnlyList<ComplexRollingObject> Objects => objects;

    public event Action<ComplexRollingObject> OnNewObjectAdded;
    public event Action<ComplexRollingObject> OnObjectDissolved;

    public void Add(ComplexRollingObject rollingObject)
    {
        objects.Add(rollingObject);
        OnNewObjectAdded?.Invoke(rollingObject);
    }

    public void Dissolve(ComplexRollingObject rollingObject)
    {
        if (objects.Remove(rollingObject))
            OnObjectDissolved?.Invoke(rollingObject);
    }
}
