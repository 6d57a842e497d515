using UnityEngine;

/// <summary>
/// A part of the UI that UIScreens shows and hides by screen. A screen that has no Show or Hide of
/// its own is shown and hidden with its object; Prepare runs before each show.
/// </summary>
public interface IScreenElement
{
    void Show(bool immediately) => ((Component)this).gameObject.SetActive(true);

    void Hide(bool immediately) => ((Component)this).gameObject.SetActive(false);

    void Prepare() { }
}
