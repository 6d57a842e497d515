using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Final piece that uses an Animator and DOTween to drop.
/// </summary>
public class NigiriFinalPart : MonoBehaviour
{
    /// <summary>
    /// The sizes of a plate's nigiri, kept per plate in ExtruderShapeData.nigiriParts: the number of
    /// the plate's zones covered; 0 (none covered) has no piece.
    /// </summary>
    public const int SMALLEST = 1, SMALL = 2, MEDIUM = 3, BIG = 4, BIGGEST = 5;

    [SerializeField] private float dropDuration = 0.3f;

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Stops the animation and drops the piece onto its parent's plane (local Y 0).
    /// </summary>
    public void Drop()
    {
        _animator.enabled = false;
        transform.DOLocalMoveY(0f, dropDuration).SetEase(Ease.InQuad);
    }
}
