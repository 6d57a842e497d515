/*
 * Captures Unity's network reachability when the coroutine runs and exposes it statically; the
 * flag shows whether the stored value has been filled in.
 */
using System.Collections;
using UnityEngine;

namespace ObtaTor
{
    public class InternetReachabilityService
    {
        private static bool _isInternetStatusChecked;

        private static NetworkReachability _internetReachability;

        public static bool IsInternetStatusChecked
        {
            get
            {
                return _isInternetStatusChecked;
            }
        }

        public static NetworkReachability InternetReachability
        {
            get
            {
                return _internetReachability;
            }
        }

        public static IEnumerator CheckInternetConnection()
        {
            _internetReachability = Application.internetReachability;
            // The flag is set only after the sample is taken, so a true flag means the value is
            // current as of that run.
            _isInternetStatusChecked = true;
            yield break;
        }
    }
}
