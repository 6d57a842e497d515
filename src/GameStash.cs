/*
 * Holds static fields that pass objects and results from one phase to the next; for example,
 * CutPhase stores its first sliced roll in Roll. Both lists start empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameStash
{
    public static GameObject Roll;
    public static List<GameObject> RollsOnPlate = new List<GameObject>();
    public static PlayerRoll PlayerRoll;
    public static GameObject FinishDish;
    public static List<SlicePhysic> Slices = new List<SlicePhysic>();
    public static GameObject purifiedFish;
    public static ISurvDish SurvingDish;
    public static Libra Libra;
    public static GameObject AllNigiriBase, AllNigiriFish;
    public static Plate Plate;
    public static DishMainEffect DishMainEffectPrefab;
    public static Person.EmotionType PersonFinishEmotion;
}
