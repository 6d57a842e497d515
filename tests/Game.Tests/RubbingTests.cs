using UnityEngine;
using Xunit;

public class RubbingTests
{
    private bool completed;

    private Grater Launch()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var data = RubbingParts.Data();
        data.Completed = () => completed = true;
        data.Prepare(null);
        data.Execute();
        return Object.FindObjectOfType<Grater>();
    }

    [Fact]
    public void RubbingTheFoodAwayDropsItsPiecesAndCompletesWithTheirCount()
    {
        Rubbing.Food food = Launch().CurrentFood;
        Assert.Equal(Vector3.zero, food.transform.localPosition + food.InCutPosLocal);
        Jobs.RubbingDrag(food, 10);
        Assert.True(food.IsCutted);
        Assert.True(Engine.StepUntil(() => completed, 600));
        Assert.True(food.PieceCount > 0);
        Assert.Equal(food.PieceCount, Object.FindObjectOfType<RubbingOrder>().GetResult());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFoodHeldStillOnTheGraterGivesNoPieces()
    {
        Rubbing.Food food = Launch().CurrentFood;
        Engine.Step(120);
        Assert.Equal(0, food.PieceCount);
        Assert.False(food.IsCutted);
        Assert.False(completed);
    }
}
