/*
 * The Database console command builds a view with one group of checkboxes, one for each entry in
 * Database.Instance.Items, and each checkbox is bound to that item's Buyed flag.
 */
using MobileConsole;
using MobileConsole.UI;
using UnityEngine;

[ExecutableCommand("Database")]
public class DataBaseCommand : Command
{
    private DataBaseView dataBaseView;

    public override void Execute()
    {
        // The view builds its nodes in its constructor, so the console reference is only assigned
        // afterwards by the initializer.
        dataBaseView = new DataBaseView()
        {
            console = console
        };
    }
    
    public class DataBaseView : ViewBuilder
    {
        private Node actionGroup;
        private GenericNodeView info;

        public DataBaseView()
        {
            name = "Database";
            DrawList();
        }

        /// <summary>
        /// One checkbox an item, ticked while the player owns it; ticking it gives or takes the item.
        /// </summary>
        private void DrawList()
        {
            actionGroup = new GroupNode()
            {
                name = "Items",
                nodes = Database.Instance.Items.ConvertAll(item => (Node)new CheckboxNode()
                {
                    name = item.ItemName,
                    isSelected = item.Buyed,
                    onValueChanged = (view, selected) => item.Buyed = selected
                }).ToArray()
            };
            nodes = new Node[] { actionGroup };
        }

        private void Select(string name)
        {
            actionGroup.children.ForEach(node =>
            {
                (node as CheckboxNodeView).SetSelected(false);
            });
        }
    }
}
