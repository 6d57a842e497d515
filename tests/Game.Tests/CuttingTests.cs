/*
 * Runs the cutting job and passes only when it reports success.
 */
using Xunit;

public class CuttingTests
{
    [Fact]
    public void TapsCutTheRolledRollIntoThePiecesOfItsKnifePathWhichGoOnWithTheDish() => Assert.True(Jobs.Cutting());
}
