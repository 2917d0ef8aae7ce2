/*
 * Exposes the AudioSource on the same object through a static instance, set in Awake. Other code
 * can then start a clip with or without looping, mute it, or disable the source.
 */
using System;
using UnityEngine;

namespace AlmeVik
{
    public class BackgroundSoundHandle : MonoBehaviour
    {
        AudioSource source;

        public static BackgroundSoundHandle instance;

        void Awake()
        {
            source = GetComponent<AudioSource>();
            instance = this;
        }

        public void Play(AudioClip clip, bool repeated)
        {
            // The loop flag is set before Play, so it applies to the playback that Play starts.
            if (repeated)
                source.loop = true;
            else
                source.loop = false;
            source.clip = clip;
            source.Play();
        }

        public void setMute(Boolean mute)
        {
            source.mute = mute;
        }

        public void setEnable(Boolean enable)
        {
            source.enabled = enable;
        }
    }
}
