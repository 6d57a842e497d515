/*
 * Runs the serving step. Prepare finds the SouceSurving and tilts the unparented main camera.
 * Launch starts a coroutine that waits out the sauce drop and squeeze, or hides the default plate
 * when there are no children. After 0.8 seconds it moves each item's body onto the plate, turns
 * the camera to look down and completes the phase.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishSliceSurvingPhase : MonoBehaviour
{
    [SerializeField]
    private Camera eyeAnchor;

    [SerializeField]
    private GameObject plate;

    [SerializeField]
    private GameObject _collision;

    [SerializeField]
    private GameObject _defaultPlate;

    [SerializeField]
    private Transform[] _defaultSoucePositions;

    private SouceSurving _souceSurving;

    public void Prepare()
    {
        _souceSurving = FindObjectOfType<SouceSurving>();
        // Unparenting keeps the camera's world pose; 30 degrees are then added to its pitch.
        VariablesScene.MainCamera.transform.parent = null;
        VariablesScene.MainCamera.transform.rotation =
        Quaternion.Euler(new Vector3(30, 0, 0) + VariablesScene.MainCamera.transform.rotation.eulerAngles);
    }

    public void Launch()
    {
        StartCoroutine(Surving());
    }

    private IEnumerator Surving()
    {
        var transforms = SouceSurvingTranforms();
        if(transforms.Length > 0)
        {
            yield return new WaitForSeconds(_souceSurving.DurationDrop(transforms.Length));
            yield return new WaitForSeconds(_souceSurving.DurationSqueeze());
            _collision.SetActive(true);
        }
        else
        {
            _defaultPlate.SetActive(false);
        }
        yield return new WaitForSeconds(0.8f);
        DisableItems();
        OrderManager.Instance.CompliteGamePhase();
    }

    private void DisableItems()
    {
        foreach (Transform item in SouceSurvingTranforms())
        {
            var burger = item.GetComponentInChildren<DougnaCreator>(true);
            item.gameObject.SetActive(false);
            burger.grills.gameObject.SetActive(false);
            // SetParent keeps the world pose and so changes local scale; restoring the saved value
            // keeps the body's scale numbers under the plate.
            Vector3 lastScale = burger.burgerInteractables.body.transform.localScale;
            burger.burgerInteractables.body.transform.SetParent(plate.transform);
            burger.burgerInteractables.body.transform.localScale = lastScale;
        }
        // DOTween turns the camera straight down and lifts it 3 units over 0.4 seconds.
        VariablesScene.MainCamera.transform.DORotate(new Vector3(90, 0, 0), 0.4f).SetEase(Ease.OutQuart);
        VariablesScene.MainCamera.transform.DOMove(VariablesScene.MainCamera.transform.position + new Vector3(0, 3, 0), 0.4f)
            .SetEase(Ease.OutQuart);
    }

    private Transform[] SouceSurvingTranforms()
    {
        // Only direct children, in sibling order.
        Transform[] children = new Transform[_souceSurving.transform.childCount];
        for(int i = 0; i < children.Length; i++)
        {
            children[i] = _souceSurving.transform.GetChild(i);
        }
        return children;
    }
}
