using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Surfaces
{
    public class RollMover : MonoBehaviour
    {
        public static float moveSpeed = GameplayParameters.MoveSpeed;
        public static float deckInfluanceSpeed = GameplayParameters.MoveSpeed;
        public static float diveSpeed = GameplayParameters.MoveSpeed;
        public static float restSpeed = GameplayParameters.MoveSpeed;
        public static float scale, rollSpopScale, rollTopHeight, rollSignDiff, strength;


        [SerializeField] private LayerMask movementConstraintLayer;

        private float MaxHeightLevel
        {
            get
            {
                return 8 - playerRoll.RollScale - playerRoll.InDeckPosition;
            }
        }
        private float MinHeightLevel
        {
            get
            {
                return 0.29f - playerRoll.InDeckPosition;
            }
        }

        public bool IsDiving { get; private set; } = false;

        /// <summary>
        /// A stopped roll waits for the level to go on.
        /// </summary>
        public bool IsRollStoped { get; set; }

        /// <summary>
        /// The sticks that carry the roll along a path.
        /// </summary>
        public Sticks PathCut { get; set; }

        [SerializeField] private float pathDuration = 1f;

        public float MoveSpeed { get; set; }
        private PlayerRoll playerRoll;
        private float defaultSpeed;
        private Tweener speedTween;
        public bool touchDown;
        public bool touchUp;
        private float lastTap;
        private bool _isScaling;
        private Coroutine scalingCoroutine;
        public static List<ScaleSettings> scales = new List<ScaleSettings>();
        public class ScaleSettings
        {
            public ComplexSurface.IngredientTypes type;
            public float duration;
            public float xForce;
            public float yForce;
            public ABVersion version;
            public float scale, delay;
            public static ScaleSettings down = new ScaleSettings(), up = new ScaleSettings();
        }
        private Tweener scaleTweener;
        private void Awake()
        {
            playerRoll = GetComponent<PlayerRoll>();
        }

        private void OnEnable()
        {
            defaultSpeed = moveSpeed;
            playerRoll.InDeck = false;
            playerRoll.Rig3D.isKinematic = false;
            playerRoll.Rig3D.velocity = Vector3.zero;
            playerRoll.OnRollupChanging += PlayerRoll_OnRollupChanging;
            playerRoll.MergedObjects.OnNewObjectAdded += MergedObjects_OnNewObjectAdded;
            playerRoll.MergedObjects.OnObjectDissolved += MergedObjects_OnObjectDissolved;
            playerRoll.Animation.StartRolling();
            StartCoroutine(TutorialCoroutine());
        }

        private IEnumerator TutorialCoroutine()
        {
            yield return new WaitForEndOfFrame();
            if (PlayerData.Instance.tutorials.Value.isShowedRolling == false)
            {
                var timeScale = 0.4f;
                Time.timeScale = timeScale;
                yield return new WaitForSeconds(0.4f / timeScale);
                while (touchDown == false || touchUp == false)
                {
                    yield return null;
                }
                PlayerData.Instance.tutorials.Value.isShowedRolling = true;
                PlayerData.Instance.tutorials.Save();
                Time.timeScale = 1;
            }
        }

        private void PlayerRoll_OnRollupChanging(ComplexSurface.IngredientTypes ingredientType)
        {
            UpdateScale(ingredientType);
        }

        private void MergedObjects_OnNewObjectAdded(ComplexRollingObject rollingObject)
        {
            playerRoll.CurrentRollLevelObject.RegisterObject(rollingObject);
            rollingObject.rollSfxPlay();
        }

        private void MergedObjects_OnObjectDissolved(ComplexRollingObject rollingObject)
        {
            playerRoll.CurrentRollLevelObject.UnregisterObject(rollingObject);
        }

        public void PathCutMove(BezierBase path)
        {
            path.DoMoveFroward(PathCut.transform, pathDuration);
        }

        public void PathMove(BezierBase path)
        {
            path.DoMoveFroward(transform, pathDuration);
        }

        private void OnDisable()
        {
            playerRoll.OnRollupChanging -= PlayerRoll_OnRollupChanging;
            playerRoll.MergedObjects.OnNewObjectAdded -= MergedObjects_OnNewObjectAdded;
            playerRoll.MergedObjects.OnObjectDissolved -= MergedObjects_OnObjectDissolved;
            StopAllCoroutines();
            playerRoll.Animation.StopRolling();
        }

        private void Dive(bool isDiving)
        {
            if (IsDiving == isDiving && speedTween != null)
                return;
            IsDiving = isDiving;
            speedTween?.Kill();
            var targetSpeed = IsDiving ? diveSpeed : restSpeed;
            speedTween = DOTween.To(() => MoveSpeed, x => MoveSpeed = x, targetSpeed, Mathf.Abs((MoveSpeed - targetSpeed) / moveSpeed));
        }

        public void UpdateMove(bool isOnDeck)
        {
            var direction = Vector3.zero;
#if UNITY_EDITOR
            direction.z = Input.GetAxis("Horizontal");
            direction.y = Input.GetAxis("Vertical");
#endif
            touchUp = false;
            var targetSpeed = moveSpeed;
            if (Input.touchCount > 0)
            {
                var touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                    touchDown = true;
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    touchUp = true;
                    direction = Vector3.zero;
                }
                else
                {
                    if (touch.position.x < Screen.width / 2)
                        targetSpeed = deckInfluanceSpeed;
                    Dive(touch.position.x >= Screen.width / 2);
                    direction.z = -(Screen.width / 2 - touch.position.x) / 512;
                    direction.y = (touch.position.y - Screen.height / 2) / 512;
                }
            }
            else
            {
                Dive(false);
                direction = Vector3.zero;
            }

            var pos = playerRoll.transform.position + direction * Time.deltaTime * moveSpeed;

            if (Physics.Raycast(new Ray(pos.normalized * pos.magnitude * 10, Vector3.zero - pos.normalized),
                out var hit, Mathf.Infinity, movementConstraintLayer.value))
            {
                var distance = Vector3.Distance(playerRoll.transform.position, hit.point);
                playerRoll.Rig3D.velocity = (hit.point - playerRoll.transform.position).normalized * Mathf.Min(distance / Time.deltaTime, targetSpeed);
                var dir = (playerRoll.Rig3D.velocity.y * Vector3.zero + playerRoll.Rig3D.velocity.z * -Vector3.right).normalized;
                playerRoll.transform.rotation = Quaternion.Lerp(playerRoll.transform.rotation, Quaternion.LookRotation(dir, Vector3.up), 5 * Time.deltaTime);
            }
        }

        public void UpdateScale(ComplexSurface.IngredientTypes ingredientType)
        {
            var scaleSetting = scales.Find(x => x.type == ingredientType);
            if (scaleSetting != null)
            {
                if (_isScaling)
                {
                    StopCoroutine(scalingCoroutine);
                    scaleTweener.Kill();
                    _isScaling = false;
                    transform.localScale = Vector3.one;
                    GameManager.Instance.PlaySound("Dynamic");
                    playerRoll.Animation.StopRolling();
                }
                else
                {
                    scalingCoroutine = StartCoroutine(ScalingRoll(scaleSetting.duration, scaleSetting.xForce, scaleSetting.yForce));
                }
            }
        }
        private IEnumerator ScalingRoll(float duration, float xForce, float yForce)
        {
            var scaleBeforeCoroutine = transform.localScale;
            GameManager.Instance.PlaySound("Swap");
            playerRoll.Animation.StartRolling(0.6f);
            _isScaling = true;
            yield return new WaitForEndOfFrame();

            var zScale = xForce * scaleBeforeCoroutine.z / scaleBeforeCoroutine.x;
            scaleTweener = transform.DOScale(new Vector3(xForce, yForce, zScale), duration)
                .SetLoops(2, LoopType.Yoyo)
                .OnComplete(() => transform.DOScale(new Vector3(xForce, yForce, zScale), duration)
                    .SetLoops(2, LoopType.Yoyo)
                    .OnComplete(() => transform.DOScaleY(scaleBeforeCoroutine.y, 1)
                        .OnComplete(() => _isScaling = false)));
        }
        public void Reset()
        {
            IsDiving = false;
            speedTween?.Kill();
            MoveSpeed = moveSpeed;
            playerRoll.Rig3D.velocity = Vector3.zero;
        }
        private Vector3 GetDestination(bool isOnDeck)
        {
            return playerRoll.transform.position.normalized * (playerRoll.PathToCenter - 0.25f);
        }
    }
}
