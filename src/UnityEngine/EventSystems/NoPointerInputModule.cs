/*
 * A UI input module that moves and activates the selection from axis and button input only, never
 * pointer events. It reads either Unity's Input or the InputManager class, depending on driver.
 * Each Process first sends an update-selected event to the selected object. If navigation events
 * are on and the selected object did not use the earlier event, it then sends a move event,
 * throttled by inputActionsPerSecond, and after that submit and cancel. Activating restores the
 * current or first-selected object. Deactivating clears the selection. m_NextAction is the only
 * state carried between frames.
 */
using UnityEngine;

namespace UnityEngine.EventSystems
{
    [AddComponentMenu("Event/No Pointer Input Module")]
    public class NoPointerInputModule : PointerInputModule
    {
        public enum Driver
        {
            Input,
            InputManager
        }

        /// <summary>
        /// Unscaled time after which a held axis may send another move; a fresh axis press ignores
        /// it.
        /// </summary>
        private float m_NextAction;

        public NoPointerInputModule.Driver driver;

        [SerializeField]
        private bool m_AllowActivationOnMobileDevice;

        [SerializeField]
        private string m_HorizontalAxis = "Horizontal";

        [SerializeField]
        private string m_VerticalAxis = "Vertical";

        [SerializeField]
        private string m_SubmitButton = "Submit";
        [SerializeField]
        private string m_CancelButton = "Cancel";

        /// <summary>
        /// The default of 10 gives 0.1 seconds between repeated moves while an axis is held.
        /// </summary>
        [SerializeField]
        private float m_InputActionsPerSecond = 10f;

        protected NoPointerInputModule()
        {
        }

        public bool allowActivationOnMobileDevice
        {
            get
            {
                return this.m_AllowActivationOnMobileDevice;
            }
            set
            {
                this.m_AllowActivationOnMobileDevice = value;
            }
        }

        public float inputActionsPerSecond
        {
            get
            {
                return this.m_InputActionsPerSecond;
            }
            set
            {
                this.m_InputActionsPerSecond = value;
            }
        }

        public string horizontalAxis
        {
            get
            {
                return this.m_HorizontalAxis;
            }
            set
            {
                this.m_HorizontalAxis = value;
            }
        }

        public string verticalAxis
        {
            get
            {
                return this.m_VerticalAxis;
            }
            set
            {
                this.m_VerticalAxis = value;
            }
        }

        public string submitButton
        {
            get
            {
                return this.m_SubmitButton;
            }
            set
            {
                this.m_SubmitButton = value;
            }
        }

        public string cancelButton
        {
            get
            {
                return this.m_CancelButton;
            }
            set
            {
                this.m_CancelButton = value;
            }
        }

        public override bool IsModuleSupported()
        {
            // Without the mobile flag, a device with no mouse never runs this module.
            return allowActivationOnMobileDevice || Input.mousePresent;
        }

        public override bool ShouldActivateModule()
        {
            // After the base check, the module activates on the frame submit or cancel goes down,
            // or while either axis reads nonzero, through whichever driver is chosen.
            if (!base.ShouldActivateModule())
                return false;

            var shouldActivate = false;
            if (driver == Driver.Input)
            {
                shouldActivate = Input.GetButtonDown(this.m_SubmitButton);
                shouldActivate |= Input.GetButtonDown(this.m_CancelButton);
                shouldActivate |= !Mathf.Approximately(Input.GetAxisRaw(this.m_HorizontalAxis), 0.0f);
                shouldActivate |= !Mathf.Approximately(Input.GetAxisRaw(this.m_VerticalAxis), 0.0f);
            }
            else
            {
                shouldActivate = InputManager.GetButtonDown(m_SubmitButton);
                shouldActivate |= InputManager.GetButtonDown(m_CancelButton);
                shouldActivate |= !Mathf.Approximately(InputManager.GetAxisRaw(m_HorizontalAxis), 0.0f);
                shouldActivate |= !Mathf.Approximately(InputManager.GetAxisRaw(m_VerticalAxis), 0.0f);
            }
            return shouldActivate;
        }

        public override void ActivateModule()
        {
            base.ActivateModule();
            var toSelect = this.eventSystem.currentSelectedGameObject;
            if (toSelect == null)
                toSelect = this.eventSystem.firstSelectedGameObject;

            // Setting the same object again would send no events, so clearing first makes the
            // object get a fresh select event.
            this.eventSystem.SetSelectedGameObject(null, this.GetBaseEventData());
            this.eventSystem.SetSelectedGameObject(toSelect, this.GetBaseEventData());
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();
            ClearSelection();
        }

        public override void Process()
        {
            // If the selected object's update handler marks the data used, no move or submit is
            // sent this frame.
            bool usedEvent = SendUpdateEventToSelectedObject();

            if (eventSystem.sendNavigationEvents)
            {
                if (!usedEvent)
                    usedEvent |= SendMoveEventToSelectedObject();

                if (!usedEvent)
                    SendSubmitEventToSelectedObject();
            }

        }

        /// <summary>
        /// Process submit keys.
        /// </summary>
        private bool SendSubmitEventToSelectedObject()
        {
            // With nothing selected, submit and cancel are dropped and false is returned.
            if (this.eventSystem.currentSelectedGameObject == null)
                return false;

            var data = GetBaseEventData();
            if (driver == Driver.Input)
            {
                if (Input.GetButtonDown(m_SubmitButton))
                    ExecuteEvents.Execute(this.eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);

                if (Input.GetButtonDown(m_CancelButton))
                    ExecuteEvents.Execute(this.eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
            }
            else
            {
                if (InputManager.GetButtonDown(m_SubmitButton))
                    ExecuteEvents.Execute(this.eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);

                if (InputManager.GetButtonDown(m_CancelButton))
                    ExecuteEvents.Execute(this.eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);
            }
            // Submit and cancel can both fire in one frame on the same data, so used reports
            // either one.
            return data.used;
        }

        private bool AllowMoveEventProcessing(float time)
        {
            if (driver == Driver.Input)
            {
                // Axis names go to GetButtonDown, so a fresh press of an axis bypasses the
                // throttle; otherwise only time past m_NextAction allows a move.
                bool allow = Input.GetButtonDown(m_HorizontalAxis);
                allow |= Input.GetButtonDown(m_VerticalAxis);
                allow |= (time > m_NextAction);
                return allow;
            }
            else
            {
                bool allow = InputManager.GetButtonDown(m_HorizontalAxis);
                allow |= InputManager.GetButtonDown(m_VerticalAxis);
                allow |= (time > m_NextAction);
                return allow;
            }
        }

        private Vector2 GetRawMoveVector()
        {
            Vector2 move = Vector2.zero;

            // With InputManager, only an axis pressed this frame gives movement, snapped to ±1, so
            // holding an axis yields zero. With Input, raw values pass through and only a fresh
            // press snaps: a first-frame 0.4 becomes 1, and a later held 0.4 stays 0.4.
            if (driver == Driver.InputManager)
            {
                if (InputManager.GetButtonDown(m_HorizontalAxis))
                {
                    move.x = InputManager.GetAxisRaw(m_HorizontalAxis);
                    if (move.x < 0)
                        move.x = -1f;
                    if (move.x > 0)
                        move.x = 1f;
                }

                if (InputManager.GetButtonDown(m_VerticalAxis))
                {
                    move.y = InputManager.GetAxisRaw(m_VerticalAxis);
                    if (move.y < 0)
                        move.y = -1f;
                    if (move.y > 0)
                        move.y = 1f;
                }
            }
            else
            {
                move.x = Input.GetAxisRaw(m_HorizontalAxis);
                move.y = Input.GetAxisRaw(m_VerticalAxis);
                if (Input.GetButtonDown(m_HorizontalAxis))
                {
                    if (move.x < 0)
                        move.x = -1f;
                    if (move.x > 0)
                        move.x = 1f;
                }
                if (Input.GetButtonDown(m_VerticalAxis))
                {
                    if (move.y < 0)
                        move.y = -1f;
                    if (move.y > 0)
                        move.y = 1f;
                }
            }

            return move;
        }

        /// <summary>
        /// Process keyboard events.
        /// </summary>
        private bool SendMoveEventToSelectedObject()
        {
            float time = Time.unscaledTime;

            if (!AllowMoveEventProcessing(time))
                return false;

            Vector2 movement = GetRawMoveVector();
            // 0.6 is the dead zone GetAxisEventData uses to pick the move direction, so a held 0.4
            // gives no direction.
            var axisEventData = GetAxisEventData(movement.x, movement.y, 0.6f);
            if (!Mathf.Approximately(axisEventData.moveVector.x, 0f)
                || !Mathf.Approximately(axisEventData.moveVector.y, 0f))
            {
                ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, axisEventData, ExecuteEvents.moveHandler);
            }
            // Set even when no move was sent: at 10 per second the next held move waits 0.1
            // seconds. A rate of 0 makes it infinite, leaving only fresh presses.
            m_NextAction = time + 1f / m_InputActionsPerSecond;
            return axisEventData.used;
        }
        
        private bool SendUpdateEventToSelectedObject()
        {
            if (eventSystem.currentSelectedGameObject == null)
                return false;
            var data = GetBaseEventData();
            // Sent every frame while something is selected, before any move or submit handling.
            ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
            return data.used;
        }
    }
}
