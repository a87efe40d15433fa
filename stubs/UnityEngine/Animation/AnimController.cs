// Stand-in for an animator controller asset (engine not available here): the host builds one in code
// per animated prefab and assigns it to Animator.runtimeAnimatorController. One layer ("Base Layer").
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    /// <summary>
    /// States ("Name", or "Sub.Name" inside sub-state machine "Sub"), transitions on parameters or
    /// exit time, any-state transitions, animation events and StateMachineBehaviours. The first state
    /// added is the default one (or Default(name)). Transitions are instant.
    /// </summary>
    public class AnimController : RuntimeAnimatorController
    {
        internal readonly List<AnimState> states = new List<AnimState>();
        internal readonly List<AnimMachine> machines = new List<AnimMachine>();
        internal readonly List<AnimTransition> anyState = new List<AnimTransition>();
        string defaultState;

        public AnimController(string name = "Controller") { this.name = name; }

        /// <summary>Adds a state; a dotted path puts it in sub-state machines (created as needed).</summary>
        public AnimState State(string path, float length = 1f, bool loop = false)
        {
            var s = new AnimState(this, path, length, loop);
            states.Add(s);
            for (int i = path.IndexOf('.'); i >= 0; i = path.IndexOf('.', i + 1))
                s.machines.Add(Machine(path.Substring(0, i)));
            return s;
        }

        /// <summary>The sub-state machine at this path (created if new), to attach behaviours to.</summary>
        public AnimMachine Machine(string path)
        {
            foreach (var m in machines) if (m.path == path) return m;
            var n = new AnimMachine(path);
            machines.Add(n);
            return n;
        }

        public AnimController Default(string state) { defaultState = state; return this; }

        /// <summary>Transition from a state to a state (or to a sub-machine: its first state).</summary>
        public AnimTransition Transition(string from, string to)
        {
            var t = new AnimTransition(to);
            Find(from).transitions.Add(t);
            return t;
        }

        /// <summary>"Any State" transition, checked before the current state's own ones.</summary>
        public AnimTransition AnyState(string to)
        {
            var t = new AnimTransition(to) { any = true };
            anyState.Add(t);
            return t;
        }

        internal AnimState DefaultState => defaultState != null ? Find(defaultState) : states.Count > 0 ? states[0] : null;

        /// <summary>By path, "Base Layer."+path, short name, or sub-machine path (its first state).</summary>
        internal AnimState Find(string name)
        {
            foreach (var s in states) if (s.path == name || "Base Layer." + s.path == name) return s;
            foreach (var s in states) if (s.name == name) return s;
            foreach (var s in states) if (s.path.StartsWith(name + ".")) return s;
            throw new ArgumentException("AnimController " + this.name + ": no state " + name);
        }

        internal AnimState Find(int hash)
        {
            foreach (var s in states) if (s.fullPathHash == hash || s.shortNameHash == hash) return s;
            return null;
        }
    }

    public class AnimMachine
    {
        public readonly string path;
        internal readonly int hash;
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        internal AnimMachine(string path) { this.path = path; hash = Animator.StringToHash("Base Layer." + path); }

        /// <summary>Attaches a template; its OnStateMachineEnter/Exit run on crossing this machine's boundary,
        /// and its OnStateEnter/Update/Exit for every state inside (as the engine does).</summary>
        public AnimMachine Behaviour(StateMachineBehaviour template) { behaviours.Add(template); return this; }
        public AnimMachine Behaviour<T>() where T : StateMachineBehaviour, new() => Behaviour(new T());
    }

    public class AnimState
    {
        internal readonly AnimController owner;
        public readonly string path, name;
        public readonly float length;
        public readonly bool loop;
        internal readonly int fullPathHash, shortNameHash;
        internal readonly List<AnimMachine> machines = new List<AnimMachine>();  // outermost first
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        internal readonly List<AnimTransition> transitions = new List<AnimTransition>();
        internal readonly List<(float time, string method, object arg)> events = new List<(float, string, object)>();

        internal AnimState(AnimController owner, string path, float length, bool loop)
        {
            this.owner = owner; this.path = path; this.length = length; this.loop = loop;
            name = path.Substring(path.LastIndexOf('.') + 1);
            fullPathHash = Animator.StringToHash("Base Layer." + path);
            shortNameHash = Animator.StringToHash(name);
        }

        /// <summary>Animation event: at this time (seconds into the state, every loop) the method is sent
        /// with GameObject.SendMessage to the animator's object, with the argument if one is given
        /// (string, int, float or an Object such as an AudioClip).</summary>
        public AnimState Event(float time, string method, object arg = null) { events.Add((time, method, arg)); return this; }
        public AnimState Behaviour(StateMachineBehaviour template) { behaviours.Add(template); return this; }
        public AnimState Behaviour<T>() where T : StateMachineBehaviour, new() => Behaviour(new T());
    }

    public class AnimTransition
    {
        internal readonly string to;
        internal AnimState target;
        internal bool any;
        internal float exitTime = float.NaN;
        internal readonly List<(int hash, char op, float value)> conditions = new List<(int, char, float)>();
        internal AnimTransition(string to) { this.to = to; }

        /// <summary>Needs the trigger set; firing consumes it.</summary>
        public AnimTransition Trigger(string param) => Add(param, 't', 0f);
        public AnimTransition Bool(string param, bool value = true) => Add(param, '=', value ? 1f : 0f);
        public AnimTransition Int(string param, int value) => Add(param, '=', value);
        /// <summary>Only once normalizedTime reaches this (1 = end of the state). For a looping state a
        /// value below 1 is checked in every loop.</summary>
        public AnimTransition ExitTime(float normalizedTime = 1f) { exitTime = normalizedTime; return this; }

        AnimTransition Add(string p, char op, float v) { conditions.Add((Animator.StringToHash(p), op, v)); return this; }
    }
}
