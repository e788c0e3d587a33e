/*
 * UI navigation input module that reads named axes and buttons through InputManager instead of
 * Unity's Input. It tries several names in order, so both an arcade stick and a keyboard can drive
 * the menu. In each Process call the selected object first gets an update event; a move event, and
 * then submit or cancel, follow only while no earlier event was used. Held movement repeats at
 * most actionsPerSecond times per second, but a newly pressed direction moves at once. The
 * constructor copies the instance's name arrays into static fields so other code can read them
 * without a reference to the module.
 */
namespace UnityEngine.EventSystems {
    [AddComponentMenu("Event/In Between Input Module")]
    public class InBetweenInputModule : PointerInputModule {
        private float m_NextAction;
        /// <summary>
        /// Static, so changing it sets the repeat rate for every instance; 5 gives one held move
        /// every 0.2 seconds.
        /// </summary>
        public static float actionsPerSecond = 5f;
        /// <summary>
        /// The four static arrays are filled only by the constructor, so they hold whatever the
        /// most recently constructed instance had at that moment.
        /// </summary>
        public static string[] hAxes;
        public static string[] vAxes;
        public static string[] sButtons;
        public static string[] cButtons;

        /// <summary>
        /// Order matters for the readers below: the first name with a nonzero value wins, so the
        /// arcade stick takes precedence over the keyboard.
        /// </summary>
        public string[] horizontalAxes = new string[] { "GravityLeftRight", //Arcade Stick
                                                        "LeftRight", //Keyboard 
                                                        };

        public string[] verticalAxes = new string[] { "GravityUpDown", //Arcade Stick
                                                        "UpDown", //Keyboard 
                                                        };

        public string[] submitButtons = new string[] { "Fire1" };
        public string[] cancelButtons = new string[] { "Cancel" };
        public bool allowActivationOnMobileDevice;

        /// <summary>
        /// True when any listed button went down this frame; an empty array gives false.
        /// </summary>
        public static bool GetButtonsDown(string[] buttons) {
            foreach (string btn in buttons) {
                if (InputManager.GetButtonDown(btn)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like GetButtonsDown, but true while any listed button is held.
        /// </summary>
        public static bool GetButtons(string[] buttons) {
            foreach (string btn in buttons) {
                if (InputManager.GetButton(btn)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first nonzero raw value in array order, not a sum or the largest. E.g. stick
        /// 0 and keyboard -1 give -1, while stick 0.3 and keyboard 1 give 0.3.
        /// </summary>
        public static float GetAxesRaw(string[] axes) {
            foreach (string a in axes) {
                float ai = InputManager.GetAxisRaw(a);
                if (ai != 0) {
                    return ai;
                }
            }
            return 0;
        }

        /// <summary>
        /// Smoothed counterpart of GetAxesRaw with the same first-nonzero rule.
        /// </summary>
        public static float GetAxes(string[] axes) {
            foreach (string a in axes) {
                float ai = InputManager.GetAxis(a);
                if (ai != 0) {
                    return ai;
                }
            }
            return 0;
        }

        protected InBetweenInputModule() {
            hAxes = horizontalAxes;
            vAxes = verticalAxes;
            sButtons = submitButtons;
            cButtons = cancelButtons;
        }

        public override bool IsModuleSupported() {
            // Check for mouse presence instead of whether touch is supported,
            // as you can connect mouse to a tablet and in that case we'd want
            // to use StandaloneInputModule for non-touch input events.
            return allowActivationOnMobileDevice || Input.mousePresent;
        }

        /// <summary>
        /// After the base check passes, the module takes over only when submit or cancel is newly
        /// pressed or a horizontal or vertical name is held.
        /// </summary>
        public override bool ShouldActivateModule() {
            if (!base.ShouldActivateModule())
                return false;

            var shouldActivate = GetButtonsDown(submitButtons);
            shouldActivate |= GetButtonsDown(cancelButtons);
            // The axis names are passed to GetButtons, so each one is read as a button through
            // InputManager.
            shouldActivate |= GetButtons(horizontalAxes);
            shouldActivate |= GetButtons(verticalAxes);
            return shouldActivate;
        }

        public override void ActivateModule() {
            base.ActivateModule();
            var toSelect = eventSystem.currentSelectedGameObject;
            // Falls back to the EventSystem's first selected object when nothing is selected.
            if (toSelect == null)
                toSelect = eventSystem.firstSelectedGameObject;

            // Clearing and then setting the same object makes the EventSystem send deselect and
            // select again, so the selection is re-highlighted even when it did not change.
            eventSystem.SetSelectedGameObject(null, GetBaseEventData());
            eventSystem.SetSelectedGameObject(toSelect, GetBaseEventData());
        }

        public override void DeactivateModule() {
            base.DeactivateModule();
            ClearSelection();
        }

        /// <summary>
        /// Process submit keys.
        /// </summary>
        private bool SendSubmitEventToSelectedObject() {
            // With nothing selected, no submit or cancel event is sent.
            if (eventSystem.currentSelectedGameObject == null)
                return false;

            var data = GetBaseEventData();
            // Submit and cancel are checked separately, so pressing both in one frame sends both
            // events to the same object with the same data.
            if (GetButtonsDown(submitButtons))
                ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);

            if (GetButtonsDown(cancelButtons))
                ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
            // True when any handler marked the shared event data as used.
            return data.used;
        }

        /// <summary>
        /// A newly pressed direction always passes; a held direction passes only after
        /// m_NextAction, which SendMoveEventToSelectedObject sets.
        /// </summary>
        private bool AllowMoveEventProcessing(float time) {
            bool allow = GetButtonsDown(horizontalAxes);
            allow |= GetButtonsDown(verticalAxes);
            allow |= (time > m_NextAction);
            return allow;
        }

        private Vector2 GetRawMoveVector() {
            Vector2 move = Vector2.zero;

            move.x = GetAxesRaw(horizontalAxes);
            move.y = GetAxesRaw(verticalAxes);
            // On a fresh press, a nonzero raw value is snapped to -1 or 1, so the first step
            // counts as a full push even from a slight tilt; held input keeps its raw value.
            if (GetButtonsDown(horizontalAxes)) {
                if (move.x < 0)
                    move.x = -1f;
                if (move.x > 0)
                    move.x = 1f;
            }
            if (GetButtonsDown(verticalAxes)) {
                if (move.y < 0)
                    move.y = -1f;
                if (move.y > 0)
                    move.y = 1f;
            }
            return move;
        }

        private bool SendMoveEventToSelectedObject() {
            float time = Time.unscaledTime;

            if (!AllowMoveEventProcessing(time))
                return false;

            Vector2 movement = GetRawMoveVector();
            // 0.6 is the dead zone GetAxisEventData uses to pick the move direction.
            var axisEventData = GetAxisEventData(movement.x, movement.y, 0.6f);
            // The event is sent only for a nonzero vector, but the repeat timer below is reset
            // either way. So an idle frame that passes the timer also starts a new
            // 1/actionsPerSecond wait.
            if (!Mathf.Approximately(axisEventData.moveVector.x, 0f)
                || !Mathf.Approximately(axisEventData.moveVector.y, 0f)) {
                ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, axisEventData, ExecuteEvents.moveHandler);
            }
            // E.g. with actionsPerSecond 5 and time 3.0, held movement can fire again after 3.2.
            m_NextAction = time + 1f / actionsPerSecond;
            return axisEventData.used;
        }

        private bool SendUpdateEventToSelectedObject() {
            if (eventSystem.currentSelectedGameObject == null)
                return false;

            var data = GetBaseEventData();
            ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
            return data.used;
        }

        /// <summary>
        /// Process keys for navigating the GUI.
        /// </summary>
        public override void Process() {
            // The selected object handles the frame first; if it uses the update event, move and
            // submit are skipped this frame.
            bool usedEvent = SendUpdateEventToSelectedObject();

            // With navigation events turned off on the EventSystem, moves, submit and cancel are
            // all skipped, but the update event above is still sent.
            if (eventSystem.sendNavigationEvents) {
                if (!usedEvent)
                    usedEvent |= SendMoveEventToSelectedObject();

                // A used move event blocks submit and cancel in the same frame.
                if (!usedEvent)
                    SendSubmitEventToSelectedObject();
            }
        }
    }
}
