/*
 * Boots the player and runs until the main scene, then clicks the GameDebug object to open the
 * debug console. For each settings command it reads a game value, executes the command, edits the
 * named field of the view that command shows, reads the value again and prints both along with the
 * PlayerPrefs string under the given key. After the edits it runs the player to the main scene
 * again and prints the scene name and level number. The result is true only if every command
 * executes, every edit changes its value and the second run reaches the main scene.
 */
using System;
using Assets.Scripts.Surfaces;
using MobileConsole;
using MobileConsole.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Jobs
{
    /// <summary>Opens the debug console, runs each command, edits a field of its view and prints the game's value before and after, and what was saved.</summary>
    public static bool ConsoleJob()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain())
            return false;
        Pointer.Click(GameObject.Find("GameDebug"));
        // The console is taken once; each command's view is read afresh after Execute.
        LogConsole console = VCPanel.Instance.console;
        Console.WriteLine($"console shown: {VCPanel.Instance.IsShown}");
        bool ok = true;
        void Edit(string command, string field, string text, Func<object> value, string saved)
        {
            object before = value();
            ok &= console.Execute(command);
            var view = console.CurrentView;
            // Input fields get the text, dropdowns pick index 1, checkboxes and plain nodes are
            // clicked; if Find returns null or any other type, nothing is edited and the value
            // must still change for the step to pass.
            switch (view.Find(field))
            {
                case InputNodeView input: input.Enter(text); break;
                case DropdownNodeView dropdown: dropdown.Select(1); break;
                case CheckboxNodeView checkbox: checkbox.Click(); break;
                case GenericNodeView button: button.Click(); break;
            }
            object after = value();
            // object.Equals compares boxed numbers by value, so a setting that already equals the
            // entered text counts as a failure.
            ok &= !Equals(before, after);
            // A null key adds nothing; PlayerPrefs.GetString gives an empty string for a key never
            // saved.
            Console.WriteLine($"{command} ({view.name}) '{field}': {before} -> {after}" + (saved == null ? "" : $", saved {saved} = {PlayerPrefs.GetString(saved)}"));
        }
        Edit("NigiriSettings", "light speed", "2.5", () => global::Nigiri.NigiriFood.lightSpeed, "Nigiri.nigiriLightSpeed");
        Edit("NoodleSettings", "slice offset", "0.3", () => NoodleFood.sliceOffset, "Noodle.noodleSliceOffset");
        Edit("OrderResultSettings", "Bad emotion border", "40", () => OrderResult.badEmotionBorder, "OrderResult.badEmotionBorder");
        Edit("PlateSwitcherSettings", "Drop speed", "2", () => Plate.DropSpeed, "PlateSwitcher.DropSpeed");
        Edit("RollSettings", "Roll Strength", "3", () => RollMover.strength, "Roll Settings.rollStrength");
        Edit("RollSettings", "Down Scale", "0.8", () => RollMover.ScaleSettings.down.scale, "Roll Settings.scaleDownScale");
        Edit("RollSettings", "Fast", "60", () => RollSettings.speeds[2], "Roll Settings.speedFast");
        // No text and no key here: only the before and after values are printed.
        Edit("RollSettings", "fast", null, () => RollMover.moveSpeed, null);
        Edit("SashimiSettings", "Cut Offset", "1.5 -2", () => Cutter.offsets, "Sashimi.CutOffset");
        Edit("SashimiSettings", "Cut Cap Offset", "0.5 1", () => Cutter.capOffsets, "Sashimi.CutCapOffset");
        Edit("SoupSettings", "WaveStrength", "0.7", () => SoupFood.waveStrength, "Soup.WaveStrength");
        Edit("VersionCommand", "Versions", null, () => VersionLoader.currentVersion, null);
        Edit("VibrationSettings", "light", "30", () => VibrationInitiator.light, "Vibration.light");
        Edit("Fish settings", "Cut speed", "1.2", () => global::FishCleaning.Cleaner.cutSpeed, "Fish.cutSpeed");
        Edit("Grater settings", "Up speed", "0.2", () => Grater.UpSpeed, "Grater.upSpeed");
        // The MintLeaf item's bought flag is checked, with the saved key being the name of
        // PlayerData.inventory.
        Edit("Database", "MintLeaf", null, () => Database.Instance.Items.Find(i => i.ItemName == "MintLeaf").Buyed, nameof(PlayerData.inventory));
        // The level is read straight from PlayerPrefs under the name of PlayerData.level.
        Edit("LevelCommand", "Next", null, () => PlayerPrefs.GetString(nameof(PlayerData.level)), null);
        ok &= Player.RunUntilMain();
        Console.WriteLine($"level reloaded: \"{UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}\" at level {LevelsController.Instance.GetCurrentLevelNumber()}");
        return ok;
    }
}
