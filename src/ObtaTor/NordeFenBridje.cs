/*
 * Keeps one persistent scene object: Initialize spawns it, Awake registers the first instance and
 * destroys any later duplicates, and OnDestroy clears the static reference.
 */
using UnityEngine;

namespace ObtaTor
{
    public class NordeFenBridje : MonoBehaviour
    {
        public static NordeFenBridje Instance { get; private set; }

        internal static void Initialize()
        {
            if (Instance != null)
            {
                return;
            }

            GameObject bridge = new GameObject("NordeFenBridje");
            // Awake runs during AddComponent, which is what sets Instance.
            bridge.AddComponent<NordeFenBridje>();
        }

        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                // Clearing only for the registered instance lets a destroyed duplicate leave the
                // live one in place.
                Instance = null;
            }
        }
    }
}
