/*
 * Enumerations with explicit numbers naming the game's screens and HUDs, and the phases of the wok
 * stage.
 */
using UnityEngine;

public enum TypeScreen
{
    NONE = 0,
    START_GAME = 1,
    FAIL_GAME = 2,
    WIN_GAME = 3,
    GAME_PROGRESS = 4,

    GAME_HUD = 5,
    PAUSE_HUD = 6,
    SLICE_HUD = 7,
    BONUS_GAME_HUD = 8,
    PRESENT_HUD = 9,
    POUR_HUD = 10,
    ORDER_RESULT = 11,
    FISH_CLEANING = 12,

    MONEY_TUTORIAL = 13,
    WOK_TUTORIAL = 14,

    ROOM_SCREEN = 15,
    TEABANK_SCREEN = 16,
    INVENTORY_SCREEN = 17,
}

public enum WokPhaseType
{
    Start = 0,
    Surving = 1,
    Finish = 2
}
