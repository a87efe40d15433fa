// Stand-in for UnityEngine.MonoBehaviour (engine not available here): messages are called by StandIn.Engine.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool standInAwoken, standInStarted, standInStartQueued;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!"); return null; }
            var c = new Coroutine(this, routine);
            StandIn.Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() { foreach (var c in StandIn.Engine.coroutines) if (c.owner == this) c.done = true; }

        /// <summary>Calls the method named methodName after time seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time) => StandIn.Engine.invokes.Add(new StandIn.Engine.Invocation { owner = this, method = methodName, at = Time.now + time });
    }
}
