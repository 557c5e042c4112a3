using System;
using UnityEngine;

namespace Zensator
{
    /// <summary>
    /// Plays the effect clips that are set in the scene.
    /// </summary>
    public class JSoundManager : SingletonDonDestoryMono<JSoundManager>
    {
        public AudioSource EffectSource;
        public AudioClip[] EffectClips = new AudioClip[0];

        /// <summary>
        /// Plays the named clip once at that volume; an unknown name plays nothing. Every caller
        /// passes 0 for option, and nothing says what it does.
        /// </summary>
        public void PlayEffectSync(string name, float volume, int option)
        {
            AudioClip clip = Array.Find(EffectClips, c => c.name == name);
            if (clip != null)
            {
                EffectSource.PlayOneShot(clip, volume);
            }
        }
    }
}
