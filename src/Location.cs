/*
 * Holds one location's level data as an asset and maps a global level number to a location index
 * and a level slot within it. FindLevelContainer and FindLocation both translate the number and
 * then index Runtime's location list. Fixed level numbers are matched first, some depending on the
 * player's discount and a fake-location flag, before a general arithmetic rule applies.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Location", menuName = "ScriptableObjects/Location", order = 1)]
public partial class Location : ScriptableObject
{
    /// <summary>
    /// Shows the asset name first in the Odin inspector.
    /// </summary>
    [ShowInInspector]
    [PropertyOrder(-1)]
    public string Name => name;

    [GUIColor(1, 0f, 0.16f)]
    public ABVersion version;

    public LevelData[] levelContainers;

    /// <summary>
    /// The levels this location is played at; a maximum of 0 has no upper bound.
    /// </summary>
    public int levelIndexMin;
    public int levelIndexMax;

    /// <summary>
    /// Every location, in the order Runtime lists them.
    /// </summary>
    private static List<Location> Locations => Runtime.Instance.AllLocations;



    /// <summary>
    /// Uses the real mapping, not the fake-location one.
    /// </summary>
    public static LevelData FindLevelContainer(int curlevelNumber)
    {
        int loc = 0;
        int lvl = 0;
        TranslateCurrentLevelNumber(curlevelNumber, out loc, out lvl);
        return Locations[loc].levelContainers[lvl];
    }

    public static Location FindLocation(int curlevelNumber)
    {
        int loc = 0;
        int lvl = 0;
        TranslateCurrentLevelNumber(curlevelNumber, out loc, out lvl);
        return Locations[loc];
    }

    /// <summary>
    /// Fixed numbers override the general rule: 30 would give (2, 0) by arithmetic but maps to (1,
    /// 5), and 10 maps to (0, 10) instead of (0, 0).
    /// </summary>
    public static void TranslateCurrentLevelNumber(int curlevelNumber, out int locNum, out int levelNum, bool isFakeLocationNumber = false)
    {
        if (curlevelNumber == 30)
        {
            locNum = 1; levelNum = 5; return;
        }
        if (curlevelNumber == 10)
        {
            locNum = 0; levelNum = 10; return;
        }
        if (curlevelNumber == 60)
        {
            locNum = 2; levelNum = 10; return;
        }
        if (curlevelNumber == 100)
        {
            locNum = 3; levelNum = 10; return;
        }
        if (curlevelNumber == 150)
        {
            locNum = 4; levelNum = 10; return;
        }
        if (curlevelNumber == 210)
        {
            locNum = 5; levelNum = 10; return;
        }
        if (curlevelNumber == 280)
        {
            locNum = 6; levelNum = 10; return;
        }
        // For 360, 450 and 550, whether the discount is 0 decides which of locations 7 and 8 is
        // used, and isFakeLocationNumber picks the other one with a different slot; for example,
        // 360 with no discount gives (8, 10), or (7, 0) when fake.
        if (curlevelNumber == 360)
        {
            if(GameData.playerDiscountPercent == 0)
            {
                if(!isFakeLocationNumber)
                {
                    locNum = 8; levelNum = 10; 
                    return;
                }
                else
                {
                    locNum = 7; levelNum = 0;
                    return;
                }
            }
            else
            {
                if (!isFakeLocationNumber)
                {
                    locNum = 7; levelNum = 10;
                    return;
                }
                else
                {
                    locNum = 8; levelNum = 0;
                    return;
                }
            }
        }

        if (curlevelNumber == 450)
        {
            if (GameData.playerDiscountPercent == 0)
            {
                if (!isFakeLocationNumber)
                {
                    locNum = 7; levelNum = 10;
                }
                else
                {
                    locNum = 8; levelNum = 9;
                }
                return;
            }
            else
            {
                if (!isFakeLocationNumber)
                {
                    locNum = 8; levelNum = 10;
                }
                else
                {
                    locNum = 7; levelNum = 9;
                }
                return;
            }
        }

        if (curlevelNumber == 550)
        {
            if (GameData.playerDiscountPercent == 0)
            {
                if (!isFakeLocationNumber) {
                    locNum = 8; levelNum = 10; 
                    return;
                }
                else
                {
                    locNum = 7; levelNum = 9;
                    return;
                }
            }
            else
            {
                if (!isFakeLocationNumber)
                {
                    locNum = 7; levelNum = 10;
                }
                else
                {
                    locNum = 8; levelNum = 9;
                }

                return;
            }
        }

        if (curlevelNumber == 650)
        {
            locNum = 9; levelNum = 10; return;
        }
        if (curlevelNumber == 700)
        {
            locNum = 10; levelNum = 9; return;
        }
        if (curlevelNumber == 730)
        {
            locNum = 11; levelNum = 10; return;
        }

        // Checked before the 100 rule, since numbers above 300 pass both; 347 gives (8, 7).
        if (curlevelNumber > 300) { locNum = 8; levelNum = curlevelNumber % 10; return; }
        // The slot is the tens count minus 1, so 125 gives (3, 11).
        if (curlevelNumber > 100) { locNum = 3; levelNum = curlevelNumber / 10 - 1; return; }
        
        // 25 gives (1, 5); 0 to 9 give location -1.
        locNum = curlevelNumber / 10 - 1;
        levelNum = curlevelNumber % 10;
    }
}
