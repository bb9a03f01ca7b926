// Stand-in for the Unity engine (not Unity's code): sound, standing in for the speaker by
// printing what plays and the mixer's levels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (clip != null)
            {
                Console.WriteLine("Sound: " + clip.name);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> levels = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            levels[name] = value;
            Console.WriteLine("Mixer: " + name + " " + value.ToString("0.00") + " dB");
            return true;
        }
    }
}
