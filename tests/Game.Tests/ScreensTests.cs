using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreensTests
{
    [Fact]
    public void ScreensJobShowsOneScreenAtATimeAndTheButtonsLeadOn()
    {
        Assert.True(Jobs.Screens());
    }

    [Fact]
    public void TapsAreIgnoredHalfASecondAfterAScreenChangeUnlessImmediate()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens ui = UIScreens.Instance;
        ui.GoToScreen(TypeScreen.GAME_HUD, true);
        GameObject pause = Inspector.Get<Button>(Object.FindObjectOfType<ScreenGameplay>(), "_pauseButton").gameObject;
        Assert.True(Pointer.Click(pause));
        Assert.Equal(TypeScreen.PAUSE_HUD, ui.CurrentScreen);
        ui.GoToScreen(TypeScreen.GAME_HUD, true);
        Engine.Step(25);
        Assert.False(Pointer.Click(pause));
        Assert.Equal(TypeScreen.GAME_HUD, ui.CurrentScreen);
        Engine.Step(10);
        Assert.True(Pointer.Click(pause));
        Assert.Equal(TypeScreen.PAUSE_HUD, ui.CurrentScreen);
    }
}
