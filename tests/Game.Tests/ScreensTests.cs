using UnityEngine;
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
    public void TapsAreBlockedHalfASecondWhileTheScreenChangesUnlessImmediate()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens ui = UIScreens.Instance;
        var raycaster = ui.canvas.GetComponent<GraphicRaycaster>();
        ui.GoToScreen(TypeScreen.GAME_HUD);
        Assert.False(raycaster.enabled);
        Engine.Step(25);
        Assert.False(raycaster.enabled);
        Engine.Step(10);
        Assert.True(raycaster.enabled);
        ui.GoToScreen(TypeScreen.FAIL_GAME, true);
        Assert.True(raycaster.enabled);
        Assert.Equal(new[] { "ScreenFailGame" }, Jobs.ShownScreens(ui));
    }
}
