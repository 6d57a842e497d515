using UnityEngine;

/// <summary>
/// The player's input: whether the screen is held, and the plate switch screen that takes it.
/// </summary>
public class InputController : Singleton<InputController>
{
    public ScreenPlateSwitch PlateSwitch { get; set; }

    public bool GetInput()
    {
        return Input.GetMouseButton(0);
    }
}
