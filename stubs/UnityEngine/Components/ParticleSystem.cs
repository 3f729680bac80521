// Stands in for UnityEngine.ParticleSystem: play state and the emission and main modules; no particles.
namespace UnityEngine
{
    public enum ParticleSystemStopAction
    {
        None,
        Disable,
        Destroy,
        Callback
    }

    public sealed class ParticleSystem : Component
    {
        private bool emissionEnabled = true;
        private ParticleSystemStopAction stopAction;
        private Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        /// <summary>
        /// Play only sets the flag, and nothing here clears it. Unity's isPlaying turns false again
        /// once the system is stopped or its particles have finished.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        // Modules are structs that write through to their system, as in Unity.
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emissionEnabled; }
                set { system.emissionEnabled = value; }
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public ParticleSystemStopAction stopAction
            {
                get { return system.stopAction; }
                set { system.stopAction = value; }
            }

            public Color startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }
    }
}
