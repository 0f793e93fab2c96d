// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of every game script, with
// its timed calls and coroutines. Host.cs runs them as frames are stepped.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.timers.Add(new Host.Timer(this, methodName, null, time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.timers.Add(new Host.Timer(this, methodName, null, time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            Host.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        public void StartCoroutine(string methodName)
        {
            // This stub returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine.
            Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, null));
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour script = (MonoBehaviour)base.CopyTo(owner);
            script.awoken = false;
            script.started = false;
            return script;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
