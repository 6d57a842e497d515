using MobileConsole;
using MobileConsole.UI;
using UnityEngine;

[ExecutableCommand("Database")]
public class DataBaseCommand : Command
{
    private DataBaseView dataBaseView;

    public override void Execute()
    {
    }
    
    public class DataBaseView : ViewBuilder
    {
        private Node actionGroup;
        private GenericNodeView info;

        private void DrawList()
        {
        }

        private void Select(string name)
        {
            // Clears every checkbox first. A child that is not a CheckboxNodeView casts to null
            // and throws.
            actionGroup.children.ForEach(node =>
            {
                (node as CheckboxNodeView).SetSelected(false);
            });
        }
    }
}
