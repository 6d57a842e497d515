/*
 * Implements the serving-dish contract for a soup tray: it exposes its object, transform and
 * bounds, collects food and plays a fall animation. Added food is detached and hidden before it is
 * stored, and a fall that is not complete first detaches the stored food.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SoupTray : MonoBehaviour, ISurvDish
{
  [SerializeField] private List<GameObject> _foodsInTray;
  [SerializeField] private MeshRenderer boundingBoxMR;
  private Animator _animator;
  private WokSurvingStartPhase _wokSurvingStartPhase;

  #region ISurvingSoup
  public GameObject DishObject => gameObject;
  public Transform Transform => transform;
  public Transform StartSurvPosition => _startSurvTransform;

  public Vector3 DishPosition
  {
    get => gameObject.transform.position;
    set => gameObject.transform.position = value;
  }

  public Transform CollectBagPosition => _collectBagPosition;

  public void AddFoodToDish(GameObject food)
  {
    _foodsInTray.Add(food);
    food.transform.SetParent(null);
    food.SetActive(false);
  }

  public void AnimateFalling(bool isCompelteFall = false)
  {
    if (!isCompelteFall)
    {
      _foodsInTray.ForEach(f => f.transform.SetParent(null));
    }
    _animator.SetTrigger("Fall");
  }

  IEnumerator DisablingAnimator()
  {
    // Waits five seconds of scaled time before stopping the animator.
    yield return new WaitForSeconds(5);
    _animator.enabled = false;
  }

  /// <summary>
  /// The bounds come from the bounding-box renderer in world space.
  /// </summary>
  public Bounds GetBounds() => boundingBoxMR.bounds;

  public void LaunchOnStartPhase(WokSurvingStartPhase wokPhase)
  {
    this._wokSurvingStartPhase = wokPhase;
  }
  #endregion
}
