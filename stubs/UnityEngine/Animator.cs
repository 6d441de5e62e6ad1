// Stand-in for the Unity engine: Animator, kept as state. Parameters are stored by name, Play/CrossFade record
// the current state and its time advances with speed; no controller graph runs, so states change only when asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour, IEngineTick
    {
        /// <summary>A state's length in seconds when nothing else is known: normalizedTime counts seconds.</summary>
        const float StateLength = 1f;

        [NonSerialized] Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        [NonSerialized] Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        [NonSerialized] Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        [NonSerialized] HashSet<string> m_Triggers = new HashSet<string>();
        [NonSerialized] string m_State = "";
        [NonSerialized] float m_StateTime;
        [NonSerialized] bool m_Stopped;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized { get { return true; } }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float v) ? v : 0f; }

        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public int GetInteger(string name) { return m_Ints.TryGetValue(name, out int v) ? v : 0; }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        /// <summary>The bool parameter, or whether the trigger of that name is set.</summary>
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) ? v : m_Triggers.Contains(name); }

        /// <summary>Sets the trigger; with no transitions to use it up here, it stays set until ResetTrigger.</summary>
        public void SetTrigger(string name) { m_Triggers.Add(name); }
        public void ResetTrigger(string name) { m_Triggers.Remove(name); }

        /// <summary>Goes to the state; a state already playing goes on unless a time is given.</summary>
        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { EnterState(stateName, normalizedTime); }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { CrossFade(stateName, normalizedTransitionDuration, -1, float.NegativeInfinity); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { CrossFade(stateName, normalizedTransitionDuration, layer, float.NegativeInfinity); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { EnterState(stateName, normalizedTimeOffset); }

        /// <summary>Stops the animator: its state time no longer advances until Play or CrossFade.</summary>
        [Obsolete("Animator.Stop is obsolete.")]
        public void Stop() { m_Stopped = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, m_StateTime / StateLength, StateLength, speed);
        }

        public bool IsInTransition(int layerIndex) { return false; }

        public void Rebind()
        {
            m_Floats.Clear();
            m_Ints.Clear();
            m_Bools.Clear();
            m_Triggers.Clear();
            m_State = "";
            m_StateTime = 0f;
        }

        void EnterState(string stateName, float normalizedTime)
        {
            m_Stopped = false;
            string state = stateName ?? "";
            bool same = state == m_State;
            m_State = state;
            if (!float.IsInfinity(normalizedTime) && !float.IsNaN(normalizedTime)) m_StateTime = normalizedTime * StateLength;
            else if (!same) m_StateTime = 0f;
        }

        void IEngineTick.Tick(float deltaTime)
        {
            if (!m_Stopped) m_StateTime += deltaTime * speed;
        }
    }
}
