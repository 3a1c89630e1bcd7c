// A stand-in for the Unity engine, not the engine: art and sound are named placeholders that keep
// the values the scripts set, and nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object {}

    public sealed class AudioClip : Object {}

    public sealed class Material : Object
    {
        public Color color = Color.white;
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public sealed class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : default;
        public Texture GetTexture(string name) => values.TryGetValue(name, out var v) ? (Texture)v : null;
    }

    /// <summary>
    /// Getting and setting the property block copy it, as in the engine.
    /// </summary>
    public class Renderer : Component
    {
        Dictionary<string, object> block = new Dictionary<string, object>();

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.values = new Dictionary<string, object>(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = new Dictionary<string, object>(properties.values);
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public sealed class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        /// <summary>
        /// Linear between keys, held at the ends.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
            {
                var (a, b) = (keys[i - 1], keys[i]);
                if (time <= b.time) return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return keys[^1].value;
        }
    }
}
