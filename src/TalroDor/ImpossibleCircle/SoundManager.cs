/*
 * Plays fail and touch sound effects through one AudioSource found in the scene, using PlayOneShot
 * so that a new clip layers over any clip already playing.
 */
using UnityEngine;

namespace TalroDor.ImpossibleCircle {
    public class SoundManager : MonoBehaviour {
        private AudioSource _audioSource;
        AudioSource audioSource {
            get {
                // The search runs on first use and is cached, but it repeats on each access while
                // no AudioSource exists.
                if (_audioSource == null) {
                    _audioSource = FindObjectOfType<AudioSource>();
                }
                return _audioSource;
            }
        }
        [SerializeField]
        AudioClip soundFail, soundTouch;
        public void PlayFail() {
            audioSource.PlayOneShot(soundFail);
        }

        public void PlayTouch() {
            audioSource.PlayOneShot(soundTouch);
        }
    }
}
