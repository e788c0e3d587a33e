/*
 * Plays a clip on an AudioSource added at runtime when the mind image forwards its enter message,
 * and can stop the clip on the exit message.
 */
namespace MindImageEvent {
    using UnityEngine;

    public class PlayAudio : MonoBehaviour {
        public AudioClip audioClip;
        public float volume = 1.0f;

        public bool stopOnExit;

        private AudioSource audioSource;

        private void Start() {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.clip = audioClip;
            audioSource.volume = volume;
        }

        private void OnMindEnter() {
            audioSource.Play();
        }

        private void OnMindExit() {
            if (stopOnExit) {
                audioSource.Stop();
            }
        }
    }
}
