using System.Linq;
using UnityEngine;
using Xunit;

public class NigiriTests
{
    [Fact]
    public void TheExtrudedTubeLaysLinksUpToItsCapAndTrimsThemWhenTheLastIsPulledOff()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        var root = new GameObject("Level").transform;
        var extruder = NigiriWokParts.Extruder(NigiriWokParts.RiceShapeData());
        extruder.Extrude(root, true);
        ExtrudedTube tube = extruder.currentTube;
        for (int i = 0; i < 30; i++)
        {
            extruder.transform.position += Vector3.forward * 0.05f;
            Engine.Step();
        }

        var links = tube.chains.Select(chain => chain.transform).Distinct().ToList();
        Assert.Equal(5, links.Count);
        for (int i = 0; i < links.Count; i++)
        {
            Assert.Same(root, links[i].parent);
            Assert.Equal(0.1f * (i + 1), links[i].position.z, 3);
            Assert.Equal(0f, Vector3.Distance(new Vector3(0.5f, 0.5f, 0.1f), links[i].localScale), 4);
        }
        Assert.Equal(tube.chains.Count, extruder.currentTube.shapeData.FirstShape.counts);
        extruder.Extrude(root, false);
        Assert.Equal(1f, extruder.lastFitPosition);

        links[4].position += Vector3.down * 0.5f;
        Engine.Step();
        Assert.All(links, link => Assert.Null(link.parent));
        Assert.All(links.Take(4), link => Assert.True(link.position.y < 0f));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "RiceEnd(Clone)");
        // Trimmed links go on falling while the tube runs.
        float y = links[0].position.y;
        Engine.Step(5);
        Assert.True(links[0].position.y < y);
        Assert.Empty(Engine.Exceptions);
    }
}
