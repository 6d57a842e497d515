using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the sprite for each ingredient type.
/// </summary>
public class IngredientsContainer : Singleton<IngredientsContainer>
{
    public List<Ingredient> ingredients;

    protected override void Setup()
    {
    }
    
    /// <summary>
    /// Serializable so the list can be filled in the inspector.
    /// </summary>
    [Serializable]
    public class Ingredient
    {
        public ComplexSurface.IngredientTypes type;
        public Sprite sprite;
    }
}
