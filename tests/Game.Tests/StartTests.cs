/*
 * Checks start-up: the loading bar eases toward its fill and the main scene loads. It also checks
 * that the singleton returns the scene object even before Awake and runs Setup once, and it tests
 * the Remap extension. Parallel runs are off for the assembly, so tests sharing the static engine,
 * input and player state run one at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void GameInitLoadsMainAndTheBarEasesTowardFill()
    {
        GameInit init = Player.Boot();
        var bar = Inspector.Get<RectTransform>(init, "loadingBar");
        init.Fill(1f);
        Engine.Step(10);
        // Ten frames after Fill(1), the bar must be between 0.1 and 0.99: eased toward full, not
        // jumped to it.
        float x = bar.localScale.x;
        Assert.InRange(x, 0.1f, 0.99f);
        Assert.True(Player.RunUntilMain());
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Counts Setup calls so the test can show Setup runs once over three frames.
    /// </summary>
    private class Counter : Singleton<Counter>
    {
        public int setups;
        protected override void Setup() => setups++;
    }

    [Fact]
    public void SingletonIsTheSceneObjectAndSetupRunsOnce()
    {
        Engine.Reset();
        Counter made = null, beforeAwake = null;
        SceneManager.RegisterScene("S", () =>
        {
            made = new GameObject("c").AddComponent<Counter>();
            // Read inside the scene build, before the component's Awake has run.
            beforeAwake = Counter.Instance;
        });
        SceneManager.LoadScene("S");
        Assert.Same(made, beforeAwake);
        Assert.Same(made, Counter.Instance);
        Engine.Step(3);
        Assert.Equal(1, made.setups);
    }
}

public class RemapTests
{
    [Fact]
    public void RemapMapsOneRangeOntoAnother()
    {
        // 0.5 on 0..1 maps to 15 on 10..20; 4 is the middle of 2..6, so on the reversed range
        // 1..-1 it maps to 0.
        Assert.Equal(15f, 0.5f.Remap(0f, 1f, 10f, 20f), 3);
        Assert.Equal(0f, 4f.Remap(2f, 6f, 1f, -1f), 3);
    }
}
