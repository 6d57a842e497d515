/*
 * Drives the noodle machine with simulated mouse presses and checks the noodle it extrudes, the
 * progress bar and the completion callback. Launch boots the player to the main scene and sets the
 * segment size on the data. It then hands the machine its data, its bar and its callback in that
 * order, starting it with the last. Both press tests build on Launch.
 */
using UnityEngine;
using Xunit;

public class NoodlesTests
{
    private static NoodlesMachine Launch(NoodleData data, PhaseProgressBar bar, System.Action onComplete)
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        // Set before SetNoodleData hands the data over, so the rings are built at this radius; the
        // vertex check in the first test compares every vertex against it.
        data.segmentRadius = 0.1f;
        data.segmentLenght = 0.2f;
        var machine = Object.Instantiate(KettleNoodleParts.NoodlesMachine());
        machine.SetNoodleData(data);
        machine.SetupProgressBar(bar);
        machine.Launch(onComplete);
        return machine;
    }

    [Fact]
    public void SqueezingBuildsTheNoodleRingsFromItsDataUntilTheDoughRunsOut()
    {
        var data = ScriptableObject.CreateInstance<NoodleData>();
        var bar = Object.Instantiate(KettleNoodleParts.ProgressBar());
        bool done = false;
        var machine = Launch(data, bar, () => done = true);

        // Holds button 2 for 30 frames, then releases and steps 2 more, so extrusion has stopped
        // before the chains are counted.
        Input.SetMouseButton(Vector3.zero, 2, true);
        Engine.Step(30);
        Input.SetMouseButton(Vector3.zero, 2, false);
        Engine.Step(2);
        var noodle = Object.FindObjectOfType<NoodlePhysic>();
        int chains = noodle.CountChain;
        Mesh mesh = noodle.GetComponent<MeshFilter>().mesh;
        Assert.InRange(chains, 2, 10);
        // Five vertices a ring, one ring a chain: with 4 chains the mesh has 20 vertices, and
        // vertex v belongs to the ring of chain v / 5.
        Assert.Equal(5 * chains, mesh.vertexCount);
        for (int v = 0; v < mesh.vertexCount; v++)
            Assert.Equal(data.segmentRadius, Vector3.Distance(noodle.transform.TransformPoint(mesh.vertices[v]), noodle.chains[v / 5].transform.position), 3);
        // Each ring but the last is joined to the next by two triangles a vertex.
        Assert.Equal(6 * 5 * (chains - 1), mesh.triangles.Length);
        // Every index must fall inside the vertex array; with 4 chains there are 6 * 5 * 3 = 90
        // indices.
        Assert.All(mesh.triangles, index => Assert.InRange(index, 0, mesh.vertexCount - 1));
        // After the release, 30 more frames must add no chain, and the bar must sit between 0.2
        // and 0.3.
        Engine.Step(30);
        Assert.Equal(chains, noodle.CountChain);
        Assert.InRange(bar.FillAmount, 0.2f, 0.3f);

        Input.SetMouseButton(Vector3.zero, 2, true);
        // A new held press must run the dough out: the callback fires within 300 frames and the
        // filler ends empty.
        Assert.True(Engine.StepUntil(() => done, 300));
        Assert.Equal(0f, machine.Filler.fillAmount);
    }

    [Fact]
    public void EveryReleaseStopsTheSqueezing()
    {
        Launch(ScriptableObject.CreateInstance<NoodleData>(), Object.Instantiate(KettleNoodleParts.ProgressBar()), () => { });
        var noodle = Object.FindObjectOfType<NoodlePhysic>();
        // Two press-and-release rounds, so the stop is checked on the second release as well as
        // the first.
        for (int press = 0; press < 2; press++)
        {
            Input.SetMouseButton(Vector3.zero, 2, true);
            Engine.Step(10);
            Input.SetMouseButton(Vector3.zero, 2, false);
            Engine.Step(2);
            int chains = noodle.CountChain;
            Engine.Step(20);
            Assert.Equal(chains, noodle.CountChain);
        }
    }

    [Fact]
    public void NoodlesJobSqueezesTheDoughOutInTheLevelAndTheWokFollows() => Assert.True(Jobs.Noodles());
}
