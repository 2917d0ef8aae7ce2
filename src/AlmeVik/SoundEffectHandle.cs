/*
 * Exposes the AudioSource on its object through a static instance set in Awake, for sound effects
 * played once or looped. Both play methods set loop and replace the clip on the single source, so
 * a new effect stops whatever that source was playing.
 */
using System;
using UnityEngine;

namespace AlmeVik
{
    public class SoundEffectHandle : MonoBehaviour
    {
        AudioSource source;

        public static SoundEffectHandle instance;

        void Awake()
        {
            source = GetComponent<AudioSource>();
            instance = this;
        }

        public void PlayOneShot(AudioClip clip)
        {
            source.loop = false;
            source.clip = clip;
            source.Play();
        }

        public void PlayRepeat(AudioClip clip)
        {
            source.loop = true;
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
