using System;
using System.Collections.Generic;

namespace ObtaTor
{
    /// <summary>
    /// The remote config as the server sends it and as NordeFenRCFile/NordeFenRC ships it; field
    /// names are the JSON keys.
    /// </summary>
    [Serializable]
    public class RemoteConfig
    {
        public RemoteConfigRuntime runtime;
        public List<RemoteConfigAdsPlace> ads;
        public List<RemoteLocalizedMessages> messages;
        public NordeFenGameConfig game;
    }
}
