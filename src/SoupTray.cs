using UnityEngine;

/// <summary>
/// The SoupTray's scene points (where serving starts, where the collected food bag goes) and its meshes.
/// </summary>
public partial class SoupTray
{
  [SerializeField] private Transform _startSurvTransform;
  [SerializeField] private Transform _collectBagPosition;
  [SerializeField] private GameObject _wokCapMesh;
  [SerializeField] private ColorType _colorType;

  public GameObject WokMesh => boundingBoxMR.gameObject;
  public GameObject WokCapMesh => _wokCapMesh;
  public DishPhaseData PhaseData { get; } = new DishPhaseData();
  public ColorType ColorType => _colorType;

  /// <summary>
  /// The dish is made at the position, a part of the parent.
  /// </summary>
  public void Create(Vector3 position, GameObject parent)
  {
    transform.SetParent(parent.transform, true);
    transform.position = position;
  }

  private void Awake()
  {
    _animator = GetComponent<Animator>();
  }
}
