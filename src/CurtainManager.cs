using UnityEngine;

/// <summary>
/// Hands each curtain of the scene the object whose approach closes it.
/// </summary>
public class CurtainManager : Singleton<CurtainManager>
{
    [SerializeField] private Transform target;

    public void RegisterCurtain(Curtain curtain)
    {
        curtain.Target = target;
    }
}
