// Stand-in for Unity's MonoBehaviour: messages are called by the stand-in engine (Engine.Step); coroutines and Invoke run on its frames.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        /// <summary>
        /// InvokeRepeating runs as a coroutine in this stub, so this also stops it, unlike Unity,
        /// where StopAllCoroutines leaves invokes running.
        /// </summary>
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Invoking(methodName, time, repeatRate));
        private IEnumerator Invoking(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            do
            {
                Engine.FindMethod(GetType(), methodName).Invoke(this, null);
                if (repeatRate < 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            } while (true);
        }
        public void CancelInvoke() => Engine.StopCoroutines(this, c => c.invoke);
        /// <summary>
        /// The method name is ignored: any running invoke gives true, unlike Unity, which checks
        /// for that method.
        /// </summary>
        public bool IsInvoking(string methodName) => Engine.HasCoroutine(this, c => c.invoke);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : YieldInstruction, IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => predicate();
    }
}
