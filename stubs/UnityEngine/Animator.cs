// Stand-in for the Unity engine: Animator, kept as state. Parameters are stored by name, Play records the
// current state; no controller graph runs, so states change only when asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        [NonSerialized] Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        [NonSerialized] HashSet<string> m_Triggers = new HashSet<string>();
        [NonSerialized] string m_State = "";

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public int GetInteger(string name) { return m_Ints.TryGetValue(name, out int v) ? v : 0; }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        /// <summary>The bool parameter, or whether the trigger of that name is set.</summary>
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) ? v : m_Triggers.Contains(name); }

        /// <summary>Sets the trigger; with no transitions to use it up here, it stays set.</summary>
        public void SetTrigger(string name) { m_Triggers.Add(name); }

        /// <summary>Goes to the state.</summary>
        public void Play(string stateName) { m_State = stateName ?? ""; }

        [Obsolete("Animator.Stop is obsolete.")]
        public void Stop() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_State); }
    }
}
