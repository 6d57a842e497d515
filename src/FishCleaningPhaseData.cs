/*
 * Sets up and starts the fish-cleaning phase for a level. Prepare instantiates the first database
 * item of this phase type under the order and hides plate children named after other bought items'
 * types. It then points fishCleaningPhase at the instance. Execute activates the instance, applies
 * any fish or knife prefab and launches it with SkipCut; Clear destroys both.
 */
using System.Linq;
using UnityEngine;

public class FishCleaningPhaseData : GamePhase
{
    [SerializeField] private GameObject fishPrefab;
    [SerializeField] private GameObject knifePrefab;
    [SerializeField] private bool _skipCut;

    private GameObject phaseGameObject;
    private FishCleaningPhase fishCleaningPhase;
    private int position;
    
    public bool SkipCut => _skipCut;

    public override void Execute()
    {
        phaseGameObject.SetActive(true);
        
        if (fishPrefab)
        {
            fishCleaningPhase.SetFish(fishPrefab);
        }
        
        if (knifePrefab)
        {
            fishCleaningPhase.SetKnife(knifePrefab);
        }
        
        fishCleaningPhase.Launch(SkipCut);
    }

    public override void Clear()
    {
        Destroy(fishCleaningPhase);
        Destroy(phaseGameObject);
    }

    public override void Prepare(LevelData levelData)
    {
        var inventory = Database.Instance.Items
            .Where(x => x.type == MechanicIngredientType.FishCleaningPhase).ToList();
        // When no FishCleaningPhase item is in the database this is null, and the next line then
        // throws.
        fishCleaningPhase = inventory.Count != 0 ? inventory[0].presentPrefab.GetComponent<FishCleaningPhase>() : null;
        phaseGameObject = Instantiate(fishCleaningPhase.gameObject, Order.Instance.transform);

        foreach (var item in Database.Instance.Items.Where(x => x.Buyed && x.type != MechanicIngredientType.FishCleaningPhase))
        { 
            // Looks for a child at Plate/ followed by the item's type name; items without such a
            // child are passed over.
            var child = phaseGameObject.transform.Find("Plate/" + item.type);
            if (child != null)
                child.gameObject.SetActive(false);
        }

        // Until here the field holds the prefab's component, so Execute has to follow Prepare to
        // act on the instance.
        fishCleaningPhase = phaseGameObject.GetComponent<FishCleaningPhase>();
    }
}
