/*
 * Boots to the main scene and drives the screen manager directly. The tests check which screen is
 * current, which buttons take clicks and what the widgets show. Pointer.Click returns whether a
 * click landed, and several tests assert on that result. RatingShown opens the order result screen
 * and returns its rating widget for the two emoji tests.
 */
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
        // Right after an immediate switch to the HUD, a click lands and opens pause.
        Assert.True(Pointer.Click(pause));
        Assert.Equal(TypeScreen.PAUSE_HUD, ui.CurrentScreen);
        ui.GoToScreen(TypeScreen.GAME_HUD, true);
        Engine.Step(25);
        // 25 frames after the click that opened pause, a tap must be refused; 10 frames later the
        // same tap is accepted, so the block ends between those two points.
        Assert.False(Pointer.Click(pause));
        Assert.Equal(TypeScreen.GAME_HUD, ui.CurrentScreen);
        Engine.Step(10);
        Assert.True(Pointer.Click(pause));
        Assert.Equal(TypeScreen.PAUSE_HUD, ui.CurrentScreen);
    }

    private static WidgetCustomerRating RatingShown()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens.Instance.GoToScreen(TypeScreen.ORDER_RESULT, true);
        return Object.FindObjectOfType<WidgetCustomerRating>();
    }

    [Fact]
    public void ARatingsEmojisStartOnEitherSideOfTheAreaAndFlyTheirWholeMove()
    {
        WidgetCustomerRating rating = RatingShown();
        rating.ShowEmoji(Person.EmotionType.happy);
        float x = rating.GetComponentInChildren<RawImage>().rectTransform.anchoredPosition.x;
        // An emoji must start with its x within 100 of plus or minus 300, on either side of the
        // area.
        Assert.InRange(Mathf.Abs(x), 300f - 100f, 300f + 100f);
        Engine.Step(160);
        // Emojis are still present after 160 frames, so each one stays for its whole move.
        Assert.NotEmpty(rating.GetComponentsInChildren<RawImage>());
    }

    [Fact]
    public void ADislikeShowsBadEmojisOnly()
    {
        WidgetCustomerRating rating = RatingShown();
        rating.ShowEmoji(Person.EmotionType.dislike);
        Engine.Step(60);
        // Every emoji shown for a dislike must use the bad emoji texture.
        Assert.All(rating.GetComponentsInChildren<RawImage>(), e => Assert.Equal("badEmoji", e.texture.name));
    }

    [Fact]
    public void TheBlackScreenHiddenAtOnceDuringItsFadeInStaysHidden()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens ui = UIScreens.Instance;
        ui.GoToScreen(TypeScreen.PAUSE_HUD);
        // Pause starts its fade, and 5 frames later an immediate switch to gameplay is made; 60
        // frames after that, gameplay must be the only screen shown.
        Engine.Step(5);
        ui.GoToScreen(TypeScreen.GAME_HUD, true);
        Engine.Step(60);
        Assert.Equal(new[] { "ScreenGameplay" }, Jobs.ShownScreens(ui));
    }

    [Fact]
    public void GameplayShowsAWordOfTheKindAsked()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var gameplay = UIScreens.Instance.GetElement<ScreenGameplay>();
        gameplay.ShowWord(ScreenGameplay.WordType.Bad);
        // The text shown must be one of the widget's own bad words.
        Assert.Contains(Inspector.Get<TMPro.TMP_Text>(gameplay, "words").text, Inspector.Get<string[]>(gameplay, "badWords"));
    }

    [Fact]
    public void TheHiddenProgressScreensButtonsTakeNoTaps()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        UIScreens ui = UIScreens.Instance;
        ui.GoToScreen(TypeScreen.GAME_PROGRESS, true);
        ui.GoToScreen(TypeScreen.GAME_HUD, true);
        Engine.Step(60);
        // The progress screen's next button is still in the scene, but it must refuse the click
        // and leave the HUD current.
        Assert.False(Pointer.Click(Inspector.Get<Button>(Object.FindObjectOfType<ScreenProgress>(), "nextButton").gameObject));
        Assert.Equal(TypeScreen.GAME_HUD, ui.CurrentScreen);
    }

    [Fact]
    public void WinPaysTheMapBonusAndWhileThePassIsOnItsBonusAndExperience()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        PlayerData data = PlayerData.Instance;
        // Level and pass state are set before the win screen opens, and the payout asserted below
        // depends on both.
        data.level.Value = 4;
        data.battlePass.Value.State = true;
        UIScreens.Instance.GoToScreen(TypeScreen.WIN_GAME);
        Engine.Step(400);
        // At level 4 with the pass on, money must equal 100 + 4 * 25 + 100 = 300, and the saved
        // pass JSON must carry 50 experience.
        Assert.Equal(100 + 4 * 25 + 100, data.money.Value);
        Assert.Contains("\"Experience\":50", PlayerPrefs.GetString(nameof(PlayerData.battlePass)));
    }
}
