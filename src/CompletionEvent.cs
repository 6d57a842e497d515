using System;

/// <summary>
/// Something that happens once: actions added before it run when it completes, actions added
/// after it run at once.
/// </summary>
[Serializable]
public class CompletionEvent
{
    private Action actions;

    public bool IsCompleted { get; private set; }

    public void AddEvent(Action action)
    {
        if (IsCompleted)
            action();
        else
            actions += action;
    }

    public void Complete()
    {
        IsCompleted = true;
        var toRun = actions;
        actions = null;
        toRun?.Invoke();
    }
}
