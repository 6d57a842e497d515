using System.Collections.Generic;

/// <summary>
/// The skins shown as previews, newest last, until the stack is reset.
/// </summary>
public class MatResources : Singleton<MatResources>
{
    private readonly List<Inventory.Item> previews = new List<Inventory.Item>();

    public IReadOnlyList<Inventory.Item> Previews => previews;

    public void AddSkinPreview(Inventory.Item item)
    {
        previews.Add(item);
    }

    public void ResetStack()
    {
        previews.Clear();
    }
}
