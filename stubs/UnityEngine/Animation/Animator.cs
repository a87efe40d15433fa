// Stand-in for UnityEngine.Animator (engine not available here). Runs a StandIn.AnimController:
// parameters, instant transitions, animation events and StateMachineBehaviour callbacks; nothing is drawn.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController controller;

        // Runtime state (not serialized: a clone starts fresh).
        static readonly List<Animator> all = new List<Animator>();
        AnimController running;
        AnimState state;
        bool entered;
        float time, eventsDone;
        int generation;
        int? pendingPlay;
        float speedValue = 1f;
        readonly Dictionary<int, float> values = new Dictionary<int, float>();
        readonly Dictionary<StateMachineBehaviour, StateMachineBehaviour> own = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();

        public Animator() { all.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; Restart(); }
        }

        /// <summary>0 freezes the animator: no time, events, transitions or callbacks.</summary>
        public float speed { get => speedValue; set => speedValue = value; }

        /// <summary>A stable hash of the name, by which states and parameters are looked up.</summary>
        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char ch in name ?? "") hash = hash * 31 + ch;
            return hash;
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>
        /// Any id is stored here, whether or not the controller uses a parameter with that hash;
        /// Unity warns when the parameter does not exist.
        /// </summary>
        public void SetTrigger(int id) => values[id] = 1f;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => values[id] = 0f;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => values[id] = value ? 1f : 0f;
        public bool GetBool(int id) => Get(id) != 0f;
        public void SetInteger(int id, int value) => values[id] = value;
        float Get(int id) => values.TryGetValue(id, out float v) ? v : 0f;

        /// <summary>Switches to the state (short name or "Base Layer.path", or its hash) at the next frame.</summary>
        public void Play(string stateName) => Play(StringToHash(stateName));
        public void Play(int stateNameHash) => pendingPlay = stateNameHash;

        /// <summary>
        /// The layer index is ignored in this stub, which has one layer and always reports that
        /// layer's state; Unity reports the layer that is asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Ready();
            return Info(state);
        }

        AnimatorStateInfo Info(AnimState s)
        {
            if (s == null) return default;
            return new AnimatorStateInfo { fullPathHash = s.fullPathHash, shortNameHash = s.shortNameHash, length = s.length,
                normalizedTime = s.length > 0f ? time / s.length : 1f, loop = s.loop, speed = speedValue };
        }

        bool Ready()
        {
            // A fresh animator (a new clone) keeps the parameters set before its first update.
            if (running != controller as AnimController) Restart(running != null);
            if (running != null && state == null) state = running.DefaultState;
            return state != null;
        }

        // Back to the default state with fresh parameters, as the engine does when an animator is switched off.
        void Restart(bool clearParameters = true)
        {
            running = controller as AnimController;
            state = null; entered = false; time = 0f; pendingPlay = null; generation++;
            if (clearParameters) values.Clear();
        }

        // Active and enabled at the last step; switching off is noticed at the next step.
        bool wasOn;

        internal static void StepAll(float dt)
        {
            all.RemoveAll(a => a == null);
            foreach (var a in all.ToArray())
            {
                if (a == null) continue;
                bool on = a.isActiveAndEnabled;
                if (a.wasOn && !on) a.Restart();
                a.wasOn = on;
                if (on) a.Step(dt);
            }
        }

        internal static void ResetAll() => all.Clear();

        void Step(float dt)
        {
            if (speedValue == 0f || !Ready()) return;
            int g = generation;
            if (pendingPlay.HasValue)
            {
                int hash = pendingPlay.Value;
                var target = running.Find(hash);
                pendingPlay = null;
                if (target == null) Debug.LogWarning("Animator " + name + ": no state with hash " + hash);
                else if (!entered) state = target;
                else { Switch(target); if (g != generation) return; }
            }
            if (!entered)
            {
                entered = true; time = 0f; eventsDone = -1f;
                Enter(null, state);
                if (g != generation) return;
            }
            time += dt * speedValue;
            FireEvents(g);
            if (g != generation) return;
            var t = Pick();
            // The switch is instant: the old state's exit callbacks and the new state's enter
            // callbacks run in this same step, with no blend. Unity moves between the two states
            // over the transition's duration.
            if (t != null) Switch(t.target);
            else foreach (var b in Behaviours(state)) if (!Call(g, () => b.OnStateUpdate(this, Info(state), 0))) return;
        }

        // Events of each loop whose time falls in (eventsDone, time]; the first frame of a visit includes 0.
        void FireEvents(int g)
        {
            var s = state;
            if (s.events.Count == 0) return;
            float len = s.length > 0f ? s.length : 1f;
            int first = s.loop ? (int)Math.Floor(Math.Max(eventsDone, 0f) / len) : 0, last = s.loop ? (int)Math.Floor(time / len) : 0;
            float from = eventsDone;
            eventsDone = time;
            for (int k = first; k <= last; k++)
                foreach (var e in s.events.ToArray())
                {
                    float at = k * len + e.time;
                    if (at <= from || at > time) continue;
                    if (e.arg == null) gameObject.SendMessage(e.method);
                    else gameObject.SendMessage(e.method, e.arg);
                    if (g != generation || state != s) return;
                }
        }

        AnimTransition Pick()
        {
            float nt = state.length > 0f ? time / state.length : 1f;
            foreach (var t in running.anyState)
                if (Ok(t, nt) && (t.target != state || t.conditions.Exists(c => c.op == 't'))) return Consume(t);
            foreach (var t in state.transitions)
                if (Ok(t, nt)) return Consume(t);
            return null;
        }

        bool Ok(AnimTransition t, float nt)
        {
            if (t.target == null) t.target = running.Find(t.to);
            if (!float.IsNaN(t.exitTime) && !(nt >= t.exitTime && (!state.loop || t.exitTime >= 1f || nt % 1f >= t.exitTime)))
                return false;
            if (float.IsNaN(t.exitTime) && t.conditions.Count == 0) return false;
            foreach (var c in t.conditions)
            {
                float v = Get(c.hash);
                bool ok = c.op == 't' ? v != 0f : c.op == '=' ? v == c.value : c.op == '!' ? v != c.value : c.op == '>' ? v > c.value : v < c.value;
                if (!ok) return false;
            }
            return true;
        }

        AnimTransition Consume(AnimTransition t)
        {
            foreach (var c in t.conditions) if (c.op == 't') values[c.hash] = 0f;
            return t;
        }

        void Switch(AnimState to)
        {
            int g = generation;
            var from = state;
            foreach (var b in Behaviours(from)) if (!Call(g, () => b.OnStateExit(this, Info(from), 0))) return;
            for (int i = from.machines.Count - 1; i >= 0; i--)
            {
                var m = from.machines[i];
                if (!to.machines.Contains(m))
                    foreach (var b in Own(m.behaviours)) if (!Call(g, () => b.OnStateMachineExit(this, m.hash))) return;
            }
            state = to; time = 0f; eventsDone = -1f;
            Enter(from, to);
        }

        void Enter(AnimState from, AnimState to)
        {
            int g = generation;
            foreach (var m in to.machines)
                if (from == null || !from.machines.Contains(m))
                    foreach (var b in Own(m.behaviours)) if (!Call(g, () => b.OnStateMachineEnter(this, m.hash))) return;
            foreach (var b in Behaviours(to)) if (!Call(g, () => b.OnStateEnter(this, Info(to), 0))) return;
        }

        // Runs a callback as the engine does (an exception is reported, the rest go on); false once this
        // animator was restarted meanwhile.
        bool Call(int g, Action callback)
        {
            try { callback(); }
            catch (Exception e) { Engine.Report(e); }
            return g == generation;
        }

        // The state's own behaviours, then those of the machines around it (innermost first).
        List<StateMachineBehaviour> Behaviours(AnimState s)
        {
            var list = Own(s.behaviours);
            for (int i = s.machines.Count - 1; i >= 0; i--) list.AddRange(Own(s.machines[i].behaviours));
            return list;
        }

        // This animator's copies of the controller's templates, made on first use.
        List<StateMachineBehaviour> Own(List<StateMachineBehaviour> templates)
        {
            var list = new List<StateMachineBehaviour>();
            foreach (var t in templates)
            {
                if (!own.TryGetValue(t, out var b))
                {
                    b = (StateMachineBehaviour)Activator.CreateInstance(t.GetType(), true);
                    foreach (var f in SerializedFields(t.GetType())) f.SetValue(b, f.GetValue(t));
                    b.name = t.name;
                    own[t] = b;
                }
                list.Add(b);
            }
            return list;
        }
    }
}
