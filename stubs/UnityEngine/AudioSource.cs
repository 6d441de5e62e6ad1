// Stand-in for the Unity engine: AudioSource, kept as state; no sound plays. Playing lasts the clip's length
// (in real time, times the pitch) unless it loops; one-shots count as playing while they last.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour, IEngineTick
    {
        [NonSerialized] bool m_Playing, m_Paused, m_Woken;
        [NonSerialized] float m_Time;
        [NonSerialized] int m_LastTickFrame = -1;
        [NonSerialized] List<float> m_OneShots = new List<float>();

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public bool playOnAwake { get; set; } = true;

        /// <summary>Playing: after Play until Stop, Pause or the clip's end, or while a one-shot lasts. Play restarts the clip.</summary>
        public bool isPlaying { get { Wake(); return !m_Paused && (m_Playing || m_OneShots.Count > 0); } }

        public void Play()
        {
            Wake();
            if (clip == null || !CanPlay()) return;
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Stop()
        {
            Wake();
            m_Playing = m_Paused = false;
            m_Time = 0f;
            m_OneShots.Clear();
        }

        public void Pause()
        {
            Wake();
            if (m_Playing || m_OneShots.Count > 0) m_Paused = true;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Wake();
            if (clip == null || !CanPlay()) return;
            m_OneShots.Add(Duration(clip));
        }

        /// <summary>Plays a clip at a point in the world through a temporary source: here nothing is logged or made.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        bool CanPlay() { return enabled && gameObject != null && gameObject.activeInHierarchy && !m_Destroyed; }

        float Duration(AudioClip c) { return c != null ? c.length / Math.Max(Math.Abs(pitch), 0.0001f) : 0f; }

        /// <summary>Play on awake: the first time the source is seen enabled on an active object.</summary>
        void Wake()
        {
            if (m_Woken || !CanPlay()) return;
            m_Woken = true;
            if (playOnAwake && clip != null) { m_Playing = true; m_Paused = false; m_Time = 0f; }
        }

        void IEngineTick.Tick(float deltaTime)
        {
            // A source switched off and on again was stopped and plays on awake anew.
            if (m_LastTickFrame >= 0 && m_LastTickFrame < Time.frameCount - 1)
            {
                m_Woken = false;
                m_Playing = m_Paused = false;
                m_Time = 0f;
                m_OneShots.Clear();
            }
            m_LastTickFrame = Time.frameCount;
            Wake();
            if (m_Paused) return;

            float dt = Time.unscaledDeltaTime;
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= dt;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
            if (!m_Playing) return;
            m_Time += dt * Math.Abs(pitch);
            float length = clip != null ? clip.length : 0f;
            if (m_Time < length) return;
            if (loop && length > 0f) m_Time %= length;
            else { m_Playing = false; m_Time = 0f; }
        }
    }
}
