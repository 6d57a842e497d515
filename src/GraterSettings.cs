/*
 * The Grater settings console command shows eight text fields for Grater's static tuning values.
 * Five values go through static properties on this class that read and write Grater directly,
 * while tilt and the two vibration values use Grater's fields. When editing ends, each handler
 * parses the text, assigns it, then calls the Save command with the view name, a key and the typed
 * text.
 */
using MobileConsole;
using MobileConsole.UI;
using UnityEngine;

[ExecutableCommand("Grater settings")]
public class GraterSettings : Command
{
    private SettingsView settingsView;
    
    /// <summary>
    /// These are Grater's own statics, so the grater reads the values set from the console.
    /// </summary>
    public static float UpSpeed { get => Grater.UpSpeed; set => Grater.UpSpeed = value; }
    public static float DownSpeed { get => Grater.DownSpeed; set => Grater.DownSpeed = value; }
    public static float moveSmooth { get => Grater.moveSmooth; set => Grater.moveSmooth = value; }
    public static float movingDistance { get => Grater.movingDistance; set => Grater.movingDistance = value; }
    public static float cutSpeed { get => Grater.cutSpeed; set => Grater.cutSpeed = value; }
    /// <summary>
    /// Unlike the properties above, this is a plain field on this class and is not one of the
    /// view's inputs.
    /// </summary>
    public static float distanceToGeneratePieces;
    
    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }
    
    public class SettingsView : ViewBuilder
    {
        /// <summary>
        /// The nested view reads the outer class's static properties by their bare names, such as
        /// cutSpeed, and these resolve to Grater's values.
        /// </summary>
        public SettingsView()
        {
            name = "Grater";
            nodes = new Node[]
            {
                new InputNode() { name = "Tilt", value = Grater.tilt.ToString(), onEndEdited = ChangeTilt },
                new InputNode() { name = "Vibration frequency", value = Grater.vibrationFrequency.ToString(), onEndEdited = ChangeVibrationFrequency },
                new InputNode() { name = "Vibration amplitude", value = Grater.vibrationAmplitude.ToString(), onEndEdited = ChangeVibrationAmplitude },
                new InputNode() { name = "Cut speed", value = cutSpeed.ToString(), onEndEdited = ChangeCutSpeed },
                new InputNode() { name = "Moving distance", value = movingDistance.ToString(), onEndEdited = ChangeMovingDistance },
                new InputNode() { name = "Move smooth", value = moveSmooth.ToString(), onEndEdited = ChangeMoveSmooth },
                new InputNode() { name = "Down speed", value = DownSpeed.ToString(), onEndEdited = ChangeDownSpeed },
                new InputNode() { name = "Up speed", value = UpSpeed.ToString(), onEndEdited = ChangeUpSpeed },
            };
        }

        private void ChangeTilt(InputNodeView node)
        {
            // A failed parse throws before the assignment and the save, so neither the static
            // value nor the stored value changes.
            Grater.tilt = float.Parse(node.value);
            // Save receives the raw text, so a value typed as 1.50 is passed as 1.50, not as the
            // parsed 1.5.
            Command.Find("Save", console).Execute(new string[] { name, "tilt", node.value });
        }

        private void ChangeVibrationFrequency(InputNodeView node)
        {
            // Vibration frequency is parsed as an int, so decimal text throws.
            Grater.vibrationFrequency = int.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "vibrationFrequency", node.value });
        }

        private void ChangeVibrationAmplitude(InputNodeView node)
        {
            Grater.vibrationAmplitude = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "vibrationAmplitude", node.value });
        }

        private void ChangeCutSpeed(InputNodeView node)
        {
            // This assigns through the outer property, which writes Grater.cutSpeed.
            cutSpeed = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "cutSpeed", node.value });
        }

        private void ChangeMovingDistance(InputNodeView node)
        {
            movingDistance = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "movingDistance", node.value });
        }

        private void ChangeMoveSmooth(InputNodeView node)
        {
            moveSmooth = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "moveSmooth", node.value });
        }

        private void ChangeDownSpeed(InputNodeView node)
        {
            DownSpeed = float.Parse(node.value);
            // The save keys downSpeed and upSpeed start lower case, unlike the property names
            // DownSpeed and UpSpeed.
            Command.Find("Save", console).Execute(new string[] { name, "downSpeed", node.value });
        }

        private void ChangeUpSpeed(InputNodeView node)
        {
            UpSpeed = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "upSpeed", node.value });
        }
    }
}
