/*
 * Launches the kettle phase on its own, with a callback that sets completed, and drives it with
 * the mouse once the progress bar starts counting. The tests check how far holding fills the
 * kettle and that the bar trails it. They also check that the phase completes after release with
 * the kettle rising away, and that a press during the camera drop changes nothing.
 */
using UnityEngine;
using Xunit;

public class KettleTests
{
    private bool completed;

    private PhaseProgressBar LaunchUntilTheBarCounts()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        KettleNoodleParts.KettlePhase().Launch(() => completed = true);
        var bar = Object.FindObjectOfType<PhaseProgressBar>();
        Assert.True(Engine.StepUntil(() => bar.IsProgress, 600));
        return bar;
    }

    [Fact]
    public void HoldingPoursIntoTheBarAndReleasingCompletesThePhase()
    {
        var bar = LaunchUntilTheBarCounts();
        var kettle = Object.FindObjectOfType<Kettle>();
        Input.SetMouse(Vector3.zero, true);
        Engine.Step(20);
        // Twenty held frames fill the kettle to between 0.15 and 0.25; after release the bar
        // reaches at least 0.25 but never passes the kettle.
        Assert.InRange(kettle.FillAmount, 0.15f, 0.25f);
        Input.SetMouse(Vector3.zero, false);
        Engine.Step(20);
        Assert.InRange(bar.FillAmount, 0.25f, kettle.FillAmount);
        Assert.False(completed);

        Assert.True(Engine.StepUntil(() => completed, 300));
        Assert.InRange(kettle.FillAmount, 0.7f, 0.85f);
        float y = kettle.transform.position.y;
        Engine.Step(60);
        Assert.True(kettle.transform.position.y > y + 2f);
    }

    [Fact]
    public void APressDuringTheCameraDropDoesNothing()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        KettleNoodleParts.KettlePhase().Launch(() => completed = true);
        Input.SetMouse(Vector3.zero, true);
        Engine.Step(90);
        Assert.Empty(Engine.Exceptions);
        Assert.Equal(0f, Object.FindObjectOfType<Kettle>().FillAmount);
    }

    [Fact]
    public void KettleJobPoursToTheOverheatInTheSoupsLevelAndItsWokIsMadeAtTheSoup() => Assert.True(Jobs.Kettle());
}
