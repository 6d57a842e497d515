/*
 * Level asset set up in the editor and read by the game at runtime: it holds the customer, the
 * level type, rewards, cooking stages, wanted and unwanted ingredients and order settings, mostly
 * behind read-only properties. Odin inspector attributes show some fields only for certain level
 * types. Runtime state, such as the roll order, the result platings and the remaining ingredient
 * lengths, lives on the same asset object.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using Inventory;
using Sirenix.Serialization;

/// <summary>
/// Lets the Unity Create menu make new level assets under Data, Level.
/// </summary>
[CreateAssetMenu(fileName = "LevelData", menuName = "Data/Level", order = 13)]
public class LevelData : SerializedScriptableObject
{
    public enum LevelTypes { Common, Bonus, NewIngredient }
    public enum ChestBox { Common, Chest }
    private enum LevelObjecType { Ingredients, Obstacles, RollGateChanger }
    public enum LevelOrderType { NONE, ROLL, SASHIMI, Noodles, Nigiri, Soup}

    public EnvironmentData environmentData;

    [SerializeField] private Person _person;
    [SerializeField] private Character character;
    [Header("Level Type"), SerializeField] private LevelTypes _levelType;

    /// <summary>
    /// Odin's ShowIf names the bool property IsShowNewIngredientField, so this field appears only
    /// when the level type is NewIngredient.
    /// </summary>
    [Header("New Ingredient"), ShowIf("IsShowNewIngredientField"), SerializeField]
    private ComplexSurface.IngredientTypes _newIngredient;

    [SerializeField] private Item progressItemPresent;

	[Header("Chest Setting"), SerializeField] private ChestBox _chestBox;

    [SerializeField] private LevelOrderType _orderType;
    [SerializeField] private UIElements.Icon orderIcon;

    [SerializeField] private bool rewardLevel;
    [SerializeField] private Sprite levelSprite;

    /// <summary>
    /// Appears in the inspector only for Bonus levels, through IsShowMechanicAwardField; the field
    /// stays public and serialized either way.
    /// </summary>
    [ShowIf("IsShowMechanicAwardField")] [SerializeField]
    public Item present;


    [Space, ListDrawerSettings(ShowFoldout = true), SerializeField] 
    private List<GamePhase> levelStages;

    [Header("Order"), SerializeField] private List<GoodIngredient> goodIngredients = new List<GoodIngredient>();
    [SerializeField] private List<ComplexSurface.IngredientTypes> badIngredients = new List<ComplexSurface.IngredientTypes>();
    [SerializeField] private PersonsQueue leaders;
    [SerializeField] private WidgetCollectIngredient ingredientsDisplay;
    [SerializeField] private DishItem itemObjectSelectedData = new DishItem();
    [SerializeField] private List<KeyCode> arrowKey = new List<KeyCode>();

    /// <summary>
    /// The level's own scene prefab, used by a phase that has none set.
    /// </summary>
    public GameObject level;
    public Transform[] positions;

    static string path = "Assets/LevelSerialize/";

    public bool RewardLevel => rewardLevel;
    public Sprite LevelSprite => levelSprite;

    private bool IsShowNewIngredientField => _levelType.Equals(LevelTypes.NewIngredient);



    private bool IsShowChestAwardField => _chestBox.Equals(ChestBox.Chest);

    private bool IsShowMechanicAwardField => _levelType.Equals(LevelTypes.Bonus);
    public LevelTypes LevelType => _levelType;
    public ChestBox Chest => _chestBox;
    public ComplexSurface.IngredientTypes NewIngredientType => _newIngredient;

    public Item ProgressItemPresent => progressItemPresent;
    public Person Person => _person;
    public LevelOrderType OrderType => _orderType;
    public UIElements.Icon OrderIcon => orderIcon;
    public Character Character => character;
    /// <summary>
    /// The arrows the player presses after the roll is cut; none skips the arrow stage.
    /// </summary>
    public List<KeyCode> ArrowKey => arrowKey;

    /// <summary>
    /// Reads the third stage, so levelStages needs at least three entries; true when that stage
    /// holds any phase object.
    /// </summary>
    public bool IsHavePlatePhase => levelStages[2].PhaseObjects.Count > 0;

    [Button]
    public void ResetVersion()
    {
    }

    public List<GamePhase> LevelStages => levelStages;
    /// <summary>
    /// Same list as LevelStages under a second name, so a change made through either is seen by
    /// both.
    /// </summary>
    public List<GamePhase> CookingPhases => levelStages;
    public GlobalData globalData = new GlobalData();
    public List<GoodIngredient> GoodIngredients => goodIngredients;
    public List<ComplexSurface.IngredientTypes> BadIngredients => badIngredients;
    public PersonsQueue Leaders => leaders;
    public WidgetCollectIngredient IngredientsDisplay => ingredientsDisplay;
    public DishItem ItemObjectSelectedData => itemObjectSelectedData;
    public RollOrder RollOrder { get; set; }
    /// <summary>
    /// Has no setter, so it is created once with the asset object and never replaced.
    /// </summary>
    public ResultData Result { get; } = new ResultData();

    /// <summary>
    /// The number of the level being played, read from PlayerData.level.
    /// </summary>
    public static int levelIndex => PlayerData.Instance.level;
    /// <summary>
    /// Instance view of the static index, so every LevelData asset reports the same player level.
    /// </summary>
    public int currentLevel => levelIndex;

    public void Prepare()
    {
        // Moves each phase object's DownPos and GunPos onto the object's current horizontal
        // position and keeps their own heights: an object at (2, 0, 5) with a DownPos y of 1 gets
        // DownPos (2, 1, 5).
        foreach (var stage in levelStages)
            foreach (var phaseObject in stage.PhaseObjects)
            {
                phaseObject.DownPos = new Vector3(phaseObject.transform.position.x, phaseObject.DownPos.y, phaseObject.transform.position.z);
                phaseObject.GunPos = new Vector3(phaseObject.transform.position.x, phaseObject.GunPos.y, phaseObject.transform.position.z);
            }
    }

    [Serializable]
    public class GoodIngredient
    {
        public ComplexSurface.IngredientTypes _ingredientType;
        public float _length;
        /// <summary>
        /// NonSerialized keeps the remaining length out of saved data, so a fresh load starts again
        /// from the full _length.
        /// </summary>
        [NonSerialized] private float? _left;

        public ComplexSurface.IngredientTypes Type => _ingredientType;
        /// <summary>
        /// Keeps the authored length after Length is set: with _length 4 and Length set to 1.5,
        /// MaxLength still returns 4.
        /// </summary>
        public float MaxLength => _length;
        /// <summary>
        /// The length still wanted; it starts at the full length and shrinks as slices come.
        /// </summary>
        public float Length { get => _left ?? _length; set => _left = value; }
    }

    /// <summary>
    /// What the level served: the dishes of each plating, by their plate's colour.
    /// </summary>
    public class ResultData
    {
        /// <summary>
        /// Starts with one empty plating, so index 0 can be used without adding one first.
        /// </summary>
        public List<Plating> Platings = new List<Plating> { new Plating() };
    }

    public class Plating
    {
        /// <summary>
        /// Dishes are kept apart by plate colour; the red and blue lists of one plating fill
        /// independently.
        /// </summary>
        public List<ISurvDish> RedPlates = new List<ISurvDish>();
        public List<ISurvDish> BluePlates = new List<ISurvDish>();
    }

    /// <summary>
    /// The dish chosen for the level, with its parts and their keywords.
    /// </summary>
    [Serializable]
    public class DishItem
    {
        public List<DishItem> SubItems = new List<DishItem>();
        public List<string> OtherKeywords = new List<string>();
    }
}
