using UnityEngine;

/// <summary>
/// The SoupTray's scene points (where serving starts, where the collected food bag goes) and its meshes.
/// </summary>
public partial class SoupTray
{
  [SerializeField] private Transform _startSurvTransform;
  [SerializeField] private Transform _collectBagPosition;
  [SerializeField] private GameObject _wokCapMesh;

  public GameObject WokMesh => boundingBoxMR.gameObject;
  public GameObject WokCapMesh => _wokCapMesh;

  private void Awake()
  {
    _animator = GetComponent<Animator>();
  }
}
