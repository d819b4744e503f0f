// A stand-in for the Unity engine, not the engine itself: animator states, audio, particles,
// renderers, UI, colours and vectors, with only the members that src/ calls and the host's
// Animator.AddState and ParticleSystem.duration.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (string state, float length)> states = new Dictionary<string, (string, float)>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        float length = 1, stateTime;

        /// <summary>The host, standing for the controller asset: the parameter leads to a named state with a clip of that length.</summary>
        public void AddState(string parameter, string stateName, float clipLength) => states[parameter] = (stateName, clipLength);

        // A state starts when its parameter turns on, not again while it stays on, and is left
        // when its bool turns off.
        public void SetBool(string parameter, bool value)
        {
            bools.TryGetValue(parameter, out bool was);
            bools[parameter] = value;
            if (value && !was) Enter(parameter);
            else if (!value && was && states.TryGetValue(parameter, out var s) && s.state == state) state = "";
        }

        public void SetTrigger(string parameter) => Enter(parameter);
        public void SetFloat(string parameter, float value) => floats[parameter] = value;
        /// <summary>
        /// IsInTransition always returns false in this stub. Unity's Animator returns true while a
        /// layer blends from one state to another, so code run against this stub never waits on a
        /// transition.
        /// </summary>
        public bool IsInTransition(int layer) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state, stateTime / length);

        void Enter(string parameter)
        {
            if (!states.TryGetValue(parameter, out var s)) return;
            (state, length, stateTime) = (s.state, s.length, 0);
        }

        void Update() => stateTime += Time.deltaTime;
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        public readonly float normalizedTime;
        internal AnimatorStateInfo(string name, float normalizedTime) => (this.name, this.normalizedTime) = (name, normalizedTime);
        public bool IsName(string n) => n == name;
    }

    // Plays on real time, as sound goes on while the game is paused.
    public class AudioSource : Behaviour
    {
        public float time;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying |= enabled;
        public void Pause() => isPlaying = false;
        public void Stop() => (isPlaying, time) = (false, 0);

        void Update()
        {
            if (isPlaying) time += Time.unscaledDeltaTime;
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        double end = -1;
        public bool isPlaying => Time.now < end;
        public void Play() => end = Time.now + duration;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        // Never overshoots the target.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            if (d <= maxDistanceDelta || d == 0) return target;
            var step = target - current;
            float k = maxDistanceDelta / d;
            return current + new Vector3(step.x * k, step.y * k, step.z * k);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// Here value is a plain field, so a number outside the bar's range is stored as given.
        /// Unity's Slider clamps a set value to minValue..maxValue.
        /// </summary>
        public float value;
        public bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class Image : Behaviour
    {
        /// <summary>
        /// This colour starts as transparent black (all channels 0). Unity's Image, like every
        /// Graphic, starts white.
        /// </summary>
        public Color color;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public UnityEngine.Color color;
    }
}
