/*
 * The Fish settings console command shows one text field for each of five static tuning values on
 * Cleaner. When editing ends, the typed text is parsed into the matching field. The same text is
 * then handed, unchanged, to the Save command as view name, key and text.
 */
using MobileConsole;
using MobileConsole.UI;
using FishCleaning;
using UnityEngine;
using UnityEngine.Serialization;

[ExecutableCommand("Fish settings")]
public class FishCleaningSettings : Command
{
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }
    
    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "Fish";
            // Each field starts from the current static value turned into text, so it shows what
            // the cleaner uses when the view opens.
            nodes = new Node[]
            {
                new InputNode() { name = "Knife offset", value = Cleaner.knifeOffset.ToString(), onEndEdited = ChangeKnifeOffset },
                new InputNode() { name = "Vibration frequency", value = Cleaner.vibrationFrequency.ToString(), onEndEdited = ChangeVibrationFrequency },
                new InputNode() { name = "Vibration amplitude", value = Cleaner.vibrationAmplitude.ToString(), onEndEdited = ChangeVibrationAmplitude },
                new InputNode() { name = "Cut speed", value = Cleaner.cutSpeed.ToString(), onEndEdited = ChangeCutSpeed },
                new InputNode() { name = "Move speed", value = Cleaner.speed.ToString(), onEndEdited = ChangeMoveSpeed },
            };
        }

        private void ChangeKnifeOffset(InputNodeView node)
        {
            // float.Parse uses the current culture and throws on text it cannot read, which stops
            // the handler before the save call.
            Cleaner.knifeOffset = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "knifeOffset", node.value });
        }

        private void ChangeVibrationFrequency(InputNodeView node)
        {
            // This value is an int, so text such as 2.5 throws here.
            Cleaner.vibrationFrequency = int.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "vibrationFrequency", node.value });
        }

        private void ChangeVibrationAmplitude(InputNodeView node)
        {
            Cleaner.vibrationAmplitude = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "vibrationAmplitude", node.value });
        }

        private void ChangeCutSpeed(InputNodeView node)
        {
            Cleaner.cutSpeed = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "cutSpeed", node.value });
        }

        private void ChangeMoveSpeed(InputNodeView node)
        {
            Cleaner.speed = float.Parse(node.value);
            // The saved key is moveSpeed, although the field is Cleaner.speed.
            Command.Find("Save", console).Execute(new string[] { name, "moveSpeed", node.value });
        }
    }
}
