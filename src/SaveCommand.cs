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
        PlayerPrefs.SetString(args[0] + "." + args[1], args[2]);
        PlayerPrefs.Save();
    }
}
