/*
 * Shows one progress item per ingredient type, split into a good panel and a bad panel, and
 * animates them in. RegisterIngredientTypes creates the items, keys them by type in one
 * dictionary, records each panel's types in order and starts staggered appear and fill tweens.
 * Progress is then set directly by type, reset to full from the ingredient container, or, for bad
 * types only, animated to the ingredient's quantity. Hide(true) and ResetSystem destroy the items
 * and forget them, so registering a type again needs one of them first.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WidgetCollectIngredient : MonoBehaviour, IScreenElement
{
    [SerializeField] private IngredientCollectItem _ingredientItemPrefab;
    
    [SerializeField] private RectTransform _goodMainPanelTransform;
    [SerializeField] private RectTransform _badMainPanelTransform;

    private List<ComplexSurface.IngredientTypes> _spawnedGoodIngredientTypes;
    private List<ComplexSurface.IngredientTypes> _spawnedBadIngredientTypes;
    
    /// <summary>
    /// Shared by both panels, so a type may appear in only one list, and only once, until this is
    /// cleared, since Add throws on a repeated key.
    /// </summary>
    private Dictionary<ComplexSurface.IngredientTypes, IngredientCollectItem> _ingredientCollectItems = new Dictionary<ComplexSurface.IngredientTypes, IngredientCollectItem>();

    public void RegisterIngredientTypes(IEnumerable<ComplexSurface.IngredientTypes> goodIngredientTypes, IEnumerable<ComplexSurface.IngredientTypes> badIngredientTypes)
    {
        _spawnedGoodIngredientTypes = new List<ComplexSurface.IngredientTypes>();
        _spawnedBadIngredientTypes = new List<ComplexSurface.IngredientTypes>();

        foreach (var ingredientType in goodIngredientTypes)
        {
            var uiSize = IngredientsContainer.Instance.GetIngredientSize(ingredientType);
            
            var ingredientItem = Instantiate(_ingredientItemPrefab, _goodMainPanelTransform);
            ingredientItem.SetIngredientSprite(IngredientsContainer.Instance.RequestUISprite(ingredientType));
            ingredientItem.SetEnabled(true);
            // The item is scaled by the ingredient's UI size and its slider by the inverse: a size
            // of 2 gives the item 2 and the slider 0.5.
            ingredientItem.SliderTransform.localScale = new Vector3(1 / uiSize.Value, 1 / uiSize.Value, 1);
            ingredientItem.transform.localScale = Vector3.one * uiSize.Value;
            
            _ingredientCollectItems.Add(ingredientType, ingredientItem);
            _spawnedGoodIngredientTypes.Add(ingredientType);
        }
        
        foreach (var ingredientType in badIngredientTypes)
        {
            var uiSize = IngredientsContainer.Instance.GetIngredientSize(ingredientType);
            
            var ingredientItem = Instantiate(_ingredientItemPrefab, _badMainPanelTransform);
            ingredientItem.SetIngredientSprite(IngredientsContainer.Instance.RequestUISprite(ingredientType));
            ingredientItem.SetEnabled(true);
            ingredientItem.SliderTransform.localScale = new Vector3(1 / uiSize.Value, 1 / uiSize.Value, 1);
            ingredientItem.transform.localScale = Vector3.one * uiSize.Value;
            
            _ingredientCollectItems.Add(ingredientType, ingredientItem);
            _spawnedBadIngredientTypes.Add(ingredientType);
        }
        
        // Each panel is staggered separately from a zero delay, so the good and bad panels appear
        // at the same time.
        LaunchAllSliders(_spawnedGoodIngredientTypes, false);
        LaunchAllSliders(_spawnedBadIngredientTypes, true);
    }

    public void Hide(bool immediately)
    {
        // Hide destroys the items only when immediately is set, and forgets them with their types.
        if (immediately)
        {
            foreach (var pair in _ingredientCollectItems)
            {
                var ingredientItem = pair.Value;
                
                Destroy(ingredientItem.gameObject);
            }
            _ingredientCollectItems.Clear();
            // The type lists are null until the first registration, hence the null-conditional
            // clears.
            _spawnedGoodIngredientTypes?.Clear();
            _spawnedBadIngredientTypes?.Clear();
        }
    }

    public void Show(bool immediately)
    {
        // Only the immediate case acts: it makes every item active but fully transparent and at
        // zero scale, leaving them invisible until something tweens them back.
        if (immediately)
        {
            foreach (var pair in _ingredientCollectItems)
            {
                var ingredientItem = pair.Value;
                
                ingredientItem.gameObject.SetActive(true);
                ingredientItem.CanvasGroup.alpha = 0f;
                ingredientItem.transform.localScale = Vector3.zero;
            }
        }
    }

    public void ResetSystem()
    {
        // Both type lists must exist, so this needs a registration first or it throws; each listed
        // type is in the dictionary since both were filled together.
        foreach (var spawnedGoodIngredientType in _spawnedGoodIngredientTypes)
        {
            var ingredientItem = _ingredientCollectItems[spawnedGoodIngredientType];
            
            Destroy(ingredientItem.gameObject);
        }
        
        foreach (var spawnedBadIngredientType in _spawnedBadIngredientTypes)
        {
            var ingredientItem = _ingredientCollectItems[spawnedBadIngredientType];
            
            Destroy(ingredientItem.gameObject);
        }
        _ingredientCollectItems.Clear();
        
        _spawnedGoodIngredientTypes.Clear();
        _spawnedBadIngredientTypes.Clear();
    }

    public void ResetProgress()
    {
        // Refills to 1 the slider of each container ingredient that has an item here; null entries
        // and unregistered types are skipped.
        foreach (var ingredient in IngredientsContainer.Instance.IngredientsList)
        {
            var needActivation = ingredient != null;
            if(needActivation && _ingredientCollectItems.ContainsKey(ingredient.ingredientType))
                _ingredientCollectItems[ingredient.ingredientType].Slider.value = 1f;
        }
    }

    public void SetProgressValueOfIngredient(ComplexSurface.IngredientTypes ingredientType, float progress)
    {
        _ingredientCollectItems[ingredientType].Slider.value = progress;
    }

    public void UpdateBadIngredient(ComplexSurface.IngredientTypes ingredientType)
    {
        // Only types registered on the bad panel animate; any other type returns without change.
        if(!_spawnedBadIngredientTypes.Contains(ingredientType))
            return;
        
        var ingredientItem = _ingredientCollectItems[ingredientType];

        // First throws if the container has no ingredient of this type.
        var ingredient = IngredientsContainer.Instance.IngredientsList.First(i => i.ingredientType == ingredientType);
        // The slider tweens to the ingredient's quantity over half a second, then the item
        // punch-rotates and its fill sprite is picked: a quantity of 0 leaves value 0 and shows
        // the bad sprite. These tweens lack SetUpdate(true), so unlike the launch tweens they
        // follow Time.timeScale.
        ingredientItem.Slider.DOValue(((float)ingredient.quantity), .5f).OnComplete((() =>
        {
            ingredientItem.BlastParticle.Play();
            ingredientItem.transform.DOPunchRotation(new Vector3(0, 0, 360f), 0.3f, 2).SetEase(Ease.OutCirc).OnComplete((() =>
                {
                    ingredientItem.Slider.fillRect.GetComponent<Image>().sprite = ingredientItem.Slider.value <= 0f ? ingredientItem.BadFillSprite : ingredientItem.GoodFillSprite;
                    ingredientItem.transform.localScale = Vector3.one;
                }));
        }));
    }
    
    private void LaunchAllSliders(List<ComplexSurface.IngredientTypes> allSpawnedIngredientTypes, bool isBad)
    {
        // The first item launches at once; each later one waits for the appear times before it.
        var maxDelay = 0f;
        var ingredientCount = 0;
        
        for (int i = 0; i < allSpawnedIngredientTypes.Count; i++)
        {
            var ingredientType = allSpawnedIngredientTypes[i];
            
            var ingredient = IngredientsContainer.Instance.IngredientsList.First(item => item.ingredientType == allSpawnedIngredientTypes[i]);
            var ingredientItem = _ingredientCollectItems[ingredientType];

            var launchDelay = maxDelay;
            // Only the first IngredientSpawnCount items add their appear time; later ones share
            // the last delay. With appear times of 0.3 s and a spawn count of 2, items get delays
            // 0, 0.3, 0.6, 0.6.
            maxDelay = Mathf.Max(maxDelay, launchDelay + (ingredientCount < IngredientsContainer.Instance.IngredientSpawnCount ? _ingredientCollectItems[ingredientType].LocalAppearTime : 0f));

            ingredientCount++;
            
            ingredientItem.gameObject.SetActive(true);
            ingredientItem.CanvasGroup.alpha = 0f;
            ingredientItem.transform.localScale = Vector3.zero;
            
            // SetUpdate(true) runs these tweens on unscaled time, so they play even while
            // timeScale is 0; the fill starts only once the item has faded and scaled in, and
            // takes a third of LocalFillTime.
            ingredientItem.CanvasGroup.DOFade(1f, ingredientItem.LocalAppearTime).SetUpdate(true).SetDelay(launchDelay);
            ingredientItem.Slider.DOValue(((float)ingredient.quantity), ingredientItem.LocalFillTime / 3).SetDelay(launchDelay + ingredientItem.LocalAppearTime).SetUpdate(true);
            ingredientItem.transform.DOScale(1f, ingredientItem.LocalAppearTime)
                .SetDelay(launchDelay)
                .SetUpdate(true)
                .OnComplete((() =>
                {
                    ingredientItem.Slider.fillRect.GetComponent<Image>().sprite = ingredientItem.Slider.value <= 0f ? ingredientItem.BadFillSprite : ingredientItem.GoodFillSprite;
                    ingredientItem.transform.localScale = Vector3.one;
                }));
        }
    }
}
