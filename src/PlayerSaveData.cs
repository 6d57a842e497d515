using System;
using System.Collections.Generic;

/// <summary>
/// The player's town and presents as they are saved: the presents owned by their type's index,
/// the comments already played, the buildings' item counts by location, the chests opened and
/// where the player came from.
/// </summary>
[Serializable]
public class PlayerSaveData
{
    public Dictionary<int, PresentPlayerPrefData> PresentsDictionary = new Dictionary<int, PresentPlayerPrefData>();
    public NoobComments NoobCommentDictionary = new NoobComments();
    public Dictionary<int, Dictionary<int, int>> BuildingsMap = new Dictionary<int, Dictionary<int, int>>();
    public int CurrentIndexLocation;
    public List<(AchievementBuilding.BuildingType, int)> openedChest = new List<(AchievementBuilding.BuildingType, int)>();
    public AchievementBuilding.BuildingType CameFromBuilding;
    public bool HasExtraPower;

    [Serializable]
    public class PresentPlayerPrefData
    {
        public Inventory.Item.presentTypeEnum presentType;
        public string particlePresentTypes;
        public ItemTypes itemTypes;
    }

    [Serializable]
    public class NoobComment
    {
        public bool isPlayed;
    }

    /// <summary>
    /// Comments by number; a comment not met yet is there, unplayed.
    /// </summary>
    public class NoobComments : Dictionary<int, NoobComment>
    {
        public new NoobComment this[int key]
        {
            get
            {
                if (!TryGetValue(key, out NoobComment comment))
                    base[key] = comment = new NoobComment();
                return comment;
            }
        }
    }

    /// <summary>
    /// Every present the game gives, in the order their save keys count.
    /// </summary>
    [Serializable]
    public class PresentsTemplate
    {
        public List<PresentPlayerPrefData> values = new List<PresentPlayerPrefData>();
    }
}
