using UnityEngine;
using Xunit;

public class NoodlesTests
{
    [Fact]
    public void SqueezingBuildsTheNoodleRingsFromItsDataUntilTheDoughRunsOut()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var data = ScriptableObject.CreateInstance<NoodleData>();
        data.segmentRadius = 0.1f;
        data.segmentLenght = 0.2f;
        var machine = Object.Instantiate(KettleNoodleParts.NoodlesMachine());
        var bar = Object.Instantiate(KettleNoodleParts.ProgressBar());
        bool done = false;
        machine.SetNoodleData(data);
        machine.SetupProgressBar(bar);
        machine.Launch(() => done = true);

        Input.SetMouseButton(Vector3.zero, 2, true);
        Engine.Step(30);
        Input.SetMouseButton(Vector3.zero, 2, false);
        Engine.Step(2);
        var noodle = Object.FindObjectOfType<NoodlePhysic>();
        int chains = noodle.CountChain;
        Mesh mesh = noodle.GetComponent<MeshFilter>().mesh;
        Assert.InRange(chains, 2, 10);
        Assert.Equal(5 * chains, mesh.vertexCount);
        for (int v = 0; v < mesh.vertexCount; v++)
            Assert.Equal(data.segmentRadius, Vector3.Distance(noodle.transform.TransformPoint(mesh.vertices[v]), noodle.chains[v / 5].transform.position), 3);
        Engine.Step(30);
        Assert.Equal(chains, noodle.CountChain);
        Assert.InRange(bar.FillAmount, 0.2f, 0.3f);

        Input.SetMouseButton(Vector3.zero, 2, true);
        Assert.True(Engine.StepUntil(() => done, 300));
        Assert.Equal(0f, machine.Filler.fillAmount);
    }

    [Fact]
    public void NoodlesJobSqueezesTheDoughOutInTheLevelAndTheWokFollows() => Assert.True(Jobs.Noodles());
}
