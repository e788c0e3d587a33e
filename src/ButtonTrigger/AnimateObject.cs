/*
 * Drives a legacy Animation clip from a button trigger. Start plays the clip, but in Play and
 * PingPong modes it holds the clip at speed zero. Trigger then sets the speed by mode: Play runs
 * forward while active and halts on release, Pause runs until activated and then freezes, and
 * PingPong runs forward on activation and backward on release. A reset rewinds the clip and
 * restores the Start-time speeds.
 */
namespace ButtonTrigger {
    using UnityEngine;

    public class AnimateObject : MonoBehaviour, ITriggerable, IResettable {
        public enum ActivationType {
            Play,
            Pause,
            PingPong
        }

        public ActivationType activationType;

        public Animation targetAnimation;

        private bool startPos = false;

        private string clipName;

        private void Start() {
            clipName = targetAnimation.clip.name;
            if (activationType == ActivationType.PingPong) {
                // ClampForever holds the clip on its last frame instead of ending playback, so a
                // later speed of -1 can run it back.
                targetAnimation[clipName].wrapMode = WrapMode.ClampForever;
            }
            targetAnimation.Play();
            if (activationType == ActivationType.Play) {
                targetAnimation[clipName].speed = 0.0f;
            } else if (activationType == ActivationType.PingPong) {
                targetAnimation[clipName].speed = 0.0f;
            }
        }

        private void LateUpdate() {
            if (activationType == ActivationType.PingPong) {
                // Keeps time inside 0..length so that a later speed change moves away from the
                // clip's edge at once, without first working back through an overshoot.
                if (targetAnimation[clipName].time <= 0.0f) {
                    targetAnimation[clipName].time = 0.0f;
                } else if (targetAnimation[clipName].time >= targetAnimation[clipName].length) {
                    targetAnimation[clipName].time = targetAnimation[clipName].length;
                }
            }
        }

        public void Trigger(bool activated) {
            if (activated) {
                if (activationType == ActivationType.Pause) {
                    targetAnimation[clipName].speed = 0.0f;
                } else {
                    targetAnimation[clipName].speed = 1.0f;
                }
            } else {
                if (activationType == ActivationType.Play) {
                    targetAnimation[clipName].speed = 0.0f;
                } else if (activationType == ActivationType.PingPong) {
                    targetAnimation[clipName].speed = -1.0f;
                } else {
                    targetAnimation[clipName].speed = 1.0f;
                }
            }
        }

        public void SaveObjectState(System.IO.BinaryWriter writer) { }
        public void RestoreObjectState(System.IO.BinaryReader reader) {
            // Nothing is saved. Restore rewinds to the first frame, leaves Pause mode running and
            // holds the other modes still.
            targetAnimation.Rewind();
            if (activationType == ActivationType.Pause) {
                targetAnimation[clipName].speed = 1.0f;
            } else {
                targetAnimation[clipName].speed = 0.0f;
            }
        }

    }
}
