using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The rolling's side of the scene: the player's and the levels' holders, and the HUD parts the
    /// rolling shows (the multiplier chain, the level's progress, hidden until a rolling starts, the
    /// tutorial).
    /// </summary>
    private static void PartRolling()
    {
        var player = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        player.cameraHelper = new GameObject("CameraHelper").AddComponent<CameraHelper>();
        player.lookTarget = new GameObject("LookTarget").transform;
        new GameObject("LevelManager").AddComponent<LevelManager>().levelObjectHolder = new GameObject("LevelObjectHolder").transform;
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        Inspector.Set(ui, "chain", new GameObject("WidgetXBoost", typeof(RectTransform)).AddComponent<WidgetXBoost>());
        var progress = Object.Instantiate(KettleNoodleParts.ProgressBar());
        progress.gameObject.SetActive(false);
        Inspector.Set(ui, "progress", progress);
        Inspector.Set(ui, "tutorialCanvas", new GameObject("TutorialCanvas").AddComponent<TutorialCanvas>());
    }
}
