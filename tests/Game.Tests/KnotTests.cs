using System.Linq;
using UnityEngine;
using Xunit;

public class KnotTests
{
    [Fact]
    public void DraggingTheKnifeAcrossALaunchedSliceBuildsTheCutSliceMesh()
    {
        Jobs.StartLevelWith<FishCleaningPhaseData>();
        Assert.NotNull(Jobs.PlayUntil<FishSlicePhaseData>());
        var phase = Object.FindObjectOfType<FishSlicePhase>();
        Engine.Step(300);

        Input.SetMouse(new Vector3(100f, 100f, 0f), true);
        for (int i = 0; i < 20; i++)
        {
            Engine.Step();
            Input.SetMouse(new Vector3(100f, 105f + 5f * i, 0f), true);
        }
        Slice slice = phase.SlicePlayer.CurrentSlice;
        Assert.NotNull(slice);
        Assert.Contains(slice.Grabber, phase.SlicePlayer.SliceGrabers);
        Input.SetMouse(new Vector3(100f, 200f, 0f), false);
        Engine.Step(30);

        Assert.True(slice.IsSelected);
        Assert.Equal(100, slice.GetResult());
        Mesh mesh = slice.Visual.visualLine.visualPlane.GetComponent<MeshFilter>().mesh;
        // Four quads of the cut surface before the 24 corners of the slice's walls.
        Assert.Equal(16 + 24, mesh.vertexCount);
        // The four quads' triangles are drawn over the quads' own 16 vertices, and every vertex has its uv.
        Assert.Equal(Enumerable.Range(0, 16), mesh.triangles.Take(4 * 6).Distinct().OrderBy(x => x));
        Assert.Equal(mesh.vertexCount, mesh.uv.Length);
        Assert.Empty(Engine.Exceptions);
    }
}

public class RollingKnotTests
{
    [Fact]
    public void RollingOverTheLayersRollsThemUpIntoTheOrderAndCompletesThePhase()
    {
        // The level of a salmon and a cucumber layer, its rolling's tutorial seen.
        var phase = Jobs.StartLevelWith<RollingPhaseData>(() => PlayerData.Instance.tutorials.Value.isShowedRolling = true, "Spiced roll");
        Engine.Step(2);

        // A finger held on the left steers the roll along the level, across both layers and off their end.
        var finger = new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Stationary };
        Engine.StepUntil(() => { Input.SetTouches(finger); return GameCycle.Instance.CurrentGamePhase != phase; }, 600);
        Input.SetTouches();

        Assert.NotSame(phase, GameCycle.Instance.CurrentGamePhase);
        var layers = phase.LevelObject.Surfaces;
        Assert.All(layers, x => Assert.False(x.IsOpen));
        // The order counts the whole length of every layer rolled in: two of 4 each.
        Assert.Equal(8, phase.RollOrder.GetResult());
        Assert.Equal((int)(layers[0].Lenght + layers[1].Lenght), phase.RollOrder.GetResult());
        Assert.True(phase.PlayerRoll.TotalLenghtGoodSurfaces > 0f);
        Assert.Empty(Engine.Exceptions);
    }
}
