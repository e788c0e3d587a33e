/*
 * Switches an Anger.FollowPlayer chaser on or off from a button trigger. Follow mode enables
 * chasing while triggered, DontFollow mode disables it while triggered, and release inverts
 * either. The chaser's enabled flag is saved and restored as one boolean.
 */
namespace ButtonTrigger {
    using UnityEngine;

    public class FollowPlayer : MonoBehaviour, ITriggerable, IResettable {
        public enum ActivationType {
            Follow,
            DontFollow
        }

        public Anger.FollowPlayer targetFollower;

        /// <summary>
        /// With the default of DontFollow, an unconfigured trigger stops the chaser while it is
        /// pressed.
        /// </summary>
        public ActivationType activationType = ActivationType.DontFollow;

        public void Trigger(bool activated) {
            if (activated) {
                if (activationType == ActivationType.DontFollow) {
                    targetFollower.enabled = false;
                } else {
                    targetFollower.enabled = true;
                }
            } else {
                if (activationType == ActivationType.DontFollow) {
                    targetFollower.enabled = true;
                } else {
                    targetFollower.enabled = false;
                }
            }
        }

        public void SaveObjectState(System.IO.BinaryWriter writer) {
            writer.Write(targetFollower.enabled);
        }

        public void RestoreObjectState(System.IO.BinaryReader reader) {
            targetFollower.enabled = reader.ReadBoolean();
        }
    }
}
