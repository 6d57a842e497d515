using System.Linq;
using UnityEngine;
using Xunit;

public class ServingTests
{
    [Fact]
    public void EachSliceSauceLandsOnItsPlaceOfTheDishThenTheShapeShows()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var roll = ServingParts.CutRoll(3);
        var slices = roll.GetComponentInChildren<SlicingSystem>().Container.ToList();
        GameManager.Instance.LastRollingDish = roll;
        var data = ServingParts.PhaseData();
        bool completed = false;
        data.Completed = () => completed = true;
        data.Prepare(ScriptableObject.CreateInstance<LevelData>());
        data.Execute();
        var phase = data.RollsSurvingPhase;
        FinishDish dish = phase.FinishDish;
        var shape = dish.transform.Find("Shape").gameObject;
        Engine.Step(20);
        Assert.False(shape.activeSelf);

        Assert.True(Engine.StepUntil(() => shape.activeSelf, 300));
        Assert.True(Engine.StepUntil(() => completed, 10));
        var splashes = dish.transform.Cast<Transform>().Where(t => t.name.StartsWith("SauceSplash")).ToList();
        Assert.Equal(new[] { dish.Base.position, dish.Sauce.position, dish.Salad.position }, splashes.Select(t => t.position));
        Assert.All(phase.GetComponent<SouceSurving>().Souces.Take(3), s => Assert.Equal(dish.transform, s.Owner));
        Assert.All(slices, s => Assert.True(s == null));
        Assert.Empty(Engine.Exceptions);
    }
}
