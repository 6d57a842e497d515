using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's hints: the glow over what the player is to touch, with the item's icon, and the
/// customer's emoticon. Actions wait on the tutorial's end and on the customer's reaction.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    public class TutorialEvent
    {
        private Action actions;
        private Action onceActions;

        public void Add(Action action, bool once)
        {
            if (once)
                onceActions += action;
            else
                actions += action;
        }

        public void Invoke()
        {
            var once = onceActions;
            onceActions = null;
            actions?.Invoke();
            once?.Invoke();
        }
    }

    public static TutorialEvent OnTutorialEnded { get; } = new TutorialEvent();
    public static TutorialEvent PersonEmoticon { get; } = new TutorialEvent();

    [SerializeField] private bool isTutorial;
    [SerializeField] private GameObject glowTarget;
    [SerializeField] private GameObject glow;
    [SerializeField] private Image glowIcon;

    public bool IsTutorial => isTutorial;
    public GameObject GlowTarget => glowTarget;

    /// <summary>
    /// Shows the glow under the parent, over the target, with the icon of what is played.
    /// </summary>
    public void SetPlayableGlow(Transform parent, GameObject target, Vector3 scale, bool worldPositionStays, Sprite sprite)
    {
        glowIcon.sprite = sprite;
        glow.transform.position = target.transform.position;
        SetGlowData(scale, parent, worldPositionStays);
        glow.SetActive(true);
    }

    public void SetGlowData(Vector3 scale, Transform parent, bool worldPositionStays = true)
    {
        glow.transform.SetParent(parent, worldPositionStays);
        glow.transform.localScale = scale;
    }

    public void SetEmoticon(Transform parent, Person.EmotionType emotion)
    {
        parent.GetComponentInChildren<Person>().PlayEmotion(emotion);
    }

    public void EndTutorial()
    {
        isTutorial = false;
        glow.SetActive(false);
        OnTutorialEnded.Invoke();
    }
}
