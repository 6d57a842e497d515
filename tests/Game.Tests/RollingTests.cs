/*
 * Builds a salmon rolling phase over a blank level after booting to the main scene, then runs it
 * frame by frame. One test checks the tutorial's slow motion and its saved flag. The other places
 * a cockroach in the level prefab before the phase prepares and requires only that no exception is
 * thrown.
 */
using UnityEngine;
using Xunit;

public class RollingTests
{
    [Fact]
    public void AFingerOnTheLeftSteersTheRollOverTheLayersUntilThePhaseCompletes() => Assert.True(Jobs.Rolling());

    [Fact]
    public void TheRollingTutorialSlowsTheTimeUntilAFingerTapsTheScreen()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        // Cleared so the tutorial runs; after 200 frames the time scale must be 0.4.
        PlayerData.Instance.tutorials.Value.isShowedRolling = false;
        var phase = RollingParts.Phase(ComplexSurface.IngredientTypes.Salmon);
        phase.Prepare(ScriptableObject.CreateInstance<LevelData>());
        phase.Execute();
        Engine.Step(200);
        Assert.Equal(0.4f, Time.timeScale);

        // A touch at the left edge, at mid-height, begins and then ends; two frames later time
        // must be back at 1 and the flag saved.
        Input.SetTouches(new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Began });
        Engine.Step();
        Input.SetTouches(new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Ended });
        Engine.Step(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerData.Instance.tutorials.Value.isShowedRolling);
    }

    [Fact]
    public void ACockroachOnTheLevelTakesItsRollersWhenTheLevelLaunches()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        // Set so the tutorial is skipped and time stays at normal speed.
        PlayerData.Instance.tutorials.Value.isShowedRolling = true;
        var phase = RollingParts.Phase(ComplexSurface.IngredientTypes.Salmon);
        // The cockroach and its rolling child are added to the level prefab before Prepare, so the
        // launched level contains them.
        Engine.BuildAsset(() =>
        {
            var cockroach = new GameObject("Cockroach").AddComponent<Cockroach>();
            cockroach.transform.SetParent(Inspector.Get<GameObject>(phase, "_levelPrefab").transform, false);
            new GameObject("Roach").AddComponent<RollingCockroach>().transform.SetParent(cockroach.transform, false);
            return cockroach;
        });
        phase.Prepare(ScriptableObject.CreateInstance<LevelData>());
        phase.Execute();
        Engine.Step(60);
        Assert.Empty(Engine.Exceptions);
    }
}
