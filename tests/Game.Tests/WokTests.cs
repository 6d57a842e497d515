/*
 * Builds the wok transformer on its own, launches it, and drives a mouse press and drag. It checks
 * that the transformed event fires exactly once and that the transformer disables itself. It also
 * checks that the borders bend and that the cap ends at 100 degrees about x.
 */
using UnityEngine;
using Xunit;

public class WokTests
{
    [Fact]
    public void PressingAndHoldingOnTheWokClosesItOnce()
    {
        Engine.Reset();
        var transformer = NigiriWokParts.WokTransformer();
        int transformed = 0;
        transformer.OnWokTransformed += () => transformed++;
        transformer.LaunchTransformer();
        // With no input for 60 frames, it stays enabled and the event has not fired.
        Engine.Step(60);
        Assert.True(transformer.enabled);
        Assert.Equal(0, transformed);

        Input.SetMouse(new Vector3(100f, 100f, 0f), true);
        Engine.Step();
        // The held mouse is dragged 200 pixels right; the event must fire within 60 frames, and
        // holding 10 more frames and then releasing must not fire it again.
        Input.SetMouse(new Vector3(300f, 120f, 0f), true);
        Assert.True(Engine.StepUntil(() => transformed > 0, 60));
        Engine.Step(10);
        Input.SetMouse(new Vector3(300f, 120f, 0f), false);
        Engine.Step(10);

        Assert.Equal(1, transformed);
        Assert.False(transformer.enabled);
        // Each border has turned at least 55% of the way to its target (80 degrees).
        foreach (var border in transformer.GetComponentsInChildren<WokIK>())
            Assert.InRange(border.bones[0].bone.localEulerAngles.z, 44f, 80.01f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(100f, 0f, 0f), transformer.transform.Find("Cap0").localRotation), 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WokJobClosesTheWokWithASwipeAndServesTheOrderedNoodlesEndingTheLevel() => Assert.True(Jobs.Wok());
}
