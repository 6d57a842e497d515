using System.Linq;
using UnityEngine;
using Xunit;

public class ServingTests
{
    [Fact]
    public void EachSliceSauceLandsOnItsPlaceOfTheDishThenTheShapeShows()
    {
        Jobs.StartLevelWith<RollingPhaseData>();
        var data = Jobs.PlayUntil<RollsSurvingPhaseData>();
        var slices = GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container.ToList();
        var phase = data.RollsSurvingPhase;
        FinishDish dish = phase.FinishDish;
        var shape = dish.transform.Find("Shape").gameObject;
        Engine.Step(20);
        Assert.False(shape.activeSelf);

        Assert.True(Engine.StepUntil(() => shape.activeSelf, 300));
        var splashes = dish.transform.Cast<Transform>().Where(t => t.name.StartsWith("SauceSplash")).ToList();
        Assert.Equal(4, splashes.Count);
        Assert.All(splashes.Zip(new[] { dish.Base.position, dish.Sauce.position, dish.Salad.position, dish.Kjotleta.position }), p => Assert.True(p.First.position == p.Second));
        Assert.All(phase.GetComponent<SouceSurving>().Souces.Take(4), s => Assert.Equal(dish.transform, s.Owner));
        Assert.All(slices, s => Assert.True(s == null));
        Assert.True(Jobs.CycleMovesOn(data));
    }
}
