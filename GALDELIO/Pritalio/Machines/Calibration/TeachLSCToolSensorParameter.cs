/*
 * Holds the state of a calibration teach sequence as a plain settable object: which step of the
 * Actions enum is running, which step failed, whether a read succeeded, and the milling settings
 * of spindle speed, depth and 2D position. No member checks or limits values, and each property
 * simply reads or writes its backing field. Any order of calls is therefore allowed, and callers
 * must keep the values consistent. ActionEventArgs carries one Actions value so a step can be
 * passed to event handlers.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;

    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.Utility;

    /// <summary> TeachLSCToolSensorParameter description</summary>
    public class TeachLSCToolSensorParameter
    {
        /// <summary>
        /// Sets, whether read was successful or not 
        /// </summary>
        private bool m_ReadSuccess;


        /// <summary> Constructors of TeachLSCToolSensorParameter</summary>
        public TeachLSCToolSensorParameter()
        {
            this.m_ReadSuccess = false;
            // Both action fields start at None rather than the enum's default of Prepare, its zero
            // member, so a fresh object reports no step running and none failed.
            this.ActiveAction = Actions.None;
            this.ActionFailed = Actions.None;

            // set default milling parameters
            this.SpindleRotation_rpm = 30000;
            // Milling defaults are 30000 rpm and a depth of 0.018 mm; they are only starting
            // values that callers overwrite through the setters.
            this.MillingDepth_mm = 0.018;
            // Both coordinates start at -9999, and the setter replaces the whole point.
            this.Position_mm = new Point2D(-9999d, -9999d);
        }


        /// <summary> EventArgs for <code>TeachLSCToolSensorParameter.ActionChanged</code>  </summary>
        public class ActionEventArgs : EventArgs
        {
            /// <summary> Action of this specific EventArgs </summary>
            private Actions m_Action;

            /// <summary> Constructors of ActionEventArgs</summary>
            /// <param name="theAction">Action specified for this eventargs</param>
            public ActionEventArgs(Actions theAction)
            {
                this.m_Action = theAction;
            }

            /// <summary> Get the Action from within this eventargs </summary>
            public Actions Action
            {
                get
                {
                    return this.m_Action;
                }

                // The carried action can be replaced after construction because the field is not
                // readonly.
                set
                {
                    this.m_Action = value;
                }
            }
        }

        public enum Actions
        {
            Prepare, 
            PickupTool, 
            AdjustTool, 
            MoveToPosition, 
            Drill, 
            Read, 
            Exit, 
            ParameterSync, 
            /// <summary>
            /// Members are numbered implicitly by order, from Prepare = 0 to None = 8, so inserting
            /// or reordering entries changes their integer values.
            /// </summary>
            None
        }

        #region MEMBERS
        private Actions m_ActiveAction;

        /// <summary>
        /// Kept apart from the active action, so the failing step stays recorded after ActiveAction
        /// is changed.
        /// </summary>
        private Actions m_ActionFailed;

        private int m_SpindleRotation_rpm;

        private double m_MillingDepth_mm;

        private Point2D m_Position_mm;
        #endregion MEMBERS

        #region PROPERTIES
        public Actions ActiveAction
        {
            get
            {
                return this.m_ActiveAction;
            }

            set
            {
                this.m_ActiveAction = value;
            }
        }

        public Actions ActionFailed
        {
            get
            {
                return this.m_ActionFailed;
            }

            set
            {
                this.m_ActionFailed = value;
            }
        }
        public int SpindleRotation_rpm
        {
            get
            {
                return this.m_SpindleRotation_rpm;
            }

            set
            {
                this.m_SpindleRotation_rpm = value;
            }
        }
        public double MillingDepth_mm
        {
            get
            {
                return this.m_MillingDepth_mm;
            }

            set
            {
                this.m_MillingDepth_mm = value;
            }
        }

        public Point2D Position_mm
        {
            get
            {
                return this.m_Position_mm;
            }

            set
            {
                this.m_Position_mm = value;
            }
        }

        /// <summary>
        /// Starts false and changes only when a caller sets it; nothing here ties it to the Read
        /// action.
        /// </summary>
        public bool ReadSuccess
        {
            get
            {
                return this.m_ReadSuccess;
            }

            set
            {
                this.m_ReadSuccess = value;
            }
        }
        #endregion PROPERTIES
    }
}
