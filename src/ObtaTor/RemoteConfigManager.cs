/*
 * Loads a RemoteConfig: initRoutine fetches JSON from a per-app URL with a ten-second timeout and,
 * on failure, falls back to a bundled resource file parsed the same way.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace ObtaTor
{
    internal class RemoteConfigManager
    {
        static RemoteConfigManager() { }

        public static bool initialized;

        public static bool shouldInitLocal = false;

        public static RemoteConfig config;


        public static void initLocal(string appKey, string version)
        {
            RemoteConfigManager.config = JsonConvert.DeserializeObject<RemoteConfig>(Resources.Load("NordeFenRCFile/NordeFenRC").ToString());
        }

        public static IEnumerator initRoutine() {
            // The app identifier makes the URL specific to each installed application.
            string url = $"https://config.example/nordefen/{Application.identifier}/";
            NordeFenWebRequest req = new NordeFenWebRequest(url);
            if (req.SendAndWait(10f))
            {
                config = JsonConvert.DeserializeObject<RemoteConfig>(req.Text);
                // Only a successful download sets this flag; the local fallback leaves it
                // unchanged.
                initialized = true;
                yield break;
            }
            initLocal(Application.identifier, Application.version);
        }
    }
}
