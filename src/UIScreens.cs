/*
 * Switches the UI between screens, each a composition that lists screen elements with an active
 * flag. Setup gathers the distinct elements of all compositions for lookup. GoToScreen shows the
 * target's active entries and hides any entry that is active in another composition but not in the
 * target. It tracks the elements it shows for HideCurrentScreen and the screen it leaves for Pop.
 * A non-immediate switch turns the canvas raycaster off for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.UI;

public class UIScreens : Singleton<UIScreens>
{
    public Canvas canvas;
    
    private GraphicRaycaster graphicRaycaster;
    private bool isInteractable;

    public List<CompositionScreen> compositions;

    public bool readyToScreenSwitch;
    /// <summary>
    /// Setting this turns the canvas's GraphicRaycaster on or off, so false stops the whole canvas
    /// from receiving pointer input; it needs Setup to have run first.
    /// </summary>
    public bool IsInteractable
    {
        get => isInteractable;
        set
        {
            isInteractable = value;
            graphicRaycaster.enabled = isInteractable;
        }
    }
    
    private List<IScreenElement> elements;
    private List<IScreenElement> shownElements;
    public List<IScreenElement> ShownElements => shownElements;

    protected override void Setup()
    {
        base.Setup();
        graphicRaycaster = canvas.GetComponent<GraphicRaycaster>();
        // Each entry's MonoBehaviour must implement IScreenElement, or the cast throws; Distinct
        // keeps an element once even when several compositions list it.
        elements = compositions.SelectMany(c => c.elements).Select(e => (IScreenElement)e.element).Distinct().ToList();
        shownElements = new List<IScreenElement>();
    }

    public TypeScreen CurrentScreen { get; private set; }
    private TypeScreen previousScreen;

    [Button]
    public void GoToScreen(TypeScreen typeScreen, bool immediately = false)
    {
        if (!immediately)
           WaitInteractable(); //самое простое решение для того чтобы нельзя было нажимать при переходе на новый экран
    
        var currentScreen = compositions.Find(x => x.type == typeScreen);
        previousScreen = CurrentScreen;
        CurrentScreen = typeScreen;
        // Active entries get Prepare then Show on every switch, including ones the previous screen
        // already showed; entries with the flag cleared are skipped.
        for (int i = 0; i < currentScreen.elements.Count; i++)
        {
            var element = currentScreen.elements[i];
            
            if (element.acitve)
            {
                ((IScreenElement)element.element).Prepare();
                ((IScreenElement)element.element).Show(immediately);
                shownElements.Add((IScreenElement)element.element);
            }
        }

        // Hiding goes by composition lists, not by what is on screen. An element active elsewhere
        // is hidden unless the target lists it as active: going from a menu to a game screen, an
        // element active in both stays, while one active only in the menu is hidden.
        foreach (var compositionScreen in compositions)
        {
            if(compositionScreen.type == typeScreen)
                continue;
            
            var needHideElements = compositionScreen.elements;
            for (int j = 0; j < needHideElements.Count; j++)
            {
                var needHideElement = needHideElements[j];
                var se = (IScreenElement) needHideElement.element;
                var element = currentScreen.elements.Find(x => (IScreenElement) x.element == se);
                
                if (needHideElement.acitve && (element == null || !element.acitve))
                {
                    if(shownElements.Contains(se))
                        shownElements.Remove(se);
                    
                    se.Hide(immediately);
                }
            }
        }
    }

    /// <summary>
    /// Goes back to the screen shown before the current one.
    /// </summary>
    public void Pop()
    {
        // GoToScreen records the screen being left as previous, so a second Pop returns to the
        // screen the first one left.
        GoToScreen(previousScreen);
    }

    public void HideCurrentScreen()
    {
        foreach (var element in shownElements)
            element.Hide(false);
        shownElements.Clear();
        previousScreen = CurrentScreen;
        CurrentScreen = TypeScreen.NONE;
    }

    public void WaitInteractable(float time = 0.5f)
    {
        StartCoroutine(DoWaitInteractable(time));
    }

    /// <summary>
    /// Each call runs its own coroutine, so with overlapping calls the first to finish turns input
    /// back on.
    /// </summary>
    IEnumerator DoWaitInteractable(float time)
    {
        IsInteractable = false;
        yield return new WaitForSeconds(time);
        IsInteractable = true;
    }
    
     /// <summary>
     /// Returns the first element of the flattened list that is a T, logging an error when none is
     /// found.
     /// </summary>
     public T GetElement<T>() where T:IScreenElement
     {
         var element = elements.Find(se => se is T);
         if (element == null)
         {
             Debug.LogError($"хм, элемент {typeof(T)} не найдет в списке элементов UIScreen. Странно. Может его туда добавить?");
         }

         return (T) element;
     }
     public List<IScreenElement> GetElements() => elements;


    [System.Serializable]
    public class CompositionScreen
    {
        [HorizontalGroup(LabelWidth = 1), HideLabel]
        public TypeScreen type;

        [HorizontalGroup(LabelWidth = 20), ListDrawerSettings(ShowFoldout = true)]
        public List<Element> elements;

        [System.Serializable, HideLabel]
        public class Element
        {
            [HorizontalGroup(LabelWidth = 1), HideLabel]
            public bool acitve;

            [HorizontalGroup, LabelText("Screen Element")]
            public MonoBehaviour element;
        }
    }
}
