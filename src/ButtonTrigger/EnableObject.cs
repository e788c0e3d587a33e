/*
 * Shows or hides targetObject from a button trigger. Enable mode activates it while triggered and
 * deactivates it on release, and Disable mode does the reverse. Its active flag is saved and
 * restored as one boolean.
 */
namespace ButtonTrigger {
    using UnityEngine;

    public class EnableObject : MonoBehaviour, ITriggerable, IResettable {
        public enum ActivationType {
            Enable,
            Disable
        }

        public ActivationType activationType;

        public GameObject targetObject;

        public void Trigger(bool activated) {
            if (activated) {
                if (activationType == ActivationType.Enable) {
                    targetObject.SetActive(true);
                } else {
                    targetObject.SetActive(false);
                }
            } else {
                if (activationType == ActivationType.Enable) {
                    targetObject.SetActive(false);
                } else {
                    targetObject.SetActive(true);
                }
            }
        }

        public void SaveObjectState(System.IO.BinaryWriter writer) {
            // Save and restore must stay symmetric: exactly one bool is written here and one is
            // read back.
            writer.Write(targetObject.activeSelf);
        }

        public void RestoreObjectState(System.IO.BinaryReader reader) {
            targetObject.SetActive(reader.ReadBoolean());
        }
    }
}
