/*
 * Runs the noodle phase for a level. Execute spawns the level's noodle stove, chooses the noodle
 * texture and form from the cached upgradeable machine's level, subscribes CompletePhase to
 * PhaseCompleted, and launches the NoodlesPhase with this asset's machine prefab, where null falls
 * back to the phase's default. Clear removes the listener and destroys the stove.
 */
using System.Linq;
using UnityEngine;

public class NoodlesPhaseData : GamePhase
{
    [SerializeField]
    private GameObject machine;

    [SerializeField]
    private NoodleData noodleForm;

    [SerializeField]
    private Texture2D noodlesTexture;

    private GameObject phaseGameObject;

    private NoodlesPhase noodlesPhase;

    public override void Execute()
    {
        phaseGameObject = Instantiate(LevelController.Instance.LevelPrefab.noodleStove);

        phaseGameObject.SetActive(true);

        noodlesPhase = phaseGameObject.GetComponentInChildren<NoodlesPhase>();

        int smiles = LevelController.Instance.LevelData.globalData.smilesCount;

        if (MachineMap.instance.CachUpgradeableMachine.machineData.machineType ==
            (int)MechanicType.Noodles)
        {
            var machineData = (NoodlesMachineData)MachineMap.instance.CachUpgradeableMachine.machineData;

            // The upgrade applies only when the level's threshold is nonzero and reached. With a
            // threshold of 10 and 12 smiles, the level texture is shown; a threshold of 0 always
            // falls to the plain texture.
            if (smiles >= machineData.levelSmilesCount[MachineMap.instance.CachUpgradeableMachine
                    .CurrentLevel] &&
                machineData.levelSmilesCount[MachineMap.instance.CachUpgradeableMachine
                    .CurrentLevel] != 0)
            {
                noodlesPhase.SetNoodlesTexture(machineData.noodlesTextures[MachineMap.instance
                    .CachUpgradeableMachine.CurrentLevel]);


                // These writes change the fields for later Execute calls too, and the upgraded
                // form is passed to SetNoodleForm below.
                noodlesTexture = machineData.noodlesTextures.Last();
                noodleForm = machineData.noodlesData;
            }
            else
                noodlesPhase.SetNoodlesTexture(noodlesTexture);
        }
        else
        {
            noodlesPhase.SetNoodlesTexture(noodlesTexture);
        }

        noodlesPhase.SetNoodleForm(noodleForm);

        EventManager.StartListening((int)TriggerAttributes.PhaseCompleted, CompletePhase);
        noodlesPhase.Launch(machine);
    }

    public override void Clear()
    {
        EventManager.StopListening((int)TriggerAttributes.PhaseCompleted, CompletePhase);
        // Destroys this level's stove, made from the level prefab's in Execute.
        Destroy(phaseGameObject);
    }

    public override void Prepare(LevelData levelData)
    {
    }
}
