using MobileConsole;
using MobileConsole.UI;
using UnityEngine;

/// <summary>
/// Registered with Mobile Console as the "Grater settings" command.
/// </summary>
[ExecutableCommand("Grater settings")]
public class GraterSettings : Command
{
    private SettingsView settingsView;
    
    /// <summary>
    /// These are static, so any code can read values set from the console without an instance. Each
    /// starts at zero until it is set.
    /// </summary>
    public static float UpSpeed;
    public static float DownSpeed;
    public static float moveSmooth;
    public static float movingDistance;
    public static float cutSpeed;
    public static float distanceToGeneratePieces;
    
    public override void Execute()
    {
    }
    
    public class SettingsView : ViewBuilder
    {
        private void ChangeTilt(InputNodeView node)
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

        private void ChangeMovingDistance(InputNodeView node)
        {
        }

        private void ChangeMoveSmooth(InputNodeView node)
        {
        }

        private void ChangeDownSpeed(InputNodeView node)
        {
        }

        private void ChangeUpSpeed(InputNodeView node)
        {
        }
    }
}
