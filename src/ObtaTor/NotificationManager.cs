/*
 * Provides a notification setup coroutine that finishes immediately without doing any work.
 */
using System.Collections;
using UnityEngine;

namespace ObtaTor
{
    internal class NotificationManager
    {
        private static readonly AndroidJavaClass NordeFenNotificationsJava;

        public static IEnumerator initRoutine()
        {
            yield break;
        }
    }
}
