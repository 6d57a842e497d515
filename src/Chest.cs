/*
 * Records a given present in the player's saved presents and refreshes the forge's current item.
 * It then either calls back at once or shows the chest through ChestRender. GivePresent stores the
 * present and callback. EnableChest leads to the present screen or straight to ExitFromChest.
 * ExitFromChest swaps HomeForge's current item for a clone, boosted when the ad was watched, hides
 * the chest camera and invokes the stored callback with the ad result. JustAddPresentToPlayerData
 * adds a present type to the save data once.
 */
using System;
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Chest : Singleton<Chest>
{
    private Action<bool> afterGiveAction;

    private Inventory.Item present;
    public Inventory.Item Present => present;

    /// <summary>
    /// The count of each of the town's seven item slots, slot 6 being the daily present's.
    /// </summary>
    private int[] itemCounts = new int[7];


    public void GivePresent(Inventory.Item present, Action<bool> afterGiveAction = null,
        bool withoutPresentScreen = false, bool isIdle = false)
    {
        this.present = present;
        // A saved entry with the same presentType must already exist, or FirstOrDefault yields a
        // null Value and this assignment throws.
        PlayerData.Instance.CurrentPlayerData.PresentsDictionary
            .FirstOrDefault(x => x.Value.presentType == present.presentType).Value.particlePresentTypes =
            present.particlePresentTypes;
        var savedPresent = PlayerData.Instance.CurrentPlayerData.PresentsDictionary
            .FirstOrDefault(x => x.Value.presentType == present.presentType);
        // Compared before the forge reloads, so it reflects whether the current item already had
        // the saved present's item types.
        var isAdded = HomeForge.Instance.characterCurrentItem.itemTypes == savedPresent.Value.itemTypes;
        HomeForge.Instance.LoadObjectsTried();
        HomeForge.Instance.ChangeObject(HomeForge.Instance.currentItemIndex);
        // When the types differed, ChangeObject runs a second time.
        if (!isAdded)
            HomeForge.Instance.ChangeObject(HomeForge.Instance.currentItemIndex);
        GameManager.Instance.PlaySound("65");
        PlayerData.Instance.CurrentPlayerData.NoobCommentDictionary[65].isPlayed = true;
        MatResources.Instance.AddSkinPreview(HomeForge.Instance.characterCurrentItem);
        // Only while the idle present screen is shown, slot 6 is reloaded from BuildingsMap for
        // the current location, falling back to 0 when the location or slot is missing.
        if (UIScreens.Instance.GetElement<ScreenIdlePresent>().gameObject.activeSelf)
        {
            if (!PlayerData.Instance.CurrentPlayerData.BuildingsMap.ContainsKey(PlayerData.Instance.CurrentPlayerData
                    .CurrentIndexLocation))
                itemCounts[6] = 0;
            else if (!PlayerData.Instance.CurrentPlayerData
                         .BuildingsMap[PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation].ContainsKey(6))
                itemCounts[6] = 0;
            else
                itemCounts[6] =
                    PlayerData.Instance.CurrentPlayerData
                        .BuildingsMap[PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation][6];
            // With the location absent, the first block sets 0 and this one raises it to 1. With
            // the location present but slot 6 missing, it stays 0.
            if (PlayerData.Instance.CurrentPlayerData.BuildingsMap
                .ContainsKey(PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation))
            {
                if (PlayerData.Instance.CurrentPlayerData
                    .BuildingsMap[PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation]
                    .ContainsKey(6))
                    itemCounts[6] =
                        PlayerData.Instance.CurrentPlayerData
                            .BuildingsMap[PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation][6];
            }
            else if (itemCounts != null && itemCounts[6] <= 0)
                itemCounts[6] = 1;
        }
        // Reports true at once and skips the photo and screen; the stored callback field is left
        // as it was.
        if (withoutPresentScreen)
        {
            afterGiveAction?.Invoke(true);
            return;
        }

        // The photo is taken before the opened-chest check, so it is made even when that check
        // returns early.
        ChestRender.Instance.Photos(540, 960);
        // A chest already opened for this building and location pair skips the screen, unless
        // isIdle is set.
        if (PlayerData.Instance.CurrentPlayerData.openedChest.Contains(
            (PlayerData.Instance.CurrentPlayerData.CameFromBuilding, PlayerData.Instance.CurrentPlayerData.CurrentIndexLocation)) && !isIdle)
        {
            afterGiveAction?.Invoke(true);
            return;
        }

        // ExitFromChest invokes this later with its own ad result.
        this.afterGiveAction = afterGiveAction;

        // EnableChest opens the present screen itself.
        ChestRender.Instance.EnableChest();
    }

    public void ExitFromChest(bool isAdsDone)
    {
        if (isAdsDone)
        {
            var savedPresent = PlayerData.Instance.CurrentPlayerData.PresentsDictionary
                .FirstOrDefault(x => x.Value.presentType == present.presentType);
            // The boosted values are set on the clone, which then replaces characterCurrentItem.
            var copyItem = (Inventory.Item) HomeForge.Instance.characterCurrentItem.Clone();
            copyItem.CoinMultiply = 2.0f;
            copyItem.haveExtraPower = (1, 35);
            // Takes itemTypes from the saved present entry, which must exist for the stored
            // present's type.
            copyItem.itemTypes = savedPresent.Value.itemTypes;

            HomeForge.Instance.characterCurrentItem = copyItem;
            HomeForge.Instance.ChangeObject(HomeForge.Instance.currentItemIndex);
        }
        else
        {
            // Without the ad, the clone replaces the item unchanged.
            var copyItem = (Inventory.Item) HomeForge.Instance.characterCurrentItem.Clone();

            HomeForge.Instance.characterCurrentItem = copyItem;
            HomeForge.Instance.ChangeObject(HomeForge.Instance.currentItemIndex);
        }

        // Uses the present stored by GivePresent, so GivePresent must run first.
        HomeForge.Instance.SkinPreview(HomeForge.Instance.IndexOf(this.present));
        ChestRender.Instance.DisableChest();
        this.afterGiveAction?.Invoke(isAdsDone);
    }

    /// <summary>
    /// Matches on ItemModel and ItemType, not on itemTypes or presentType.
    /// </summary>
    public bool IsAlreadyHavePresent(Inventory.Item present)
    {
        return HomeForge.Instance.inventory.Items.Any(x =>
            present.ItemModel == x.ItemModel && present.ItemType == x.ItemType);
    }

    public void JustAddPresentToPlayerData(Inventory.Item present)
    {
        // PatternPaperTire items are never saved, and a presentType already in the save data is
        // not added again.
        if(present.itemTypes == ItemTypes.PatternPaperTire)
            return;
        if (PlayerData.Instance.CurrentPlayerData.PresentsDictionary.Values.Any(x =>
            x.presentType == present.presentType))
            return;
        // The key is the type's index in PlayerData.Instance.presentsDictionary.values, or -1 when
        // the type is not listed there.
        PlayerData.Instance.CurrentPlayerData.PresentsDictionary.Add(PlayerData.Instance.presentsDictionary.values.ToList().FindIndex(x => 
                x.presentType == present.presentType),
            new PlayerSaveData.PresentPlayerPrefData()
            {
                presentType = present.presentType,
                particlePresentTypes = present.particlePresentTypes,
                itemTypes = present.itemTypes
            });
    }

    protected override void Setup()
    {
        base.Setup();
    }
}
