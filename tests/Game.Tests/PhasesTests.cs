using Xunit;

/// <summary>Each phase's job, run by the level cycle as the player plays it.</summary>
public class PhaseJobsTests
{
    [Fact]
    public void NigiriJobStopsTheRiceOnThePlateAndServesItsNigiri() => Assert.True(Jobs.Nigiri());

    [Fact]
    public void RubbingJobGratesTheFoodAwayAndCountsItsPieces() => Assert.True(Jobs.Rubbing());

    [Fact]
    public void SprinklingJobSprinklesEachRollAndPutsTheSpicesBack() => Assert.True(Jobs.Sprinkling());

    [Fact]
    public void DecorationJobDragsAShakerOverTheDishAndBack() => Assert.True(Jobs.Decoration());
}
