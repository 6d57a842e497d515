/*
 * Runs the end-of-level serving scene as coroutines that the caller drives. Prepare dips the dish
 * down and back, drops the customer's body out of view, places the customer and plays a landing
 * effect. Serving then drops the rolls from above the last plate and dish, sweeps them into place,
 * pins the plate while they land, and hands over to the pending star-fly callback. The serialized
 * dish parts are exposed read-only so other code can fill them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class FinishDish : MonoBehaviour
{
    [SerializeField] private Transform cameraPosition;
    [SerializeField] private Transform rollsRoot;
    [SerializeField] private GameObject fxLandingRoll;
    [SerializeField] private Transform[] _defaultSoucesTransforms;
    [SerializeField] private GameObject _shape;
    [SerializeField] private Transform _base;
    [SerializeField] private Transform _sauce;
    [SerializeField] private Transform _salad;
    [SerializeField] private Transform _kjotleta;
    [SerializeField] private Transform _cheese;

    public Transform[] DefaultSoucesTransforms => _defaultSoucesTransforms;
    public Transform Base => _base;
    public Transform Sauce => _sauce;
    public Transform Salad => _salad;
    public Transform Kjotleta => _kjotleta;
    public Transform Cheese => _cheese;

    /// <summary>
    /// Shows or hides the dish's finished shape.
    /// </summary>
    public void SetShapeState(bool state)
    {
        _shape.SetActive(state);
    }

    /// <summary>
    /// The loops move localPosition but test world position.y, so each loop ends on a world height
    /// whatever the parent's offset.
    /// </summary>
    public IEnumerator Prepare()
    {
        // Sinks at 9 units per second until world y reaches -2, then rises at 5 per second back to
        // -1.9, giving a short dip and bounce.
        while (transform.position.y > -2)
        {
            transform.localPosition += Vector3.down * (Time.deltaTime) * 9;
            yield return new WaitForEndOfFrame();
        }

        yield return null;

        while (transform.position.y < -1.9f)
        {
            transform.localPosition += Vector3.up * (Time.deltaTime) * 5;
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);

        // Drops the customer's body at 100 units per second until its world y is below -2.
        while (CustomerController.Instance.Body.position.y > -2f)
        {
            CustomerController.Instance.Body.localPosition += Vector3.down * (Time.deltaTime) * 100;
            yield return new WaitForEndOfFrame();
        }

        CustomerController.Instance.gameObject.SetActive(true);

        // Parks the customer root at local y -2.5, so the later slide always starts from the same
        // height.
        var pos = CustomerController.Instance.transform.localPosition;
        pos.y = -2.5f;
        CustomerController.Instance.transform.localPosition = pos;

        yield return new WaitForSeconds(1);
        // Punches the landing effect up to 1.2 scale in 0.12 s, shrinks it to 0 in 0.15 s and then
        // hides it; the 0.15 s wait runs alongside, so the sound plays during the shrink.
        var seq = DOTween.Sequence();
        seq.Append(fxLandingRoll.transform.DOScale(1.2f, .12f));
        seq.Append(fxLandingRoll.transform.DOScale(0, .15f));
        seq.OnComplete(() =>
        {
            fxLandingRoll.SetActive(false);
        });
        yield return new WaitForSeconds(0.15f);
        GameManager.Instance.PlaySound("serviceRoll");
        CustomerController.Instance.gameObject.SetActive(true);
        float elapsed = 0f;
        // For about one second the customer slides down at 0.33 units per second, about 0.33 units
        // in all. The vision camera is pinned to CameraResultHelper every frame so it follows.
        while (elapsed <= 1f)
        {
            elapsed += Time.deltaTime;
            CustomerController.Instance.transform.localPosition += Vector3.down * (Time.deltaTime) * 0.33f;
            GameManager.Instance.customerControllerVisionCamera.transform.position = CameraResultHelper.Instance.transform.position;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Waits 0.25 s and then 0.19 s more. It then stops the given tween without completing it and
    /// moves the customer's light, found even when inactive, onto the gameplay camera.
    /// </summary>
    private IEnumerator FixingLight(Tweener tweener)
    {
        yield return new WaitForSeconds(0.25f);
        DOVirtual.DelayedCall(.19f, () =>
        {
            DOTween.Kill(tweener, false);
            CustomerController.Instance.GetComponentInChildren<Light>(true).gameObject.transform.position = GameManager.Instance.cameraGameplay.transform.position;
        });
    }

    public IEnumerator Serving(List<GameObject> rolls)
    {
        // The roll root is placed at local y -2.5 before any roll is shown.
        rollsRoot.transform.localPosition = new Vector3(0, -2.5f, 0);

        rollsRoot.gameObject.SetActive(true);

        //Get the last bounds by adding collider bounds of plate and last dish
        var bounds = CustomerController.Instance.Stack.LastPlate().GetComponent<Collider>().bounds;
        bounds.Encapsulate(PlateController.Instance.GetLastDish().Collider.bounds);

        int i = 0; for (; i < rolls.Count; i++)
        {
            //Turn off wings
            if (rolls[i].TryGetComponent(out CakeController cakeController))
            {
                cakeController.DisableWingsBeforeDispenser();
            }
            
            Rigidbody body = rolls[i].GetComponent<Rigidbody>();
            // Random.Range with int arguments excludes the maximum, so x is a whole number from
            // -15 to 14, and each roll starts 5 units above the top of the plate and dish.
            body.transform.position = new Vector3(Random.Range(-15, 15), bounds.max.y + 5, 0);

            // Euler takes degrees, so a unit vector tilts each axis by at most one degree.
            body.transform.rotation = Quaternion.Euler(Random.onUnitSphere);
            rolls[i].SetActive(true);
            // Grows each roll from 0.2 to full scale over 0.5 s.
            rolls[i].transform.localScale = Vector3.one * 0.2f;
            rolls[i].transform.DOScale(1, .5f);
            
            //Disable Collider
            CollisionDetector colliderDetector = rolls[i].GetComponent<CollisionDetector>();
            // The detector stays off while the rolls fall and is switched back on only after the
            // plate is pinned.
            colliderDetector.enabled = false;
            
            body.velocity = Vector3.zero;
            // Staggers the spawns by 0.085 s, so ten rolls take about 0.85 s.
            yield return new WaitForSeconds(0.085f);
        }


        // bounds was copied before the loop, so the exit depends on this object's position. The
        // loop ends once this object's x is within 0.2 of the bounds centre and its y is at or
        // below the bounds bottom. Each frame the roll root moves right at 2 and down at 50 units
        // per second.
        while (Mathf.Abs(bounds.center.x -  this.transform.position.x) > 0.2f|| bounds.min.y > transform.position.y)
        {
            this.rollsRoot.transform.position += (Vector3.right * (2f * Time.deltaTime)) + (Vector3.down * 50 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }


        // The plate at plateIndex becomes kinematic with no gravity and near-infinite angular
        // drag, then tweens to 3 units below the bounds centre over 0.4 s, so landing rolls cannot
        // push it.
        Rigidbody lastPlateBody = (CustomerController.Instance.Stack.Stack[CustomerController.Instance.Stack.plateIndex]).GetComponent<Rigidbody>();
        lastPlateBody.useGravity = false;
        lastPlateBody.angularDrag = 9999999;
        lastPlateBody.isKinematic = true;
        lastPlateBody.DOMove(bounds.center + new Vector3(0, -3, 0), 0.4f);


        // isVisible is true when any camera renders the roll, so the star burst plays only if
        // every roll is off-screen.
        bool anyRollVisible = false;
        foreach(var roll in rolls)
        {
            CollisionDetector colliderDetector = roll.GetComponent<CollisionDetector>();
            colliderDetector.enabled = true;
            if(roll.GetComponentInChildren<Renderer>() && roll.GetComponentInChildren<Renderer>().isVisible)
            {
                anyRollVisible = true;
            }
        }

        yield return new WaitForSeconds(0.2f);
        if(!anyRollVisible)
        {
            var firepos = lastPlateBody.transform.position + new Vector3(0, 1, 0);
            GameManager.Instance.Particle("onCollisionCreamStar", false, firepos);
            GameManager.Instance.Particle("onCollisionStarflash", false, firepos);
            var seq = DOTween.Sequence();
            seq.Append(CustomerController.Instance.Stack.Plates[CustomerController.Instance.Stack.plateIndex].transform.DOScale(1.1f, .12f));
            seq.Append(CustomerController.Instance.Stack.Plates[CustomerController.Instance.Stack.plateIndex].transform.DOScale(1f, .15f));
            seq.OnComplete(() =>
            {

            });
        }
        else
        {
            Debug.Log(":(");
        }
        yield return new WaitForSeconds(0.5f);
        // Invokes the static finish-level callback only after the plate has settled and the
        // effects have had 0.5 s.
        CakeController.callbackPendingStarFlyForFinishLevel();

        // Physics is restored in this order: gravity and normal drag, then a zero-length tween to
        // this object's x and z at height 0, then non-kinematic.
        lastPlateBody.useGravity = true;
        lastPlateBody.angularDrag = 0.1f;
        //Move plate to center. (do not know why but this fixes the drop the plate at last bite)
        lastPlateBody.DOMove(new Vector3(this.transform.position.x,0,this.transform.position.z),0);
        lastPlateBody.isKinematic = false;
    }
}
