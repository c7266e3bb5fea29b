// Stand-in for UnityEngine.Animator. Parameters are kept as Unity keeps them; AnimationClip objects stand in for the
// animation assets: a clip plays (looping) while its bool parameter is true, and at its given times it calls a method
// by name (an animation event, through SendMessage) or turns a named child on and back off (an animated hit box).
// The scene's builder (example/) sets the clips up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip
    {
        public string name;
        public string boolParameter;
        public float length = 1f;
        /// <summary>A float parameter that scales the clip's speed (Unity's speed multiplier), if any.</summary>
        public string speedParameter;
        public readonly List<(float time, string method)> events = new List<(float, string)>();
        public readonly List<(float time, string child, float duration)> hitBoxes = new List<(float, string, float)>();

        public AnimationClip(string name, string boolParameter, float length)
        {
            this.name = name;
            this.boolParameter = boolParameter;
            this.length = length;
        }

        public AnimationClip Event(float time, string method)
        {
            events.Add((time, method));
            return this;
        }

        public AnimationClip HitBox(float time, string child, float duration)
        {
            hitBoxes.Add((time, child, duration));
            return this;
        }
    }

    /// <summary>
    /// Only length is given here. Unity's AnimatorStateInfo also has normalizedTime, the state
    /// hashes, loop and speed.
    /// </summary>
    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public float speed = 1f;

        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] readonly Dictionary<AnimationClip, float> playing = new Dictionary<AnimationClip, float>();
        [NonSerialized] readonly List<(GameObject box, float offTime)> openBoxes = new List<(GameObject, float)>();
        [NonSerialized] float clock;

        public void SetBool(string n, bool value) => bools[n] = value;
        public bool GetBool(string n) => bools.TryGetValue(n, out bool v) && v;
        public void SetFloat(string n, float value) => floats[n] = value;
        /// <summary>
        /// A trigger here starts no transition and is cleared at the next Advance. In Unity a
        /// trigger stays set until a transition consumes it.
        /// </summary>
        public void SetTrigger(string n) => triggers.Add(n);

        float SpeedOf(AnimationClip clip)
        {
            float s = speed;
            if (clip.speedParameter != null && floats.TryGetValue(clip.speedParameter, out float f) && f > 0f)
                s *= f;
            return s;
        }

        /// <summary>The clip that plays now (the first whose parameter is true); its length in seconds at its speed.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored, and with no clip playing the length is a fixed 1 second,
            // whereas Unity reports the given layer's current state.
            AnimationClip clip = clips.FirstOrDefault(c => GetBool(c.boolParameter));
            if (clip == null)
                return new AnimatorStateInfo { length = 1f };
            return new AnimatorStateInfo { length = clip.length / SpeedOf(clip) };
        }

        internal void Advance(float dt)
        {
            clock += dt;
            triggers.Clear();
            foreach (var box in openBoxes.Where(b => clock >= b.offTime - 1e-4f).ToList())
            {
                openBoxes.Remove(box);
                if (box.box != null)
                    box.box.SetActive(false);
            }
            foreach (AnimationClip clip in clips)
            {
                if (!GetBool(clip.boolParameter))
                {
                    if (playing.Remove(clip))
                        CloseBoxes(clip);
                    continue;
                }
                playing.TryGetValue(clip, out float t0);
                float t1 = t0 + dt * SpeedOf(clip);
                while (true)
                {
                    float end = Math.Min(t1, clip.length);
                    foreach (var e in clip.events.Where(e => e.time >= t0 && e.time < end))
                        SendMessage(e.method);
                    foreach (var h in clip.hitBoxes.Where(h => h.time >= t0 && h.time < end))
                        OpenBox(h.child, h.duration);
                    if (t1 < clip.length || clip.length <= 0f || !isActiveAndEnabled)
                        break;
                    t0 = 0f;
                    t1 -= clip.length;
                }
                playing[clip] = t1;
            }
        }

        void OpenBox(string child, float duration)
        {
            GameObject box = Find(transform, child);
            if (box == null)
                return;
            box.SetActive(true);
            openBoxes.Add((box, clock + duration));
        }

        void CloseBoxes(AnimationClip clip)
        {
            foreach (var h in clip.hitBoxes)
            {
                GameObject box = Find(transform, h.child);
                if (box != null && openBoxes.RemoveAll(b => b.box == box) > 0)
                    box.SetActive(false);
            }
        }

        static GameObject Find(Transform t, string n)
        {
            foreach (Transform c in t.children)
            {
                if (c.name == n)
                    return c.gameObject;
                GameObject deeper = Find(c, n);
                if (deeper != null)
                    return deeper;
            }
            return null;
        }
    }
}
