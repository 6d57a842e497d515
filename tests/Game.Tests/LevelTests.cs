/*
 * Plays whole levels through the game cycle: the level job with ratings read from the debug log,
 * the win payout, restarting a phase, and wrapping past the last level. It also covers repeating
 * from level 1008, the tea bank and its day-end popup. OrderTests checks the order job and that
 * the customer's mood follows the emotion border edited in the console. Its Dispose puts that
 * static back to 75, because the edit outlives the test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelJobPlaysEachLevelsPhasesAndMovesOnToTheNextEachRatedOnItsOwn()
    {
        Assert.True(Jobs.Level());
        // The Salmon roll rolls over the matcha for 2 stars; the fish after it has no roll; played
        // again, each level rates as it did the first time.
        var round = new[] { "2", "3", "3", "3", "3", "3", "3", "3" };
        // Each rating is the text after the 12-character prefix of the last sixteen result lines,
        // two rounds of eight levels.
        Assert.Equal(round.Concat(round), Debug.lines.Where(x => x.StartsWith("result 2 -> ")).TakeLast(16).Select(x => x.Substring(12)));
    }

    [Fact]
    public void ALevelsEndShowsTheWinScreenWhichPaysItsRewardIntoThePlayersMoney()
    {
        // A player without the Kek decorator: the level's decoration is done at once and the level
        // ends; the next level's rolling, its tutorial seen, does not slow the time.
        Jobs.StartLevelWith<DecorationPhaseData>(() =>
        {
            Inventory.Item.References.Kek.Buyed = false;
            PlayerData.Instance.tutorials.Value.isShowedRolling = true;
        });
        int money = PlayerData.Instance.money;
        Assert.True(Engine.StepUntil(() => PlayerData.Instance.money != money, 600));
        Assert.Equal(TypeScreen.WIN_GAME, UIScreens.Instance.CurrentScreen);
        // The level is read after payment: at level 3 a reward of R adds R plus 75.
        Assert.Equal(money + Object.FindObjectOfType<ScreenWinGame>().reward + 25 * PlayerData.Instance.level, PlayerData.Instance.money);
    }

    [Fact]
    public void RestartingTheCurrentPhaseRunsItAgainAndTheLevelPlaysOn()
    {
        var rolling = Jobs.StartLevelWith<RollingPhaseData>();
        int level = PlayerData.Instance.level;
        // Restarting keeps the same phase data current, and the level can still be finished
        // afterwards.
        GameCycle.Instance.RestartCurrentPhase();
        Assert.Same(rolling, GameCycle.Instance.CurrentGamePhase);
        Jobs.FinishLevel();
        Assert.True(Engine.StepUntil(() => PlayerData.Instance.level != level, 600));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PastTheLastLevelTheCycleStartsTheFirstAgainAlsoFromTheSave()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        // Saves the last level index and reloads, so the next play starts from it.
        PlayerData.Instance.level.Value = GameResources.Instance.levels.Count - 1;
        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        Assert.True(Jobs.PlayLevels(1));
        Assert.Same(GameResources.Instance.levels[0].LevelStages[0], GameCycle.Instance.CurrentGamePhase);
        // The second reload checks the wrap as read from the save: hold-to-start must begin the
        // first level's first stage again.
        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        Pointer.Click(Inspector.Get<UnityEngine.UI.Button>(Object.FindObjectOfType<ScreenStartSlice>(), "holdToStartButton").gameObject);
        Assert.Same(GameResources.Instance.levels[0].LevelStages[0], GameCycle.Instance.CurrentGamePhase);
    }

    [Fact]
    public void From1008TheLevelRepeatsTheCounterMovingByOneEachPlayRatedByItsOwnOrderAndCustomer()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        PlayerData.Instance.level.Value = 1008;
        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        Assert.True(Jobs.PlayLevels(2));
        // The Salmon roll, played again at 1009, is rated by its own order, and its customer comes up again.
        Assert.Equal(Person.EmotionType.delighted, GameStash.PersonFinishEmotion);
        Assert.StartsWith("Customer of Salmon roll", GameCycle.Instance.ActivePersonsQueue.FirstPersonInQueue.name);
    }

    [Fact]
    public void TeabankJobFillsTheBankAndPaysItOutThreeTimesOrOnceAlsoFromTheDayEndPopup() => Assert.True(Jobs.Teabank());

    [Fact]
    public void ABankPastItsTopThresholdIsFull()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        TeaBank bank = GameCycle.Instance.ActiveOrderTable.teaBank;
        // Adding 500 to a fresh bank must already pass its top threshold.
        bank.AddMoney(500);
        Assert.True(bank.IsFull());
    }

    [Fact]
    public void TheDayEndPopupShowsTheDayOfEachShowingAndSkipsBeforeItsBankAppears()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var popup = Object.FindObjectOfType<ScreenTeabankPopup>(true);
        int day = PlayerData.Instance.DaysPlayed;
        // Each of two showings must title the popup with its day, counting up from the saved days,
        // and skipping closes it within 60 frames; the days played rise by two.
        for (int i = 0; i < 2; i++)
        {
            UIScreens.Instance.GoToScreen(TypeScreen.TEABANK_SCREEN);
            Engine.Step(40);
            Assert.Equal($"DAY {day + i}!", Inspector.Get<TMPro.TMP_Text>(popup, "dayText").text);
            Pointer.Click(Inspector.Get<Component>(popup, "skipButton").gameObject);
            Engine.Step(60);
            Assert.False(popup.gameObject.activeSelf);
        }
        Assert.Equal(day + 2, PlayerData.Instance.DaysPlayed);
    }
}

public class OrderTests : System.IDisposable
{
    public void Dispose() => OrderResult.defaultEmotionBorder = 75f;

    [Fact]
    public void OrderJobRatesTheDishAndTheCustomerLeavesForTheNext() => Assert.True(Jobs.Order());

    [Fact]
    public void TheCustomersMoodReadsTheBorderEditedInTheConsole()
    {
        Jobs.StartLevelWith<RollingPhaseData>(() =>
        {
            MobileConsole.VCPanel.Instance.console.Execute("OrderResultSettings");
            // Edited in the level's setup, so the border is already 100 when the customer's mood
            // is judged.
            MobileConsole.VCPanel.Instance.console.CurrentView.Find<MobileConsole.UI.InputNodeView>("Default emotion border").Enter("100");
        });
        Jobs.PlayUntil<DecorationPhaseData>();
        Assert.True(Engine.StepUntil(() => PlayerData.Instance.level == 1, 600));
        // With the border at 100 the finished level's customer ends with a low rating.
        Assert.Equal(Person.EmotionType.lowRating, GameStash.PersonFinishEmotion);
    }
}
