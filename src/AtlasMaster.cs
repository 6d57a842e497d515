using UnityEngine;

/// <summary>
/// The UI's sprites by name, shipped under Resources/Atlas.
/// </summary>
public static class AtlasMaster
{
    public static Sprite SpriteForName(string name)
    {
        return Resources.Load<Sprite>("Atlas/" + name);
    }
}
