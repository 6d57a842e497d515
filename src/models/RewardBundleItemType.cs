/*
 * The three kinds a bundle reward item can be: currency, item or present.
 */
namespace models
{
    public enum RewardBundleItemType
    {
        Currency,
        Item,
        Present
    }
}
