using UnityEngine;
using Xunit;

public class RubbingTests
{
    [Fact]
    public void AFoodHeldStillOnTheGraterGivesNoPieces()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        bool completed = false;
        var data = RubbingParts.Data();
        data.Completed = () => completed = true;
        data.Prepare(null);
        data.Execute();
        Rubbing.Food food = Object.FindObjectOfType<Grater>().CurrentFood;
        Engine.Step(120);
        Assert.Equal(Vector3.zero, food.transform.localPosition + food.InCutPosLocal);
        Assert.Equal(0, food.PieceCount);
        Assert.False(food.IsCutted);
        Assert.False(completed);
        Assert.Empty(Engine.Exceptions);
    }
}
