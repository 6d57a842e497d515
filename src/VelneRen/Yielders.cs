using System.Collections.Generic;
using UnityEngine;

namespace VelneRen
{
    /// <summary>
    /// The waits of the coroutines, one per length, made once and handed out again.
    /// </summary>
    public static class Yielders
    {
        private static readonly Dictionary<float, WaitForSeconds> waits = new Dictionary<float, WaitForSeconds>();

        public static WaitForSeconds Get(float seconds)
        {
            if (!waits.TryGetValue(seconds, out WaitForSeconds wait))
            {
                waits[seconds] = wait = new WaitForSeconds(seconds);
            }
            return wait;
        }
    }
}
