/*
 * Boots the player with the web-request host variable pointing the config host at a chosen URL.
 * Before each boot it clears the manager's static state, so every boot fetches again. Dispose
 * clears the variable, so the mapping does not carry into other tests.
 */
using System;
using ObtaTor;
using UnityEngine.Networking;
using Xunit;

public class RemoteConfigTests : IDisposable
{
    private static void Boot(string host)
    {
        System.Environment.SetEnvironmentVariable(UnityWebRequest.HostsVariable, "config.example=" + host);
        RemoteConfigManager.initialized = false;
        RemoteConfigManager.config = null;
        Player.Boot();
    }

    public void Dispose() => System.Environment.SetEnvironmentVariable(UnityWebRequest.HostsVariable, null);

    [Fact]
    public void LoadStartTakesTheConfigFromTheServer()
    {
        using (ConfigServer server = ConfigServer.Start())
        {
            Boot(server.Url);
            // One boot must make exactly one request and leave the manager initialized with the
            // served values.
            Assert.Equal(1, server.Requests);
            Assert.True(RemoteConfigManager.initialized);
            Assert.Equal(1, RemoteConfigManager.config.game.ABVerison);
            Assert.Equal(2, RemoteConfigManager.config.runtime.segment);
        }
    }

    [Fact]
    public void FailedFetchFallsBackToTheShippedFile()
    {
        // A fetch that fails must leave initialized false, yet config is still set, read from the
        // shipped file, with no ads.
        Boot("http://127.0.0.1:1");
        Assert.False(RemoteConfigManager.initialized);
        Assert.Equal(0, RemoteConfigManager.config.game.ABVerison);
        Assert.Empty(RemoteConfigManager.config.ads);
    }
}
