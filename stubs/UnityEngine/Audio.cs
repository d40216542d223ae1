// A plain stand-in for the Unity engine, not Unity itself: sound sources, clips and the listener,
// written from what the game's scripts call. Nothing is heard: each source keeps what it played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();

        // A null clip plays nothing.
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                played.Add(clip);
            }
        }

        public void Play()
        {
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
