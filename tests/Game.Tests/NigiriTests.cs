/*
 * Checks the rice extruder and the nigiri phase. Extruding starts a tube under a new Level root
 * and pushes the extruder 0.05 along z each frame. The tests check the tube's links, how they are
 * trimmed or let go, and the phase's taps, where Tap holds the mouse for one frame. Launch starts
 * at the nigiri phase and returns a check that turns true once the cycle has moved past it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NigiriTests
{
    /// <summary>Boots the game and extrudes rice along z for the given number of frames.</summary>
    private static ExtrudedTube Extruding(int frames, out Transform root, out Extruder extruder)
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        root = new GameObject("Level").transform;
        extruder = NigiriWokParts.Extruder(NigiriWokParts.RiceShapeData());
        extruder.Extrude(root, true);
        for (int i = 0; i < frames; i++)
        {
            extruder.transform.position += Vector3.forward * 0.05f;
            Engine.Step();
        }
        return extruder.currentTube;
    }

    [Fact]
    public void TheExtrudedTubeLaysLinksUpToItsCapAndTrimsThemWhenTheLastIsPulledOff()
    {
        ExtrudedTube tube = Extruding(30, out Transform root, out var extruder);

        // Thirty frames move the extruder 1.5 units, laid as ten links 0.1 to 0.15 apart; ten is
        // the shape's first count, the tube's cap.
        var links = tube.chains.Select(chain => chain.transform).Distinct().ToList();
        Assert.Equal(10, links.Count);
        Assert.Equal(links.Count, tube.chains.Count);
        for (int i = 0; i < links.Count; i++)
        {
            Assert.Same(root, links[i].parent);
            float gap = links[i].position.z - (i == 0 ? 0f : links[i - 1].position.z);
            Assert.InRange(gap, 0.1f - 1e-4f, 0.15f + 1e-4f);
            // Each link's depth scale equals its gap to the one before, the first measured from z
            // 0, with 0.5 on the other axes.
            Assert.Equal(0f, Vector3.Distance(new Vector3(0.5f, 0.5f, gap), links[i].localScale), 4);
        }
        Assert.Equal(tube.chains.Count, extruder.currentTube.shapeData.FirstShape.counts);
        extruder.Extrude(root, false);
        Assert.Equal(1f, extruder.lastFitPosition);

        // Pulling the last link down 0.5 trims the tube: every link leaves the root, the first
        // nine drop below 0 and a rice end piece is spawned.
        links[9].position += Vector3.down * 0.5f;
        Engine.Step();
        Assert.All(links, link => Assert.Null(link.parent));
        Assert.All(links.Take(9), link => Assert.True(link.position.y < 0f));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "RiceEnd(Clone)");
        // Trimmed links go on falling while the tube runs.
        float y = links[0].position.y;
        Engine.Step(5);
        Assert.True(links[0].position.y < y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LinksMergedIntoOneBodyLetItGoWhenThatBodyBendsInTurn()
    {
        ExtrudedTube tube = Extruding(10, out Transform root, out var extruder);
        extruder.Extrude(root, false);
        // Tilting the first link 45 degrees merges the links into one body; tilting that body
        // again lets it go back to the root with no chains left.
        tube.chains[0].transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
        Engine.Step();
        Transform body = Assert.Single(tube.chains).transform;
        body.localRotation = Quaternion.Euler(45f, 0f, 0f);
        Engine.Step(2);
        Assert.Empty(tube.chains);
        Assert.Same(root, body.parent);
        Assert.Empty(Engine.Exceptions);
    }
}

public class NigiriPhaseTests
{
    private NigiriPhase Launch(out System.Func<bool> completed)
    {
        var nigiri = Jobs.StartLevelWith<NigiriPhaseData>();
        completed = () => GameCycle.Instance.CurrentGamePhase != nigiri;
        return Object.FindObjectOfType<NigiriPhase>();
    }

    private static void Tap()
    {
        Input.SetMouse(Vector3.zero, true);
        Engine.Step();
        Input.SetMouse(Vector3.zero, false);
    }

    [Fact]
    public void ATapBeforeThePlateIsIgnoredAndATapOverItStopsTheRiceThere()
    {
        NigiriPhase phase = Launch(out var completed);
        Extruder extruder = phase.level.extruder;
        Assert.True(Engine.StepUntil(() => extruder.currentTube != null, 60));
        Tap();
        // The early tap lands before the plate, so five frames later the tube still runs.
        Engine.Step(5);
        Assert.NotNull(extruder.currentTube);
        Assert.True(Engine.StepUntil(() => extruder.transform.position.z >= 0.7f, 120));
        Tap();
        Assert.True(Engine.StepUntil(completed, 300));
        // Stopped between 0.7 and 0.8, the rice scores 50 and records one smallest part.
        Assert.InRange(extruder.transform.position.z, 0.7f, 0.8f);
        Assert.Equal(50, phase.GetResult());
        Assert.Equal(new List<int> { NigiriFinalPart.SMALLEST }, phase.ExtruderShapeData.nigiriParts);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithNoTapTheMachineStopsItselfOnceTheBarPassesTheJudgeArea()
    {
        NigiriPhase phase = Launch(out var completed);
        Assert.True(Engine.StepUntil(completed, 300));
        // Without a tap the extruder runs to its last fit position of 1 and scores 100.
        Assert.Equal(1f, phase.level.extruder.lastFitPosition);
        Assert.Equal(100, phase.GetResult());
    }
}
