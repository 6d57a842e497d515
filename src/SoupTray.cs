using UnityEngine;

/// <summary>
/// The SoupTray's scene points: where serving starts and where the collected food bag goes.
/// </summary>
public partial class SoupTray
{
  [SerializeField] private Transform _startSurvTransform;
  [SerializeField] private Transform _collectBagPosition;

  private void Awake()
  {
    _animator = GetComponent<Animator>();
  }
}
