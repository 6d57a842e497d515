using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the sprite for each ingredient type.
/// </summary>
public class IngredientsContainer : Singleton<IngredientsContainer>
{
    public List<Ingredient> ingredients;

    [SerializeField]
    private int ingredientSpawnCount;

    public List<Ingredient> IngredientsList => ingredients;

    /// <summary>
    /// How many ingredient bars appear one after another; the rest appear with the last.
    /// </summary>
    public int IngredientSpawnCount => ingredientSpawnCount;

    protected override void Setup()
    {
    }

    /// <summary>
    /// Scale of the ingredient's item in the UI; null for a type the container does not hold.
    /// </summary>
    public float? GetIngredientSize(ComplexSurface.IngredientTypes type)
    {
        return ingredients.Find(x => x.ingredientType == type)?.uiSize;
    }

    public Sprite RequestUISprite(ComplexSurface.IngredientTypes type)
    {
        return ingredients.Find(x => x.ingredientType == type)?.sprite;
    }
    
    /// <summary>
    /// Serializable so the list can be filled in the inspector.
    /// </summary>
    [Serializable]
    public class Ingredient
    {
        public ComplexSurface.IngredientTypes ingredientType;
        public Sprite sprite;
        public float uiSize = 1f;
        public int quantity = 1;
    }
}
