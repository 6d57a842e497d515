using DG.Tweening;
using PathCreation;
using Phases.Rolling;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Phases;
/// <summary>
/// Contract an order exposes to the phases: its phase and its integer score.
/// </summary>
public interface IOrder
{
    bool IsAccount { get; }
    OrderPhaseType PhaseType { get; }
    int GetResult();
}
/// <summary>
/// build dish in Rolling Phase
/// </summary>
public class RollOrder : MonoBehaviour, IOrder
{
    /// <summary>
    /// Special progress bar for ingredient
    /// </summary>
    [System.Serializable]
    private class IngredientProgress
    {
        /// <summary>
        /// Ingredient swipe for complete this order
        /// </summary>
        [SerializeField]
        private ComplexSurface.IngredientTypes _ingredientType;

        /// <summary>
        /// Lenght ingredient that standing to complete this order
        /// </summary>
        [SerializeField]
        private float _completeLength;

        /// <summary>
        /// Max lenght of this berketer
        /// </summary>
        [SerializeField]
        private float _maxLength;

        /// <summary>
        /// Ingredient swipe for complete this order
        /// </summary>
        public ComplexSurface.IngredientTypes Ingredient => _ingredientType;

        /// <summary>
        /// Max lenght of this berketer
        /// </summary>
        public float MaxLength => _maxLength;

        /// <summary>
        /// Lenght ingredient that standing to complete this order
        /// </summary>
        public float CompleteLength { get => _completeLength; set => _completeLength = value; }

        /// <summary>
        /// Length unit on percent from 0.0f to 1.0f
        /// </summary>
        public float CompletePercent => _completeLength / _maxLength;
    }

    /// <summary>
    /// Good or score ingredients
    /// </summary>
    private List<RollingPhaseData.GoodIngredient> _goodIngredients;

    /// <summary>
    /// Bad or empty ingredients
    /// </summary>
    private List<ComplexSurface.IngredientTypes> _badIngredients;

    /// <summary>
    /// Datas by this phase
    /// </summary>
    private RollingPhaseData _rollingPhaseData;

    /// <summary>
    /// Surfaces that has been registred
    /// </summary>
    private List<ComplexSurface> _registeredSurfaces;

    /// <summary>
    /// Widget for show bonus progress
    /// </summary>
    private WidgetCollectIngredient _ingredientsDisplay;

    /// <summary>
    /// Value bad worker
    /// </summary>

    [SerializeField]
    private int _badEffectValue = 0;
    /// <summary>
    /// Unit values for display
    /// </summary>
    [SerializeField]
    private List<IngredientProgress> _ingredientProgresses = new List<IngredientProgress>();

    /// <summary>
    /// Camera position for this phase
    /// </summary>
    [SerializeField]
    private Transform startCameraPosition;

    /// <summary>
    /// This order never counts as an account order.
    /// </summary>
    public bool IsAccount => false;
    public List<RollingPhaseData.GoodIngredient> GoodIngredients => _goodIngredients;
    public List<ComplexSurface.IngredientTypes> BadIngredients => _badIngredients;
    public Transform StartCameraPosition => startCameraPosition;
    public OrderPhaseType PhaseType => OrderPhaseType.ByingOrder;

    /// <summary>
    /// Penalties add up over the phase and are subtracted in GetResult; a negative value lowers the
    /// penalty.
    /// </summary>
    public void AddBadInfluence(int badEffect)
    {
        _badEffectValue += badEffect;
    }

    /// <summary>
    /// Call before any bar is read, so that bars for bad ingredients get filled. The lists are
    /// shared with the phase data, not copied.
    /// </summary>
    public void RegisterOrder(RollingPhaseData rollingPhaseData)
    {
        _rollingPhaseData = rollingPhaseData;
        // The roll skin takes the material of the rolling phase's circle icon; both objects need a
        // MeshRenderer.
        _rollingPhaseData.RollSkin.GetComponent<MeshRenderer>().material = _rollingPhaseData.RollingPhase.GetComponent<Phases.Game.BasePhase>().CircleIcon.GetComponent<MeshRenderer>().material;
        _goodIngredients = rollingPhaseData.GoodIngredients;
        _badIngredients = rollingPhaseData.BadIngredients;

        RegisterProgreses();
    }

    /// <summary>
    /// A surface is added to the score once, but its full length is added to its bar on every call,
    /// so repeated calls keep filling the bar.
    /// </summary>
    public void UpdateIngredient(ComplexSurface ingredient)
    {
        if (!_registeredSurfaces.Exists(x => x == ingredient)) RegisterSurface(ingredient);

        UpdateIngredientByType(ingredient.IngredientType, ingredient.Lenght);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The list only exists after Start, so UpdateIngredient and GetResult must not run before
        // it.
        _registeredSurfaces = new List<ComplexSurface>();
    }

    /// <summary>
    /// Adds length to the bar of the matching type and clamps it at MaxLength. For example, at 3
    /// with max 5, adding 4 gives 5. A type with no bar is ignored.
    /// </summary>
    private void UpdateIngredientByType(ComplexSurface.IngredientTypes ingredientType, float completeProgressLength)
    {
        IngredientProgress ingredientProgress = _ingredientProgresses.Find(x => x.Ingredient == ingredientType);

        if (ingredientProgress != null)
        {
            if (ingredientProgress.CompleteLength + completeProgressLength >= ingredientProgress.MaxLength)
            {
                ingredientProgress.CompleteLength = ingredientProgress.MaxLength;
            }
            else
            {
                ingredientProgress.CompleteLength = ingredientProgress.CompleteLength + completeProgressLength;
            }
        }
    }

    /// <summary>
    /// Register surface as available for setup
    /// </summary>
    private void RegisterSurface(ComplexSurface surface)
    {
        _registeredSurfaces.Add(surface);
    }

    public int GetResult()
    {
        // The cast applies to the summed length. For example, 2.6 + 3.7 = 6.3 becomes 6, and with
        // a penalty of 2 the result is 4. The result can be negative.
        return (int)_registeredSurfaces.Sum(x => x.Lenght) - _badEffectValue;
    }

    /// <summary>
    /// Bad ingredients get bars pushed past their maximum, so CompletePercent goes above 1. For
    /// example, a max of 4 becomes 4.5, which is 1.125. Any later update clamps the bar back to
    /// MaxLength.
    /// </summary>
    private void RegisterProgreses()
    {
        foreach (ComplexSurface.IngredientTypes badIngredient in _badIngredients)
        {
            foreach (IngredientProgress progress in _ingredientProgresses)
            {
                if (progress.Ingredient == badIngredient)
                {
                    progress.CompleteLength = progress.MaxLength + 0.5f;
                }
            }
        }
    }
}
