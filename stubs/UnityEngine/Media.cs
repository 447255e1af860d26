// Stand-in of the Unity engine, written from its callers in src/: the animator, audio, the mixer, the slider and the
// volume profile. What they play or show goes to the trace.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    // A trigger takes the animator into the state of its name at the animators' step; it stays until another.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new();
        private readonly Dictionary<string, bool> bools = new();
        private string trigger;
        private string state;

        void Set<T>(Dictionary<string, T> values, string parameter, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(values.GetValueOrDefault(parameter), value))
            {
                values[parameter] = value;
                Debug.Trace(name, $"{parameter} = {value}");
            }
        }

        public void SetFloat(string name, float value) => Set(floats, name, value);
        public void SetBool(string name, bool value) => Set(bools, name, value);
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetTrigger(string name)
        {
            trigger = name;
            Debug.Trace(this.name, "trigger " + name);
        }

        /// <summary>
        /// This stub ignores the layer index and keeps one state; Unity reports the state of the
        /// given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal void Step()
        {
            state = trigger ?? state;
            trigger = null;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Debug.Trace(name, "plays " + clip.name);
        public void PlayScheduled(double time) => Debug.Trace(name, $"schedules {clip.name} at {time:0.00}");
    }

    public static class AudioSettings
    {
        /// <summary>
        /// This stub returns Time.time; Unity's dspTime counts the audio system's own clock, apart
        /// from game time.
        /// </summary>
        public static double dspTime => Time.time;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new();

        /// <summary>
        /// This stub always returns true, even for a name never exposed; Unity returns false when
        /// the mixer has no exposed parameter of that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            if (values.GetValueOrDefault(name) != value)
            {
                Debug.Trace(this.name, $"{name} = {value}");
            }
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    // The value stays between 0 and maxValue.
    public class Slider : MonoBehaviour
    {
        private float _value;
        private float _maxValue = 1;

        public float maxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    Debug.Trace(name, $"maxValue = {value}");
                }
                this.value = _value;
            }
        }

        public float value
        {
            get => _value;
            set
            {
                value = Math.Clamp(value, 0, _maxValue);
                if (_value != value)
                {
                    _value = value;
                    Debug.Trace(name, $"value = {value}");
                }
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : ScriptableObject
    {
    }
}
