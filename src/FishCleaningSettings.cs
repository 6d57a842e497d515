using MobileConsole;
using MobileConsole.UI;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Registered with Mobile Console as the "Fish settings" command.
/// </summary>
[ExecutableCommand("Fish settings")]
public class FishCleaningSettings : Command
{
    private SettingsView settingsView;

    public override void Execute()
    {
    }
    
    /// <summary>
    /// Each Change method receives the input node whose value it handles.
    /// </summary>
    public class SettingsView : ViewBuilder
    {
        private void ChangeKnifeOffset(InputNodeView node)
        {
        }

        private void ChangeVibrationFrequency(InputNodeView node)
        {
        }

        private void ChangeVibrationAmplitude(InputNodeView node)
        {
        }

        private void ChangeCutSpeed(InputNodeView node)
        {
        }

        private void ChangeMoveSpeed(InputNodeView node)
        {
        }
    }
}
