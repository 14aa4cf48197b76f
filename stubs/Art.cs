// Stand-in for Unity: placeholders for what renders or sounds (audio, materials, sprites, renderers,
// the animator, UI Text/Image/Slider, TextMeshPro and the depth-of-field volume). They keep their
// values; the host is told of each change of a UI text or image so that it can print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts a fixed 0.25 seconds here; in Unity, length is read-only and comes from
        /// the clip's audio data.
        /// </summary>
        public float length = 0.25f;
    }

    /// <summary>Plays for its clip's length of real time (with no clip: until stopped).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        bool playing;
        float startedAt;

        /// <summary>
        /// Measured against unscaled real time, ignoring pitch, which in Unity changes how fast a
        /// clip plays through; with no clip, Unity plays nothing.
        /// </summary>
        public bool isPlaying { get { return playing && (clip is null || Engine.realTime - startedAt < clip.length); } }
        public void Play() { playing = true; startedAt = Engine.realTime; }
        public void Stop() { playing = false; }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name + " (Instance)"; properties = new Dictionary<string, object>(source.properties); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
    }

    public class Renderer : Component
    {
        Material instance;
        public Material sharedMaterial;
        /// <summary>As in Unity, reading it gives the renderer its own copy of the shared material, unless it has it already.</summary>
        public Material material
        {
            get { if (sharedMaterial != null && sharedMaterial != instance) { sharedMaterial = instance = new Material(sharedMaterial); } return sharedMaterial; }
            set { sharedMaterial = value; }
        }
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Text : Graphic
    {
        string current = "";
        public string text
        {
            get { return current; }
            set { if (value != current) { current = value; Engine.onTextChanged?.Invoke(this, value); } }
        }
    }

    public class Image : Graphic
    {
        Sprite current;
        public Sprite sprite
        {
            get { return current; }
            set { if (!ReferenceEquals(value, current)) { current = value; Engine.onSpriteChanged?.Invoke(this, value); } }
        }
        public Color color;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field that nothing clamps, unlike Unity's Slider, which keeps value between
        /// minValue and maxValue.
        /// </summary>
        public float value;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        string current = "";
        public string text
        {
            get { return current; }
            set { if (value != current) { current = value; Engine.onTextChanged?.Invoke(this, value); } }
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeParameter<T>
    {
        public bool overrideState;
        public T value;
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public enum DepthOfFieldMode { Off, Gaussian, Bokeh }

    public class DepthOfField : VolumeComponent
    {
        public VolumeParameter<DepthOfFieldMode> mode = new VolumeParameter<DepthOfFieldMode>();
        public VolumeParameter<float> focalLength = new VolumeParameter<float>();
        public VolumeParameter<float> focusDistance = new VolumeParameter<float>();
    }
}
