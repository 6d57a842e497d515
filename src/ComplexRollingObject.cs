using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Obstacle with a local box that reports when a registered roller fits fully inside it.
/// </summary>
public class ComplexRollingObject : MonoBehaviour
{
    public enum ObjectType
    {
        Pin,
        Cockroach
    }

    /// <summary>
    /// Range limits the inspector value to 0 or 1.
    /// </summary>
    [SerializeField, Range(0, 1)] private int _badEffect;

    [SerializeField] private float _depleteLenght;

    [SerializeField] private Bounds bounds;
    private List<RollingObject> rollingObjects = new List<RollingObject>();
    [SerializeField] private ObjectType _objectType;
    protected Vector3 _startPosition;

    public float DepleteLenght => _depleteLenght;
    public int BadEffect => _badEffect;

    /// <summary>
    /// The length a bad obstacle takes off the roll once it is rolled in.
    /// </summary>
    public float AfterSValue => _depleteLenght * _badEffect;

    /// <summary>
    /// After the delay the obstacle's rollers are registered and it takes part in the level.
    /// </summary>
    public void Launch(float delay)
    {
        StartCoroutine(DoLaunch(delay));
    }

    private System.Collections.IEnumerator DoLaunch(float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (RollingObject rollingObject in GetComponentsInChildren<RollingObject>())
        {
            RegisterRollingObject(rollingObject);
        }
        OnRegister();
    }

    /// <summary>
    /// Sits the rolled-in obstacle on the roll's surface at its radius.
    /// </summary>
    public void ApplyRadius(float radius, Matrix4x4 rollMatrix)
    {
        transform.localPosition = rollMatrix.MultiplyPoint(Vector3.up * radius);
    }

    public ObjectType ObjectTyp => _objectType;

    private void Start()
    {
        rollingObjects = new List<RollingObject>();
    }

    /// <summary>
    /// Records the start position on every registration. The list is made with the object, so
    /// a subclass's own Start does not leave it missing.
    /// </summary>
    public void RegisterRollingObject(RollingObject rollingObject)
    {
        _startPosition = transform.position;
        rollingObjects.Add(rollingObject);
    }

    public virtual void OnRegister()
    {
    }

    public virtual bool Contains(Vector3 point)
    {
        return bounds.Contains(point);
    }

    public bool Contains(Bounds bounds)
    {
        // Checking both corners suffices for axis-aligned boxes: the whole box lies inside.
        return this.bounds.Contains(bounds.min) && this.bounds.Contains(bounds.max);
    }

    public virtual void OnRolling(Roll roll)
    {
    }

    public void rollSfxPlay()
    {
        if (ObjectTyp == ObjectType.Pin)
        {
            GameManager.Instance.PlaySound("iron_sq");
        }
        else
        {
            GameManager.Instance.PlaySound("animal_sq");
        }
    }
    public bool Intersects(Bounds bounds)
    {
        return this.bounds.Intersects(bounds);
    }

    public bool IsRolled { get; private set; }

    /// <summary>
    /// Stops at the first roller fully contained and calls OnRolling once. IsRolled is never reset
    /// here.
    /// </summary>
    public bool Evaluate(Roll roll)
    {
        for (int i = 0; i < rollingObjects.Count; i++)
        {
            if (!Contains(rollingObjects[i].bounds))
                continue;
            OnRolling(roll);
            IsRolled = true;
            return true;
        }

        return false;
    }

    public void UpdatePositionTo(Vector3 newPosition)
    {
        // center.x and center.y are added twice. With center (1,2,3) and newPosition 0, the result
        // is (3,6,6).
        bounds.center = newPosition + bounds.center +
                        new Vector3(bounds.center.x, bounds.center.y, 0);
    }
}
