// Stands in for UnityEngine's AudioSource, AudioListener and AudioClip: silent, nothing is ever played.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        static AudioListener()
        {
            StandIn.Engine.Resetting += () =>
            {
                volume = 1f;
                pause = false;
            };
        }

        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }

    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        // Only the name is kept: there is no sound data.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }
}
