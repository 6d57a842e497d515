namespace models
{
    /// <summary>
    /// One reward of a bundle the player received: coins (ContentId the amount), an item, or a
    /// present (ContentId its kind, as "Mechanic" or "Knife").
    /// </summary>
    public class RewardBundleItem
    {
        public RewardBundleItemType Type;
        public string ContentId;
    }
}
