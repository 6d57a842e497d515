/*
 * Runs a tap-driven fish cleaning sequence: a drop animation, then a layout where each layer's cut
 * animation is scrubbed while a knife moves between marker transforms. Each layer goes from Await
 * to Progress to Done. Taps found by a UI raycast in Update either swap the drop view for the
 * layout and open the first waiting layer, or finish the layer that is in Progress. Finishing a
 * layer calls LayerSlice, which sends the knife over the next waiting layer's markers; when that
 * tween ends, EndLayerSlice puts the layer in Progress to wait for the next tap. When no layer is
 * waiting, the success view and the completion animation show, while Drop with auto set runs a
 * timed sequence instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace FishCleaning
{
    public class Fish : MonoBehaviour
    {
        /// <summary>
        /// A layer stays in Await until the knife reaches it, sits in Progress until the tap that
        /// finishes it, and is then Done; SliceFish and LayerSlice choose layers by these values.
        /// </summary>
        public enum LayerStatus { Await, Progress, Done }

        /// <summary>
        /// Where the cleaner places the fish, and the offsets of the knife's way over it.
        /// </summary>
        [System.Serializable]
        public struct FishData
        {
            public Vector3 localPosition;
            public Quaternion localRotation;
            public Vector3 localStartPositionOffset;
            public Vector3 localEndPositionOffset;
        }

        [System.Serializable]
        public class Layer
        {
            public LayerStatus status;
            /// <summary>
            /// One-based position of this layer in the fish's layers list: EndLayerSlice indexes
            /// layers[layer - 1], and UpdateAnimator uses the number in the name of the animator
            /// state it plays.
            /// </summary>
            public int layer;
            public Renderer renderer;
            /// <summary>
            /// Playback point of this layer's cut animation; Play tweens it to 1 and UpdateAnimator
            /// applies it to the animator.
            /// </summary>
            [Range(0, 1)] public float normalize;

            [Header("Knife Animation")]
            public Transform startKnifePosition;
            public Transform targetKnifePosition;
            public List<Transform> fxPosition;

            /// <summary>
            /// Resets the animator's local pose, then jumps to state "1_{layer}_Layer" at time
            /// normalize, so calling this every frame while normalize tweens scrubs the cut; for
            /// layer 2 at normalize 0.5 it shows "1_2_Layer" halfway through.
            /// </summary>
            public void UpdateAnimator(Animator animator)
            {
                animator.transform.localPosition = Vector3.zero;
                animator.transform.localRotation = Quaternion.Euler(Vector3.zero);

                animator.Play(string.Format("1_{0}_Layer", layer), -1, normalize);
            }

            /// <summary>
            /// Tweens normalize linearly from its current value to 1 over duration, then passes
            /// this layer to endPlay.
            /// </summary>
            public Tweener Play(float duration, System.Action<Layer> endPlay)
            {
                return DOTween.To(GetNormalize, SetNormalize, 1, duration)
                    .SetEase(Ease.Linear)
                    .OnComplete(() => endPlay(this));
            }

            float GetNormalize() => normalize;
            void SetNormalize(float n) => normalize = n;
        }

        [SerializeField] private Transform firstSideScalesParent;
        [SerializeField] private Transform secondSideScalesParent;
        [SerializeField] private Animator dropFishAnimator;
        [SerializeField] private Animator layoutFishAnimator;
        [SerializeField] private Camera eyeAnchor;
        [SerializeField] private GameObject fishDrop;
        [SerializeField] private GameObject fishLayout;
        [SerializeField] private GameObject fxFishAmputation;
        [SerializeField] private FishData fishData;

        public System.Collections.Generic.List<Layer> layers;
        public Transform FirstSideScalesParent => firstSideScalesParent;
        public Transform SecondSideScalesParent => secondSideScalesParent;
        public FishData FishDataValue => fishData;

        private int layerNumber = 0;
        private DG.Tweening.Tweener knifeTweener;
        private Transform knife;

        /// <summary>
        /// Moves every layer's knife markers by the knife way's offsets.
        /// </summary>
        public void Setup(Vector3 startOffset, Vector3 endOffset)
        {
            // The offsets add to the current local positions, so calling Setup twice shifts the
            // markers twice.
            foreach (Layer layer in layers)
            {
                layer.startKnifePosition.localPosition += startOffset;
                layer.targetKnifePosition.localPosition += endOffset;
            }
        }

        /// <summary>
        /// LayerSlice and the knife tween move this transform, so it has to be set before the first
        /// layer is sliced.
        /// </summary>
        public void SetKnife(Transform knife)
        {
            this.knife = knife;
        }

        public IEnumerator Drop(bool auto)
        {
            dropFishAnimator.Play("Idle");
            fishDrop.SetActive(true);
            dropFishAnimator.Play("Drop");
            // Waits until the drop clip has played once through (normalized time 1) before hiding
            // the drop object.
            yield return new WaitWhile(() => dropFishAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
            fishDrop.SetActive(false);

            if (auto)
            {
                StartCoroutine(AutoCutting());
            }
        }

        private void SliceFish(PointerEventData eventData)
        {
            // With the layout visible, a tap finishes the layer in Progress with a short 0.15 s
            // tween; because of the ?., a tap when no layer is in Progress (for example while the
            // knife is still moving) does nothing.
            if (fishLayout.activeSelf == true)
            {
                layers.Find(x => x.status == LayerStatus.Progress)?.Play(0.15f, layer =>
                {
                    layer.status = LayerStatus.Done;
                    LayerSlice();
                });
            }
            else
            {
                // First tap: swap the drop object for the layout, ask the view for a knife, and
                // open the first waiting layer.
                fishDrop.SetActive(false);
                fishLayout.SetActive(true);
                dropFishAnimator.Play("Idle");
                layoutFishAnimator.Play("Idle");
                ((FishCleaningView)GameManager.Instance.ViewManager.View).CreateKnife();
                layoutFishAnimator.SetTrigger("Layout");
                StartCoroutine(AnimateLayer(layers.Find(x => x.status == LayerStatus.Await)));
            }
        }

        public void LayerSlice()
        {
            // The next layer to cut is the first one still in Await; -1 means no layer is waiting,
            // so the fish is complete.
            int layerIndex = layers.FindIndex(x => x.status == LayerStatus.Await);
            if (layerIndex == -1)
            {
                AudioController.PlaySfx("FL/Sfx_CompleteSuccess");
                ((FishCleaningView)GameManager.Instance.ViewManager.View).CompleteSuccess();
                dropFishAnimator.Play("Complete");
                fishDrop.SetActive(true);
                fishLayout.SetActive(false);
                return;
            }
            knife.position = layers[layerIndex].startKnifePosition.position;
            layers[layerIndex].startKnifePosition.GetComponent<MeshRenderer>().enabled = false;
            layers[layerIndex].targetKnifePosition.gameObject.SetActive(true);
            // Moves the knife from the start marker to the target marker in 0.3 s; KnifeAnimation
            // hooks this tween's update and completion.
            knifeTweener = DOTween.To(() => knife.position, x => knife.position = x,
                layers[layerIndex].targetKnifePosition.position, 0.3f).SetEase(Ease.Linear);
            KnifeAnimation(layers[layerIndex]);
        }

        public void EndLayerSlice(Layer layer)
        {
            AudioController.PlaySfx("FL/Sfx_CutFish");
            // Looks the layer up by its layer number rather than using the argument directly, so
            // layer must hold a valid one-based index into layers.
            layers[layer.layer - 1].renderer.gameObject.SetActive(true);
            layer.startKnifePosition.GetComponent<MeshRenderer>().enabled = true;
            layer.targetKnifePosition.gameObject.SetActive(false);
            layers[layer.layer - 1].UpdateAnimator(layoutFishAnimator);
            // Switching the effect object off and on again restarts it, even if it is still active
            // from the previous cut.
            fxFishAmputation.SetActive(false);
            fxFishAmputation.SetActive(true);
            layer.status = LayerStatus.Progress;
        }

        private void Update()
        {
            // Only left-button presses that hit a graphic seen by the GraphicRaycaster on this
            // same GameObject count as taps.
            if (Input.GetMouseButtonDown(0))
            {
                PointerEventData eventData = new PointerEventData(EventSystem.current)
                {
                    position = Input.mousePosition
                };
                List<RaycastResult> results = new List<RaycastResult>();
                GetComponent<GraphicRaycaster>().Raycast(eventData, results);
                if (results.Count != 0)
                {
                    SliceFish(eventData);
                }
            }
        }

        private IEnumerator AnimateLayer(Layer layer)
        {
            AudioController.PlaySfx("FL/Sfx_FishCutLayer");
            var tween = layer.Play(1.25f, x =>
            {
                layer.renderer.gameObject.SetActive(true);
                layer.targetKnifePosition.gameObject.SetActive(false);
                AudioController.PlaySfx("FL/Sfx_CutFish");
                fxFishAmputation.SetActive(false);
                fxFishAmputation.SetActive(true);
            });

            // Applies the tweened normalize to the animator every frame until the 1.25 s tween
            // stops playing.
            while (tween.IsPlaying())
            {
                layer.UpdateAnimator(layoutFishAnimator);
                yield return null;
            }

            Debug.Log($"IsPlaying {tween.IsPlaying()}");

            // After the opening layer is cut, its number is set to -1 and it is marked Done, then
            // LayerSlice moves the knife to the next waiting layer.
            layer.layer = -1;
            layer.status = LayerStatus.Done;
            LayerSlice();
        }

        private void KnifeAnimation(Layer layer)
        {
            knifeTweener.onUpdate = () =>
            {
                // The first Await layer is the one being sliced, because its status changes only
                // in EndLayerSlice, so its start marker follows the knife along the way.
                layers.Find(x => x.status == LayerStatus.Await).startKnifePosition.position = knife.position;
            };
            layer.startKnifePosition.GetComponent<MeshRenderer>().enabled = true;
            Debug.Log(knifeTweener == null);
            // When the knife reaches its target, the layer is ended and waits in Progress for the
            // tap that cuts it.
            knifeTweener.onComplete = () =>
            {
                EndLayerSlice(layer);
            };
        }

        private IEnumerator AutoCutting()
        {
            yield return new WaitForSeconds(1f);
            // The auto path indexes layers 0 to 2 directly, so it needs at least three layers; it
            // sets each one to Progress at fixed 1.4 s gaps without waiting for taps or knife
            // tweens.
            EndLayerSlice(layers[0]);
            yield return new WaitForSeconds(1.4f);
            EndLayerSlice(layers[1]);
            yield return new WaitForSeconds(1.4f);
            EndLayerSlice(layers[2]);
            AudioController.PlaySfx("FL/Sfx_CompleteSuccess");
            ((FishCleaningView)GameManager.Instance.ViewManager.View).CompleteSuccess();
            dropFishAnimator.CrossFade("Complete", 0.3f);
            fishDrop.SetActive(true);
            fishLayout.SetActive(false);
        }
    }

}
