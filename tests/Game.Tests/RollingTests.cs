using UnityEngine;
using Xunit;

public class RollingTests
{
    [Fact]
    public void AFingerOnTheLeftSteersTheRollOverTheLayersUntilThePhaseCompletes()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        bool completed = false;
        var phase = RollingParts.Launch(() => completed = true);
        Transform roll = phase.PlayerRoll.transform;
        var touch = new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Stationary };
        Input.SetTouches(touch);
        Engine.Step(10);
        Assert.True(roll.position.z < 2.5f && Mathf.Abs(roll.position.y - 0.3f) < 0.01f);

        Assert.True(Engine.StepUntil(() => { Input.SetTouches(touch); return completed; }, 600));
        Assert.True(phase.PlayerRoll.TotalLenghtBadSurfaces > 0f);
        Assert.True(phase.PlayerRoll.Mover.IsRollStoped);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheRollingTutorialSlowsTheTimeUntilAFingerTapsTheScreen()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        PlayerData.Instance.tutorials.Value.isShowedRolling = false;
        var phase = RollingParts.Phase(ComplexSurface.IngredientTypes.Salmon);
        phase.Prepare(ScriptableObject.CreateInstance<LevelData>());
        phase.Execute();
        Engine.Step(200);
        Assert.Equal(0.4f, Time.timeScale);

        Input.SetTouches(new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Began });
        Engine.Step();
        Input.SetTouches(new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Ended });
        Engine.Step(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerData.Instance.tutorials.Value.isShowedRolling);
    }
}
