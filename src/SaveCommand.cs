/*
 * Stores tuning values edited in the console in PlayerPrefs and copies them back into static
 * fields. Execute writes one string under a key made of the panel name, a dot and the key. LoadAll
 * reads each key it knows and parses it into its field, using the field's current value as the
 * fallback. A value written by Execute changes no field until LoadAll runs.
 */
using MobileConsole;
using UnityEngine;

/// <summary>
/// Keeps a value edited in a console panel: the arguments are the panel's name, the key and the text.
/// </summary>
[ExecutableCommand("Save")]
public class SaveCommand : Command
{
    public override void Execute(string[] args)
    {
        // For example, the arguments "Grater", "tilt" and "0.4" store "0.4" under Grater.tilt,
        // which LoadAll reads back. Fewer than three arguments throw IndexOutOfRangeException.
        PlayerPrefs.SetString(args[0] + "." + args[1], args[2]);
        // Writes to disk at once, so the value is kept even if the app ends without a normal quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Puts the values that the console panels saved back over the defaults; a value never saved keeps its default.
    /// </summary>
    public static void LoadAll()
    {
        // Each key must equal the panel name, a dot and the key Execute received, spaces included.
        // A ref argument must match its type exactly, so each field's type picks the Load
        // overload.
        Load("Nigiri.nigiriLightSpeed", ref Nigiri.NigiriFood.lightSpeed);
        Load("Nigiri.nigiriNormalSpeed", ref Nigiri.NigiriFood.normalSpeed);
        Load("Nigiri.nigiriStep", ref Nigiri.NigiriFood.step);
        Load("Nigiri.nigiriFixPoint", ref Nigiri.NigiriFood.fixPoint);
        Load("Nigiri.nigiriForcePower", ref Nigiri.NigiriFood.forcePower);
        Load("Noodle.noodleNewNormalRadius", ref NoodleFood.newNormalRadius);
        Load("Noodle.noodleNewImpulsRadius", ref NoodleFood.newImpulsRadius);
        Load("Noodle.noodleImpulsStep", ref NoodleFood.impulsStep);
        Load("Noodle.noodleNormalStep", ref NoodleFood.normaltStep);
        Load("Noodle.noodleNewForcePower", ref NoodleFood.newForcePower);
        Load("Noodle.noodleSliceOffset", ref NoodleFood.sliceOffset);
        Load("OrderResult.badEmotionBorder", ref OrderResult.badEmotionBorder);
        Load("OrderResult.defaultEmotionBorder", ref OrderResult.defaultEmotionBorder);
        Load("PlateSwitcher.DropSpeed", ref Plate.DropSpeed);
        Load("PlateSwitcher.DropAnimationSpeed", ref Plate.DropAnimationSpeed);
        Load("PlateSwitcher.DropAnimationType", ref Plate.DropAnimationType);
        Load("Roll Settings.rollSize", ref Assets.Scripts.Surfaces.RollMover.scale);
        Load("Roll Settings.rollScale", ref Assets.Scripts.Surfaces.RollMover.rollSpopScale);
        Load("Roll Settings.rollTopHeight", ref Assets.Scripts.Surfaces.RollMover.rollTopHeight);
        Load("Roll Settings.rollSignDiff", ref Assets.Scripts.Surfaces.RollMover.rollSignDiff);
        Load("Roll Settings.rollStrength", ref Assets.Scripts.Surfaces.RollMover.strength);
        Load("Roll Settings.scaleDownScale", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.down.scale);
        Load("Roll Settings.scaleDownDuration", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.down.duration);
        Load("Roll Settings.scaleDownDelay", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.down.delay);
        Load("Roll Settings.scaleUpScale", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.up.scale);
        Load("Roll Settings.scaleUpDuration", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.up.duration);
        Load("Roll Settings.ScaleUpDelay", ref Assets.Scripts.Surfaces.RollMover.ScaleSettings.up.delay);
        // Passing the array elements by ref changes RollSettings.speeds in place.
        // RollSpeedCommand's Slow, Normal and Fast map to indices 0, 1 and 2 here.
        Load("Roll Settings.speedSlow", ref RollSettings.speeds[0]);
        Load("Roll Settings.speedNormal", ref RollSettings.speeds[1]);
        Load("Roll Settings.speedFast", ref RollSettings.speeds[2]);
        // A Vector2 is kept as two numbers joined by one space, e.g. "0.5 1.2". The default text
        // is built from the current offsets, so an unsaved key rebuilds the same vector. Text
        // without a space throws when index 1 is read.
        string[] cutOffset = PlayerPrefs.GetString("Sashimi.CutOffset", $"{Cutter.offsets.x} {Cutter.offsets.y}").Split(' ');
        Cutter.offsets = new Vector2(float.Parse(cutOffset[0]), float.Parse(cutOffset[1]));
        string[] cutCapOffset = PlayerPrefs.GetString("Sashimi.CutCapOffset", $"{Cutter.capOffsets.x} {Cutter.capOffsets.y}").Split(' ');
        Cutter.capOffsets = new Vector2(float.Parse(cutCapOffset[0]), float.Parse(cutCapOffset[1]));
        Load("Soup.NoodleSegmentWeight", ref SoupFood.noodleSegmentWeight);
        Load("Soup.WaveStrength", ref SoupFood.waveStrength);
        Load("Vibration.light", ref VibrationInitiator.light);
        Load("Vibration.medium", ref VibrationInitiator.medium);
        Load("Vibration.heavy", ref VibrationInitiator.heavy);
        Load("Vibration.success", ref VibrationInitiator.success);
        Load("Vibration.warning", ref VibrationInitiator.warning);
        Load("Vibration.failure", ref VibrationInitiator.failure);
        Load("Vibration.selection", ref VibrationInitiator.selection);
        Load("Fish.knifeOffset", ref FishCleaning.Cleaner.knifeOffset);
        Load("Fish.vibrationFrequency", ref FishCleaning.Cleaner.vibrationFrequency);
        Load("Fish.vibrationAmplitude", ref FishCleaning.Cleaner.vibrationAmplitude);
        Load("Fish.cutSpeed", ref FishCleaning.Cleaner.cutSpeed);
        Load("Fish.moveSpeed", ref FishCleaning.Cleaner.speed);
        Load("Grater.tilt", ref Grater.tilt);
        Load("Grater.vibrationFrequency", ref Grater.vibrationFrequency);
        Load("Grater.vibrationAmplitude", ref Grater.vibrationAmplitude);
        Load("Grater.cutSpeed", ref Grater.cutSpeed);
        Load("Grater.movingDistance", ref Grater.movingDistance);
        Load("Grater.moveSmooth", ref Grater.moveSmooth);
        Load("Grater.downSpeed", ref Grater.DownSpeed);
        Load("Grater.upSpeed", ref Grater.UpSpeed);
    }

    /// <summary>
    /// An absent key returns the field's own value as text, which Parse turns back into the field.
    /// Stored text that is not a number throws FormatException before the assignment, so the field
    /// keeps its value.
    /// </summary>
    private static void Load(string key, ref float value)
    {
        value = float.Parse(PlayerPrefs.GetString(key, value.ToString()));
    }

    /// <summary>
    /// The int fields follow the same rule; a saved "1.5" fails int.Parse.
    /// </summary>
    private static void Load(string key, ref int value)
    {
        value = int.Parse(PlayerPrefs.GetString(key, value.ToString()));
    }
}
