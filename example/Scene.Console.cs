using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>The debug console's switch: a button that shows and hides the console.</summary>
    private static void PartConsole()
    {
        var button = Ui("GameDebug", null, typeof(Image), typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(button.AddComponent<GameDebug>().Switch);
    }
}
