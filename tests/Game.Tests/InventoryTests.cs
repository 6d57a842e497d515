/*
 * Checks items and their screens on a booted main scene. It covers the presents job, the mechanic
 * progress widget's silhouette and its scale when shown again, a chest already opened, and the
 * Database lookups. It also checks that the starter pack is not given again. ReloadMain reloads
 * the main scene, so the checks after it see what a fresh start makes of the changed data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class InventoryTests
{
    private static void BootToMain()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
    }

    private static void ReloadMain() => SceneManager.LoadScene(Player.MainScene);

    [Fact]
    public void PresentsJobOpensTheChestAddsTheItemShowsMechanicProgressAndReadsItBack() => Assert.True(Jobs.Presents());

    [Fact]
    public void TheMechanicProgressShowsTheItemsSilhouetteBehindItsFill()
    {
        BootToMain();
        UIScreens.Instance.GoToScreen(TypeScreen.GAME_PROGRESS, true);
        Engine.Step(60);
        var progress = Object.FindObjectOfType<WidgetMechanicProgress>();
        // The null-conditional makes a null sprite fail the equality instead of throwing.
        Assert.Equal("Silhouette", Inspector.Get<UnityEngine.UI.Image>(progress, "backIngredientImage").sprite?.name);
    }

    [Fact]
    public void TheMechanicProgressShownAgainStaysShownAtFullSize()
    {
        BootToMain();
        UIScreens ui = UIScreens.Instance;
        var progress = Object.FindObjectOfType<WidgetMechanicProgress>(true);
        ui.GoToScreen(TypeScreen.GAME_PROGRESS);
        Engine.Step(60);
        ui.GoToScreen(TypeScreen.START_GAME);
        Engine.Step(10);
        ui.GoToScreen(TypeScreen.GAME_PROGRESS);
        Engine.Step(60);
        Assert.True(progress.gameObject.activeSelf);
        Assert.Equal(Vector3.one, progress.transform.localScale);
        ui.GoToScreen(TypeScreen.START_GAME);
        Engine.Step(60);
        // Passing true must show the widget without waiting, since its scale is checked with no
        // frame stepped.
        ui.GoToScreen(TypeScreen.GAME_PROGRESS, true);
        Assert.Equal(Vector3.one, progress.transform.localScale);
    }

    [Fact]
    public void AChestAlreadyOpenedFromThereSkipsThePresentScreenAndCallsBack()
    {
        BootToMain();
        Inventory.Item present = Database.Instance.GetItemByName("GoldenKnife");
        // Marks the TownHall chest at index 0 as opened; GivePresent must then report true to its
        // callback, show no present screen and leave the item unbought.
        PlayerData.Instance.CurrentPlayerData.openedChest.Add((AchievementBuilding.BuildingType.TownHall, 0));
        Chest.Instance.JustAddPresentToPlayerData(present);
        bool skipped = false;
        Chest.Instance.GivePresent(present, x => skipped = x);
        Assert.True(skipped);
        Assert.NotEqual(TypeScreen.PRESENT_HUD, UIScreens.Instance.CurrentScreen);
        Assert.False(present.Buyed);
    }

    [Fact]
    public void DatabaseLooksUpByLowercasedNameAndExactTypeAndOwnedOnly()
    {
        BootToMain();
        Database db = Database.Instance;
        Assert.Same(db.Items.First(x => x.ItemName == "GoldenKnife"), db.GetItemByName("GOLDENKNIFE"));
        Assert.Null(db.GetItemByName("NoSuchItem"));
        // Only the exact type matches, so the base Item type finds none; GetInventoryItems keeps
        // owned items only, here ClassicKnife.
        Assert.Empty(db.GetItemsByType<Inventory.Item>());
        Assert.Equal(new[] { "ClassicKnife", "GoldenKnife" }, db.GetItemsByType<Inventory.Knife>().Select(x => x.ItemName));
        Assert.Equal(new[] { "ClassicKnife" }, db.GetInventoryItems<Inventory.Knife>().Select(x => x.ItemName));
    }

    [Fact]
    public void StarterPackIsGivenOnlyOnTheFirstPlay()
    {
        BootToMain();
        // Fakes a save past its first play with the plate unowned; after the reload only
        // ClassicKnife is owned, so the pack was not given again.
        PlayerData.Instance.isNewGame.Value = false;
        Database.Instance.GetItemByName("WhitePlate").Buyed = false;
        ReloadMain();
        Assert.False(PlayerData.Instance.isNewGame.Value);
        Assert.Equal(new[] { "ClassicKnife" }, Database.Instance.Items.Where(x => x.Buyed).Select(x => x.ItemName));
    }
}
