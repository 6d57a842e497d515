using System;
using Newtonsoft.Json;
using ObtaTor;
using UnityEngine.Networking;

public static partial class Jobs
{
    /// <summary>The load-time SDK start fetches the remote config: from the replacement server, or the shipped file when the fetch fails.</summary>
    public static bool RemoteConfig()
    {
        // The replacement server runs unless the caller already points the config host elsewhere.
        bool serve = System.Environment.GetEnvironmentVariable(UnityWebRequest.HostsVariable) == null;
        using (ConfigServer server = serve ? ConfigServer.Start() : null)
        {
            if (serve) System.Environment.SetEnvironmentVariable(UnityWebRequest.HostsVariable, "config.example=" + server.Url);
            Player.Boot();
            Console.WriteLine($"bridge: {(NordeFenBridje.Instance != null ? "up" : "missing")}, internet: {InternetReachabilityService.InternetReachability}");
            Console.WriteLine(RemoteConfigManager.initialized ? $"config from the server ({System.Environment.GetEnvironmentVariable(UnityWebRequest.HostsVariable)}):" : "config from the shipped file NordeFenRCFile/NordeFenRC:");
            Console.WriteLine(JsonConvert.SerializeObject(RemoteConfigManager.config, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            return RemoteConfigManager.config != null;
        }
    }
}
