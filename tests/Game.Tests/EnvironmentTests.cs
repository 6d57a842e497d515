/*
 * Builds an Environment by hand on a booted main scene, using level data whose wall and table are
 * single test assets tinted with the given colour. It then checks the grid of parts Prepare lays
 * out and the colour change DoColorA makes.
 */
using UnityEngine;
using Xunit;

public class EnvironmentTests
{
    private static Environment Prepare(Color colorA)
    {
        Player.Boot();
        Assert.True(Player.RunUntilMain());
        // Each part is built through Engine.BuildAsset with an EnvironmentObject and a renderer
        // whose material colour is colorA.
        GameObject Part(string name) => Engine.BuildAsset(() =>
        {
            var go = new GameObject(name);
            go.AddComponent<EnvironmentObject>();
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { color = colorA };
            return go;
        });
        var data = ScriptableObject.CreateInstance<EnvironmentData>();
        data.regualrWall = new[] { Part("Wall") };
        data.regularTable = new[] { Part("Table") };
        // Set on the current level so that Prepare reads this data.
        GameManager.Instance.CurrentLevelData.environmentData = data;
        Environment environment = null;
        Engine.Build(() =>
        {
            environment = new GameObject("Environment").AddComponent<Environment>();
            Inspector.Set(environment, "gridScale", new Vector2(10f, 4f));
            Inspector.Set(environment, "defaultColorA", colorA);
        });
        environment.Prepare();
        return environment;
    }

    [Fact]
    public void PrepareBuildsTheLevelsWallWithATableBelowAndFourAboveOnTheGrid()
    {
        var environment = Prepare(Color.white);
        Assert.Equal(6, environment.Parts.Count);
        Assert.StartsWith("Wall", environment.FindPart(Vector3Int.zero).name);
        Assert.StartsWith("Table", environment.FindPart(new Vector3Int(0, -1, 0)).name);
        Assert.Equal(new Vector3(0f, 9f, 0f), environment.FindPart(new Vector3Int(0, 3, 0)).transform.position);
    }

    [Fact]
    public void TheEnvironmentsColourATurnsToTheNewColour()
    {
        var environment = Prepare(Color.white);
        // The change spans 0.5 seconds; 60 stepped frames must cover it, after which both the
        // environment and the wall's shared material read red.
        environment.DoColorA(Color.red, 0.5f);
        Engine.Step(60);
        Assert.Equal(Color.red, environment.ColorA);
        Assert.Equal(Color.red, environment.FindPart(Vector3Int.zero).GetComponent<MeshRenderer>().sharedMaterial.color);
    }
}
