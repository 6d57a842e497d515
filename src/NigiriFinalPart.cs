using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Final piece that uses an Animator and DOTween to drop.
/// </summary>
public class NigiriFinalPart : MonoBehaviour
{
    private Animator _animator;

    private void Awake()
    {
    }

    public void Drop()
    {
    }
}
