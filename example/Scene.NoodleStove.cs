/*
 * Builds the noodle phase's level objects and the noodle machine's stand. It makes a LevelPrefab
 * whose stove holds the NoodlesPhase and its pot, a freezing box, a progress bar slot, a
 * LevelController pointing at the level, and a MachineMap with one UpgradeableMachine whose data
 * has a single level. The stove is deactivated only after the phase has been fully wired.
 */
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The level's objects the noodle phase takes: the stove (holding the NoodlesPhase and its pot of
    /// three materials) hidden until its phase, the freezing box, the progress bar's slot, and the
    /// kitchen's noodle machine at its first level.
    /// </summary>
    private static void PartNoodleStove()
    {
        var level = new GameObject("Level").AddComponent<LevelPrefab>();
        level.noodleStove = new GameObject("NoodleStove");
        var pot = new GameObject("Pot").AddComponent<MeshRenderer>();
        // The pot's renderer gets three material slots.
        pot.materials = new[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) };
        var phase = new GameObject("NoodlesPhase").AddComponent<NoodlesPhase>();
        // The stove holds the phase and the phase holds the pot; both are parented keeping their
        // local values.
        phase.transform.SetParent(level.noodleStove.transform, false);
        pot.transform.SetParent(phase.transform, false);
        Inspector.Set(phase, "mover", phase.gameObject.AddComponent<Mover>());
        Inspector.Set(phase, "defaultNoodlesMachinePrefab", KettleNoodleParts.NoodlesMachine().gameObject);
        Inspector.Set(phase, "_phaseProgressBarPrefab", KettleNoodleParts.ProgressBar());
        Inspector.Set(phase, "boundingSphereRadiusWok", 0.6f);
        level.noodleStove.SetActive(false);
        level.freezingBox = new GameObject("FreezingBox", typeof(FreezingBox));
        new GameObject("Frost", typeof(FreezingBoxController)).transform.SetParent(level.freezingBox.transform, false);
        level.progtressBarSlot = new GameObject("ProgressBarSlot", typeof(RectTransform));
        var controller = new GameObject("LevelController").AddComponent<LevelController>();
        Inspector.Set(controller, "levelPrefab", level);
        Inspector.Set(controller, "levelData", ScriptableObject.CreateInstance<LevelData>());

        var machines = new GameObject("MachineMap");
        var machine = new GameObject("NoodlesMachineStand").AddComponent<UpgradeableMachine>();
        machine.transform.SetParent(machines.transform, false);
        var data = ScriptableObject.CreateInstance<NoodlesMachineData>();
        // The machine type is stored as the int value of MechanicType.Noodles.
        data.machineType = (int)MechanicType.Noodles;
        // The data has one level: the stand itself is that level's prefab, with a smiles count of
        // 0. Both arrays are one element long.
        data.levelPrefabs = new[] { machine.gameObject };
        data.levelSmilesCount = new[] { 0 };
        machine.machineData = data;
        machines.AddComponent<MachineMap>();
    }
}
