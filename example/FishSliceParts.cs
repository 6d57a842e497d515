using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The assets of the fish slicing, as the project holds them in Unity: the level of slices, the
/// knife, the slice player with its grabber, and the phase that runs them.
/// </summary>
public static class FishSliceParts
{
    /// <summary>
    /// The level: three slices in a row along z, each with one cut line, and the finish; it gives
    /// the mouse to the slice player as touches while it is out.
    /// </summary>
    public static GameObject Level() => Engine.BuildAsset(() =>
    {
        var material = new Material((Shader)null) { name = "Salmon", color = new Color(1f, 0.5f, 0.4f) };
        var cutLine = new GameObject("CutLine", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<SliceLine>();
        cutLine.sizeY = 0.1f;
        cutLine.sizeZ = 0.05f;
        Inspector.Set(cutLine, "particle", Child(cutLine.gameObject, "Split").AddComponent<ParticleSystem>());
        var level = new GameObject("FishSliceLevel").AddComponent<FishSliceLevel>();
        level.gameObject.AddComponent<MoveMouseGiver>();
        level.additionalFormula = 0.5f;
        for (int i = 0; i < 3; i++)
        {
            var slice = Child(level.gameObject, "Slice" + i);
            slice.transform.localPosition = new Vector3(0f, 0f, 20f + 10f * i);
            slice.AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 4f);
            slice.AddComponent<MeshRenderer>().sharedMaterial = material;
            var s = slice.AddComponent<Slice>();
            Inspector.Set(s, "countSegments", 8);
            Inspector.Set(s, "width", 2f);
            Inspector.Set(s, "height", 0.5f);
            Inspector.Set(s, "curve", AnimationCurve.Linear(0f, 0f, 1f, 0f));
            Inspector.Set(s, "linePrefab", cutLine.gameObject);
            Inspector.Set(s, "lines", new List<Slice.Line> { new Slice.Line() });
            Inspector.Set(s, "pointsA", new List<Vector3>());
            Inspector.Set(s, "pointsB", new List<Vector3>());
        }
        // The finish takes its points before the level is raised: a line across the knife's heights,
        // past the last slice.
        var finish = new GameObject("Finish").AddComponent<FinishLine>();
        finish.transform.SetParent(level.transform, false);
        for (int y = 20; y <= 80; y++)
            Child(finish.gameObject, "Point").transform.localPosition = new Vector3(0f, y * 0.5f, 60f);
        var obstacle = Child(level.gameObject, "Obstacle").AddComponent<SliceObstacle>();
        obstacle.transform.localPosition = new Vector3(1f, -12f, 25f);
        Inspector.Set(obstacle, "_smoothTimeToTarget", 0.1f);
        Inspector.Set(obstacle, "_deathParticlePrefab", new GameObject("Death"));
        // The obstacle's animation jumps at the knife's line a second after it comes.
        var jump = new AnimationClip { name = "Jump", length = 2f, events = new[] { new AnimationEvent { time = 1f, functionName = "OnTheKnife" } } };
        var animator = obstacle.gameObject.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { jump } };
        Inspector.Set(obstacle, "_animator", animator);
        foreach (var (marker, y) in new[] { ("_minY", -11f), ("_maxY", -2f), ("_minZ", -9f), ("_maxZ", -9f) })
        {
            var point = Child(level.gameObject, marker).transform;
            point.localPosition = new Vector3(1f, y, 25f);
            Inspector.Set(obstacle, marker, point);
        }
        return level.gameObject;
    });

    /// <summary>The slicing's phase data: the level of slices, the slice player's own knife.</summary>
    public static FishSlicePhaseData Data()
    {
        var data = ScriptableObject.CreateInstance<FishSlicePhaseData>();
        Inspector.Set(data, "level", Level());
        return data;
    }

    /// <summary>
    /// The phase as the scene holds it: the slice player above the board, its eye looking down past
    /// the knife at the raised level.
    /// </summary>
    public static FishSlicePhase Phase()
    {
        var material = new Material((Shader)null);
        var eye = new GameObject("EyeAnchor", typeof(Camera));
        eye.transform.position = new Vector3(0f, 20f, -20f);
        eye.transform.LookAt(new Vector3(0f, 40f, 20f));
        var player = new GameObject("SlicePlayer");
        player.transform.position = new Vector3(0f, 30f, 0f);
        var graber = Child(player, "SliceGraber").AddComponent<SliceGraber>();
        Inspector.Set(graber, "wordLabel", Child(graber.gameObject, "Word").AddComponent<TMPro.TextMeshPro>());
        graber.visual = Child(graber.gameObject, "Visual").AddComponent<SliceVisual>();
        var plane = Child(graber.visual.gameObject, "Plane");
        plane.AddComponent<MeshFilter>();
        plane.AddComponent<MeshRenderer>().sharedMaterials = new[] { material };
        var render = plane.AddComponent<SliceRender>();
        foreach (var side in new[] { "rightLeft", "topBottom", "frontBack" })
            Inspector.Set(render, side, new SliceRender.Side { material = material });
        graber.visual.visualLine = new VisualLine { visualPlane = render };
        var slicePlayer = player.AddComponent<SlicePlayer>();
        Inspector.Set(slicePlayer, "knifeRoot", Child(player, "KnifeRoot").transform);
        Inspector.Set(slicePlayer, "minY", 10f);
        Inspector.Set(slicePlayer, "maxY", 40f);
        Inspector.Set(slicePlayer, "moveYSpeed", 3f);
        Inspector.Set(slicePlayer, "diveMaxZVelocity", 20f);
        Inspector.Set(slicePlayer, "sliceGraber", graber);
        Inspector.Set(slicePlayer, "eyeAnchor", eye.GetComponent<Camera>());
        Inspector.Set(slicePlayer, "counterLabel", Child(player, "Counter").AddComponent<TMPro.TextMeshPro>());
        Inspector.Set(slicePlayer, "defaultKnifePrefab", Knife());
        foreach (var sound in new[] { "timerSfx", "slicedSfx" })
            Inspector.Set(slicePlayer, sound, ScriptableObject.CreateInstance<SoundEffect>());
        Inspector.Set(slicePlayer, "bestWords", new[] { "Perfect!" });
        Inspector.Set(slicePlayer, "goodWords", new[] { "Good" });
        slicePlayer.effects = Child(player, "Effects");
        var obstacles = Child(player, "Obstacles").AddComponent<ObstaclesManager>();
        Inspector.Set(obstacles, "strategyTargets", new[] { 1 });
        Inspector.Set(slicePlayer, "obstaclesManager", obstacles);
        Inspector.Set(slicePlayer, "downwardsKnife", Child(player, "DownwardsKnife").transform);
        Inspector.Set(slicePlayer, "upwardsKnife", Child(player, "UpwardsKnife").transform);
        var phase = new GameObject(nameof(FishSlicePhase)).AddComponent<FishSlicePhase>();
        Inspector.Set(phase, "player", slicePlayer);
        Inspector.Set(phase, "_phaseProgressBarPrefab", KettleNoodleParts.ProgressBar());
        return phase;
    }

    /// <summary>The fish knife, sparking while it cuts.</summary>
    public static GameObject Knife() => Engine.BuildAsset(() =>
    {
        var knife = new GameObject("FishKnife").AddComponent<SliceKnife>();
        Inspector.Set(knife, "sparks", Child(knife.gameObject, "Sparks").AddComponent<ParticleSystem>());
        foreach (var sound in new[] { "cutSfx", "endCutSfx", "cutInitSfx" })
            Inspector.Set(knife, sound, ScriptableObject.CreateInstance<SoundEffect>());
        return knife.gameObject;
    });

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
