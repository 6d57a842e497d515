/*
 * Plays the decoration phase of a level started with the Kek item owned, moving shakers with the
 * press, move and release helpers. A shaker counts as in hand once the phase's DecoratorMover is
 * enabled, and CurrentDecorator is the shaker it holds. The tests check the drag radius, the
 * return to the slot, taking another shaker from the box and the box size. They also check that
 * without Kek the phase completes at once, and each ends with no engine exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationTests
{
    private bool completed;

    private DecorationPhaseData data;

    private DecoratorMover LaunchUntilAShakerIsInHand()
    {
        data = Jobs.StartLevelWith<DecorationPhaseData>(() => Inventory.Item.References.Kek.Buyed = true);
        // The mover is found with inactive children included, since it is still disabled when the
        // phase starts.
        var mover = Object.FindObjectOfType<DecorationPhase>().GetComponentInChildren<DecoratorMover>(true);
        // Waits at most 120 frames, so the test fails instead of hanging if no shaker reaches the
        // hand.
        Assert.True(Engine.StepUntil(() => mover.enabled, 120));
        return mover;
    }

    [Fact]
    public void TheMoverDragsTheShakerWithinItsRadiusAndReturnsItToItsSlot()
    {
        var mover = LaunchUntilAShakerIsInHand();
        Decorator shaker = mover.CurrentDecorator;
        Vector3 slot = shaker.RotationTarget.position;

        Jobs.DecorationPress(slot);
        Jobs.DecorationMove(slot, slot + new Vector3(0f, 0f, 2f), 10);
        // Distances are measured from the slot to two decimals: a drag of 2 stays at 2, while
        // drags of 8 and 3.5 both stop at 3, the radius the shaker is held within.
        Assert.Equal(2f, Vector3.Distance(slot, shaker.transform.position), 2);
        Jobs.DecorationMove(slot, slot + new Vector3(0f, 0f, 8f), 10);
        Assert.Equal(3f, Vector3.Distance(slot, shaker.transform.position), 2);
        Jobs.DecorationMove(slot, slot + new Vector3(0f, 0f, 3.5f), 10);
        Assert.Equal(3f, Vector3.Distance(slot, shaker.transform.position), 2);

        // Release disables the mover at once; the shaker then reparents to its slot and lands
        // there at unit scale, and the phase moves on within 600 frames.
        Jobs.DecorationRelease(slot);
        Assert.False(mover.enabled);
        Assert.True(Engine.StepUntil(() => shaker.transform.parent == shaker.RotationTarget, 120));
        Assert.Equal(slot, shaker.transform.position);
        Assert.Equal(Vector3.one, shaker.transform.localScale);
        Assert.True(Engine.StepUntil(() => GameCycle.Instance.CurrentGamePhase != data, 600));
        Assert.True(DecoratorMover.runFast);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AShakerTakenAfterOneIsPutBackShowsInTheHandAndTheDecorationEndsOnce()
    {
        var mover = LaunchUntilAShakerIsInHand();
        int level = PlayerData.Instance.level;
        Decorator first = mover.CurrentDecorator;
        Vector3 slot = first.RotationTarget.position;
        Jobs.DecorationPress(slot);
        Jobs.DecorationRelease(slot);
        Assert.True(Engine.StepUntil(() => first.transform.parent == first.RotationTarget, 120));
        Decorator other = Object.FindObjectsOfType<SprinkleDecorator>().First(d => d != first);
        Jobs.DecorationPress(other.transform.position);
        Jobs.DecorationRelease(other.transform.position);
        Assert.True(Engine.StepUntil(() => mover.enabled, 60));
        Assert.Same(other, mover.CurrentDecorator);
        Assert.Equal(Vector3.one, other.transform.lossyScale);
        Jobs.DecorationPress(other.transform.position);
        Jobs.DecorationRelease(other.transform.position);
        // Pressing the held shaker ends the decoration; after 1500 frames the level must have
        // risen by exactly one, so the phase did not end twice.
        Engine.Step(1500);
        Assert.Equal(level + 1, PlayerData.Instance.level);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABoxOfFewerThanSixShakersHoldsThemAll()
    {
        Jobs.StartLevelWith<DecorationPhaseData>(() =>
        {
            Inventory.Item.References.Kek.Buyed = true;
            var level = GameResources.Instance.levels.First(l => l.LevelStages[0] is DecorationPhaseData);
            // Gives the first decoration level three shakers before the level is built; the scene
            // then holds four SprinkleDecorator objects.
            Inspector.Set(level.LevelStages[0], "commonDecorators", Enumerable.Range(0, 3).Select(i => DecorationParts.Shaker("Shaker" + i)).ToList());
        });
        var mover = Object.FindObjectOfType<DecorationPhase>().GetComponentInChildren<DecoratorMover>(true);
        Assert.True(Engine.StepUntil(() => mover.enabled, 120));
        Assert.Equal(4, Object.FindObjectsOfType<SprinkleDecorator>().Length);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithoutTheKekItemTheDecorationIsDoneAtOnce()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var data = Jobs.DecorationData();
        // No frame is stepped after Execute, so the phase must report completion inside the call.
        data.Completed = () => completed = true;
        data.Execute();
        Assert.True(completed);
        Assert.Null(Object.FindObjectOfType<DecorationPhase>());
    }

    [Fact]
    public void APressOnAnotherShakerInTheBoxTakesItIntoTheHand()
    {
        var mover = LaunchUntilAShakerIsInHand();
        Decorator first = mover.CurrentDecorator;
        Decorator other = Object.FindObjectsOfType<SprinkleDecorator>().First(d => d != first);
        Vector3 slot = other.transform.position;
        Jobs.DecorationPress(slot);
        Jobs.DecorationRelease(slot);
        Assert.Same(other, mover.CurrentDecorator);
        // Checked before any frame runs: the pressed shaker is already current and parented to the
        // mover.
        Assert.Same(mover.transform, other.transform.parent);
        Assert.True(Engine.StepUntil(() => mover.enabled, 60));
        Assert.Equal(slot, other.transform.position);
        Assert.Empty(Engine.Exceptions);
    }
}
