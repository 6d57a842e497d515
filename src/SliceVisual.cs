using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// What shows a fish slice while it is cut and after: its cut line's plane, built into a mesh once
/// the cut is done.
/// </summary>
public class SliceVisual : MonoBehaviour
{
    public VisualLine visualLine;

    [SerializeField] private float showDuration = 0.2f;

    /// <summary>
    /// How much of the slice's length the cut shows, from 0 to 1.
    /// </summary>
    public float Length
    {
        get => transform.localScale.z;
        set => transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, value);
    }

    public void ShowVisual(bool animated = true)
    {
        gameObject.SetActive(true);
        if (animated)
            transform.DOScale(Vector3.one, showDuration).From(Vector3.zero);
    }

    public void HideVisual(bool immediate = false)
    {
        if (immediate)
            gameObject.SetActive(false);
        else
            transform.DOScale(Vector3.zero, showDuration).OnComplete(() => gameObject.SetActive(false));
    }

    /// <summary>
    /// Turns the visual across the slice's normal on the x/z plane.
    /// </summary>
    public void Draw(Vector2 normal)
    {
        transform.localRotation = Quaternion.LookRotation(new Vector3(normal.x, 0, normal.y));
    }

    /// <summary>
    /// Turns the visual straight over the duration, then hands it on to be built.
    /// </summary>
    public void Align(float duration, Action<SliceVisual> onAligned)
    {
        transform.DOLocalRotate(Vector3.zero, duration).OnComplete(() => onAligned(this));
    }

    /// <summary>
    /// Builds the cut as a thin band along the points, tilted by the cut's angle (0 to 1 of a half
    /// turn).
    /// </summary>
    public void PopulateMesh(List<Vector3> points, float thickness, float length, float angle01)
    {
        visualLine.visualPlane.PopulateMesh(points, points.Select(x => x + Vector3.up * thickness).ToList(), length, thickness, length, false);
        visualLine.visualPlane.transform.localRotation = Quaternion.Euler(angle01 * 180f, 0, 0);
    }

    public void SetColor(Color color)
    {
        foreach (Renderer part in GetComponentsInChildren<Renderer>(true))
            part.material.color = color;
    }
}
