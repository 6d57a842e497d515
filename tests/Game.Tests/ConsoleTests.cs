/*
 * Drives the in-game console on a booted main scene. Each test opens a view by name with Execute,
 * finds an input or button node by its label on CurrentView, then checks the static game value it
 * sets, the PlayerPrefs string it saves, or what a reload through the level command brings back.
 * Those values are statics shared across tests, so Dispose puts back the ones these tests change.
 */
using System;
using Assets.Scripts.Surfaces;
using MobileConsole;
using MobileConsole.UI;
using UnityEngine;
using Xunit;

public class ConsoleTests : IDisposable
{
    /// <summary>
    /// Fails the test if the main scene is never reached, so every test starts from a running game.
    /// </summary>
    private static LogConsole Boot()
    {
        Player.Boot().Fill(1f);
        Assert.True(Player.RunUntilMain());
        return VCPanel.Instance.console;
    }

    /// <summary>
    /// Runs after each test; without it a value such as the 20 set by the slow button would carry
    /// into later tests.
    /// </summary>
    public void Dispose()
    {
        Plate.DropSpeed = 1f;
        Grater.UpSpeed = 0.05f;
        Grater.DownSpeed = 0.1f;
        RollMover.moveSpeed = GameplayParameters.MoveSpeed;
        RollSettings.speeds = new float[] { 20, 30, 50 };
    }

    [Fact]
    public void ConsoleJobChangesAndSavesEachValue() => Assert.True(Jobs.ConsoleJob());

    [Fact]
    public void SaveKeepsTheEditedValueUnderTheViewAndKey()
    {
        var console = Boot();
        console.Execute("VibrationSettings");
        console.CurrentView.Find<InputNodeView>("medium").Enter("40");
        Assert.Equal(40, VibrationInitiator.medium);
        Assert.Equal("40", PlayerPrefs.GetString("Vibration.medium"));
    }

    [Fact]
    public void RollSpeedButtonsAndGraterPanelSetWhatTheGameReads()
    {
        var console = Boot();
        console.Execute("RollSettings");
        console.CurrentView.Find<GenericNodeView>("slow").Click();
        Assert.Equal(20f, RollMover.moveSpeed);
        console.Execute("Grater settings");
        console.CurrentView.Find<InputNodeView>("Down speed").Enter("0.4");
        Assert.Equal(0.4f, Grater.DownSpeed);
    }

    [Fact]
    public void TheNextStartLoadsTheSavedValueBackAndKeepsTheDefaultsOfTheOthers()
    {
        var console = Boot();
        console.Execute("NigiriSettings");
        var input = console.CurrentView.Find<InputNodeView>("light speed");
        input.Enter("2.5");
        // A value set without Enter is not saved: after the reload below the speed must still read
        // 2.5, not 7.
        input.SetValue("7");
        console.Execute("LevelCommand");
        console.CurrentView.Find<GenericNodeView>("Next").Click();
        Assert.True(Player.RunUntilMain());
        Assert.Equal(2.5f, Nigiri.NigiriFood.lightSpeed);
        Assert.Equal(1f, Plate.DropSpeed);
    }

    [Fact]
    public void PreviousLevelStaysAtTheFirstAndReloadsTheGame()
    {
        var console = Boot();
        console.Execute("LevelCommand");
        console.CurrentView.Find<GenericNodeView>("Previus").Click();
        Assert.True(Player.RunUntilMain());
        Assert.Equal(0, LevelData.levelIndex);
    }
}
