using UnityEngine;

/// <summary>
/// The menu around a level: the start screen while the level is made ready, the gameplay HUD once
/// it runs.
/// </summary>
public class MenuUI : Singleton<MenuUI>
{
    public void ShowMenu()
    {
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
    }

    public void HideMenu()
    {
        UIScreens.Instance.GoToScreen(TypeScreen.GAME_HUD);
    }
}
