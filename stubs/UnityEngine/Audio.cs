// Stand-in for Unity's audio: clips are blank named placeholders; sources and the mixer print what they do.
using System;

namespace UnityEngine {

    public class AudioClip : Object {
    }

    public class AudioSource : Component {

        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Console.WriteLine(string.Format("[audio] {0} plays {1} at pitch {2:F2}, position {3}", gameObject.name, clip == null ? "nothing" : clip.name, pitch, transform.position));
        }

        public void Stop() {
            if (isPlaying) {
                Console.WriteLine("[audio] " + gameObject.name + " stops");
            }
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Audio {

    public class AudioMixer : Object {

        public bool SetFloat(string name, float value) {
            Console.WriteLine("[mixer] " + this.name + ": " + name + " = " + value);
            return true;
        }
    }

    public class AudioMixerSnapshot : Object {

        public void TransitionTo(float timeToReach) {
            Console.WriteLine("[mixer] to snapshot " + name + " over " + timeToReach + " s");
        }
    }
}

namespace UnityEngine.Advertisements {

    /// <summary>
    /// Imported by AdsManager, which calls nothing in it.
    /// </summary>
    public static class Advertisement {
    }
}
