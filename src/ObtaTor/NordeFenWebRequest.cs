/*
 * Performs a blocking HTTP GET: SendAndWait resets the result properties, starts the request,
 * polls until it finishes, then stores either the body or the error and returns whether it
 * succeeded.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace ObtaTor
{
    public partial class NordeFenWebRequest
    {
        private const string _defaultText = "";

        public string Url { get; }

        public string Text { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsDone { get; private set; }

        public bool SendAndWait(float timeout = -1f)
        {
            Text = _defaultText;
            ErrorMessage = _defaultText;
            IsDone = false;

            using (UnityWebRequest request = UnityWebRequest.Get(Url))
            {
                // Unity timeouts are whole seconds, so 2.5 becomes 3; zero or a negative value
                // such as the default -1 leaves no timeout set.
                if (timeout > 0f)
                {
                    request.timeout = Mathf.CeilToInt(timeout);
                }

                UnityWebRequestAsyncOperation operation = request.SendWebRequest();
                while (!operation.isDone)
                {
                }

                IsDone = true;

                // On failure Text stays empty, so callers should check the return value before
                // reading it.
                if (request.result != UnityWebRequest.Result.Success)
                {
                    ErrorMessage = request.error ?? _defaultText;
                    return false;
                }

                Text = request.downloadHandler.text ?? _defaultText;
                return true;
            }
        }
    }
}
