/*
 * Stages the hand-over of the dish to the customer. Awake records the starting pose, and Launch
 * restores it and anchors the customer at dishGiveFinalPosition. GiveDishToCustomer waits for the
 * stack to prepare, eases this object in, taps it into its resting spot, plays the reward sound
 * and shows the customer's mood. ResetPosition restores the recorded pose on its own.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class LevelOrder : MonoBehaviour
{
    private Transform cameraTransform;
    [SerializeField] private Transform dishGiveFinalPosition = null;
    [SerializeField] private Transform startDishPosition = null;
    [SerializeField] private GameObject confitsPrefab = null;

    public Transform StartDishPosition => startDishPosition;

    private Quaternion startRotation;
    private Vector3 startPosition;

    private void Awake()
    {
        cameraTransform = Camera.main.transform;
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void Launch()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
        SetCameraPosition();
        CustomerController.Instance.gameObject.SetActive(true);
        CustomerController.Instance.FinishDish.gameObject.SetActive(true);
        // Caps rendering at 60 frames per second from here on.
        Application.targetFrameRate = 60;
    }

    public void ResetPosition()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
    }

    public void SetCameraPosition()
    {
        CustomerController customer = CustomerController.Instance;
        var localToWorldMatrix = dishGiveFinalPosition.localToWorldMatrix;
        // Computed before the customer is re-parented: the anchor's local-to-world matrix applied
        // to the customer's negated world position.
        var position = localToWorldMatrix.MultiplyPoint(-customer.transform.position);

        // Re-parenting keeps the world pose, and the zeroed local pose that follows puts the
        // customer exactly on the anchor.
        customer.transform.SetParent(dishGiveFinalPosition);

        transform.position = position;
        transform.rotation = dishGiveFinalPosition.rotation;
        customer.gameObject.transform.localPosition = Vector3.zero;
        customer.gameObject.transform.localRotation = Quaternion.identity;
    }

    public void MoveOrderToFinish(float delay)
    {
        StartCoroutine(MoveOrderWithDelay(delay));
    }

    private IEnumerator MoveOrderWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay, PullDish runs as a coroutine owned by this component.
        StartCoroutine(PlayerController.Instance.PullDish());
    }

    public IEnumerator GiveDishToCustomer()
    {
        LevelController.Instance.isPreparingToFail = true;
        yield return GameManager.Instance.StartCoroutine(CustomerController.Instance.Stack.PrepareStack());
        Debug.Log("sad final 9");
        yield return new WaitForSeconds(0.1f);
        // Eases toward dishGiveFinalPosition but stops on distance from the world origin. Speed is
        // 6·t units per second with t = max(0.3, 3·(d−3)/d0); starting at d0 = 13 that is about
        // 13.8, falling to the 1.8 floor near d = 4.
        float distToZero = transform.position.magnitude;
        while(transform.position.magnitude > 3f)
        {
            float t = Mathf.Max(0.3f, 3 * ((transform.position.magnitude - 3f) / distToZero));
            transform.position = Vector3.MoveTowards(transform.position, dishGiveFinalPosition.position, 6f * t * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("sad final 10");
        // Lifts to y -1.5 in 0.3 s and then drops to y -2.0 in 0.15 s; only 0.15 s is waited, so
        // the sound plays while the first move is still running.
        var seq = DOTween.Sequence();
        seq.Append(transform.DOMove(new Vector3(0, -1.8f + 0.3f, 1), 0.3f));
        seq.Append(transform.DOMove(new Vector3(-0.15f, -1.8f - 0.2f, 1), 0.15f));
        yield return new WaitForSeconds(0.15f);
        Debug.Log("sad final 11");
        if(ConfigHelper.Instance.EnableRateUs)
        {
            SoundManager.Instance.PlaySoundFromPool("sceneReward_SFX");
        }
        else
        {
            SoundManager.Instance.PlaySoundFromPool("Play_ResultsUI_Spiral_02");
        }
        Debug.Log("sad final 12");
        // The hey emoji is spawned only once, on LevelController's coroutine runner.
        if (!LevelController.Instance.HeyEmojiSpawned)
            LevelController.Instance.StartCoroutine(LevelController.Instance.SpawnHeyEmoji());
        yield return new WaitForSeconds(0.5f);
        ShowCustomerEmoji();
        yield return new WaitForSeconds(1.8f);
        PlayParticles();
    }

    private void ShowCustomerEmoji()
    {
        // The face is sad once OverloadRate reaches 1.275 (0.85 × 1.5); for example, 1.2 gives 0.8
        // and a happy face.
        float overload = CustomerController.Instance.HealthController.OverloadRate / 1.5f;
        if (overload >= 0.85f)
        {
            CustomerController.Instance.FaceController.SetExpression(FaceController.FaceState.sad);
        }
        else
        {
            CustomerController.Instance.FaceController.SetExpression(FaceController.FaceState.happy);
        }
    }

    private void PlayParticles()
    {
    }
}
