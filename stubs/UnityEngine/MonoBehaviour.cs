// Stand-in for UnityEngine.MonoBehaviour and its yield instructions: the life cycle (Awake, OnEnable,
// Start, the updates, OnDisable, OnDestroy, private message methods found by name), coroutines,
// Invoke and InvokeRepeating, all driven by Engine.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.CallMessage(this, methodName, null));

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        /// <summary>
        /// A method name that cannot be found is skipped silently when the timer comes due, unlike
        /// Unity, which logs an error.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.CallMessage(this, "Awake", null);
            }
            if (enabled && !destroyed && gameObject.activeInHierarchy) Engine.CallMessage(this, "OnEnable", null);
        }

        internal void Deactivate()
        {
            Engine.StopCoroutines(this);
            if (enabled && awoken) Engine.CallMessage(this, "OnDisable", null);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool stopped;
        internal int resumeFrame;
        internal double resumeTime, resumeRealtime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
