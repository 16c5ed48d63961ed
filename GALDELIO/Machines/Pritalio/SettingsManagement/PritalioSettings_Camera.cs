/*
 * Holds the camera settings of a Pritalio machine for XML storage and property-grid editing. Each
 * ShouldSerialize method lets XmlSerializer leave out a value still at its unset state, so reading
 * the file back keeps the constructor's default. DeepCopy moves every field from one instance into
 * another. The property grid sees the tri-state HasCamera as a plain checkbox.
 * ShouldShowIsCameraMounted decides from a controller whether that checkbox is offered.
 */
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    public class PritalioSettings_Camera
    {
        #region members
        /// <summary>
        /// -1.0 marks "not measured yet". XmlIgnore keeps it out of the file, so it never survives
        /// a save and load.
        /// </summary>
        private double m_CurrentFocusDistanceToSurface_mm;
        private string m_DevicePath;
        private double m_Camera_WaitingTimeAutoFocus_s;
        private TripleState m_HasCamera;
        /// <summary>
        /// The constructor does not set this, so it starts at the enum's zero value.
        /// </summary>
        private Auxiliaries.Camera.CameraLensType m_LensType;
        #endregion

        #region lifecycle

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method instead of into it.
        /// </summary>
        [DebuggerStepThrough()]
        public PritalioSettings_Camera()
        {
            // initialize members
            m_DevicePath = string.Empty;
            m_Camera_WaitingTimeAutoFocus_s = 0.0;
            m_HasCamera = TripleState.Undefined;
            m_CurrentFocusDistanceToSurface_mm = -1.0;    // will be estimated after auto focus
        }

        #endregion

        #region methods, public

        [DebuggerStepThrough()]
        public override string ToString()
        {
            return "Camera Settings";
        }

        /// <summary>
        /// use for deep object copy
        /// </summary>
        [DebuggerStepThrough()]
        public static void DeepCopy(PritalioSettings_Camera theInput,
                                          ref PritalioSettings_Camera theOutput)
        {
            // A null source gives a null target, dropping any instance the caller passed in.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }
            // An existing target is filled in place, so other references to it see the copied
            // values.
            if (theOutput == null)
            {
                theOutput = new PritalioSettings_Camera();
            }
            theOutput.m_DevicePath = theInput.m_DevicePath;
            theOutput.m_Camera_WaitingTimeAutoFocus_s = theInput.m_Camera_WaitingTimeAutoFocus_s;
            theOutput.m_HasCamera = theInput.m_HasCamera;
            theOutput.m_CurrentFocusDistanceToSurface_mm = theInput.m_CurrentFocusDistanceToSurface_mm;
            // Every field is copied. A new field must be added here too or copies will silently
            // lose it.
            theOutput.m_LensType = theInput.m_LensType;
        }
        #endregion

        /// <summary>
        /// Set by auto focus, not present in XML file.
        /// </summary>
        [XmlIgnore()]
        public double CurrentFocusDistanceToSurface_mm { get => m_CurrentFocusDistanceToSurface_mm; set => m_CurrentFocusDistanceToSurface_mm = value; }

        #region DevicePath
        public string DevicePath
        {
            get { return m_DevicePath; }
            set { m_DevicePath = value; }
        }
        [DebuggerStepThrough()]
        public bool ShouldSerializeDevicePath()
        {
            // A null or empty path is not written, and reading the file back leaves the
            // constructor's empty string.
            return !(string.IsNullOrEmpty(m_DevicePath));
        }
        // reset not needed
        #endregion

        #region Camera_WaitingTimeAutoFocus_s
        public double Camera_WaitingTimeAutoFocus_s
        {
            get { return m_Camera_WaitingTimeAutoFocus_s; }
            set { m_Camera_WaitingTimeAutoFocus_s = value; }
        }
        [DebuggerStepThrough()]
        public bool ShouldSerializeCamera_WaitingTimeAutoFocus_s()
        {
            // Only values above 0.001 are written. A stored 0.0005 is dropped, so reloading yields
            // 0.0.
            return m_Camera_WaitingTimeAutoFocus_s > 0.001;
        }
        // reset not needed
        #endregion

        #region HasCamera
        [Browsable(false)]
        public TripleState HasCamera
        {
            get { return m_HasCamera; }
            set { m_HasCamera = value; }
        }
        [DebuggerStepThrough()]
        public bool ShouldSerializeHasCamera()
        {
            // Undefined is left out of the file, so it reloads as Undefined from the constructor.
            return (!(m_HasCamera == TripleState.Undefined));
        }

        /// <summary>
        /// For property grid output etc
        /// </summary>
        [XmlIgnore()]
        [Browsable(true)]
        [DisplayName("Is Camera Mounted")]
        public bool PropertyGridAccessToHasCamera
        {
            // Undefined and False both show as unchecked.
            get { return m_HasCamera == TripleState.True; }
            set
            {
                bool didchangevalue = false;
                if (value == true)
                {
                    if (m_HasCamera != TripleState.True)
                    {
                        m_HasCamera = TripleState.True;
                        didchangevalue = true;
                    }
                }
                else
                {
                    // Clearing the box only changes a True value. Undefined stays Undefined,
                    // counts as no change and shows no message.
                    if (m_HasCamera == TripleState.True)
                    {
                        m_HasCamera = TripleState.False;
                        didchangevalue = true;
                    }
                }

                if (didchangevalue)
                {
                    // The notice appears only on a real change, and nothing in this setter applies
                    // the new value to the machine.
                    UI.UIHelper.TopMostMessage(
                                "Changed values will be applied when reconnecting the machine.",
                                "Is Camera Mounted changed",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }

        [DebuggerStepThrough()]
        public static bool ShouldShowIsCameraMounted(Machine.PritalioController thePritalio)
        {
            // if thePritalio not set, it was NULL-call to Type discovery. In this case, we want to show it anyway as default. If not NULL, we check setting first
            if (thePritalio != null)
            {
                // Only Excluded hides the checkbox. A null controller, or any other availability,
                // shows it.
                if (thePritalio.DefaultCameraAvailability == GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Excluded)
                {
                    return false;
                }
            }
            return true;
        }
        // no reset
        #endregion

        [Category("Lens Type")]
        public CameraLensType LensType
        {
            get => m_LensType;
            set => m_LensType = value;
        }

        [DebuggerStepThrough()]
        public bool ShouldSerializeLensType()
        {
            // Unknown is not written, so a lens type never chosen stays out of the file.
            return (!(m_LensType == CameraLensType.Unknown));
        }
    }
}
