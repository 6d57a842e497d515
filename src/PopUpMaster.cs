using UnityEngine;

/// <summary>
/// The popups' prefabs, shipped under Resources/Popups.
/// </summary>
public static class PopUpMaster
{
    public static Popup Mechanic => Resources.Load<Popup>("Popups/PopupMechanic");

    public static Popup Knife => Resources.Load<Popup>("Popups/PopupKnife");
}
