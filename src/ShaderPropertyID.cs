using UnityEngine;

/// <summary>
/// The ids of the shader properties the game sets.
/// </summary>
public static class ShaderPropertyID
{
    public static readonly int _Color = Shader.PropertyToID("_Color");
}
