using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    /// <summary>
    /// Class to contain all parameters to define the pritalio settings for:<br/>
    /// - Tool-Exchange
    /// </summary>
    public class PritalioSettings_ToolExchange
    {
        /// <summary>
        /// a member only for better remembering the active pritalio
        /// the active pritalio is needed for defining which properties should be shown
        /// </summary>
        private PritalioController m_Pritalio;

        /// <summary>
        /// contains the XY-position of the tool exchanger for the auxiliary clamp
        /// </summary>
        private Point2D m_ToolExchangePositionForAuxiliaryClamp_mm;
        /// <summary>
        /// contains the XY-position of the tool exchanger for the main clamp
        /// </summary>
        private Point2D m_ToolExchangePositionForMainClamp_mm;
        /// <summary>
        /// contains the XY-position of the depth sensor
        /// </summary>
        private Point2D m_DepthSensorPosition_mm;
        /// <summary>
        /// contains the distance which the magazine should move to open/close
        /// </summary>
        private double m_ToolMagazineOutwardMovement_mm;


        /// <summary>
        /// Tool spot the active tool sits in; -1 until a real spot is set or loaded.
        /// </summary>
        private int m_ActiveToolSpot;

        /// <summary>
        /// default-constructor
        /// </summary>
        public PritalioSettings_ToolExchange()
            : this(null)
        {
        }


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public PritalioSettings_ToolExchange
        (PritalioController thePritalio)
        {
            // Init all members

            // This member must be set first => other members can call code depending on member m_Pritalio
            m_Pritalio = thePritalio;


            // The -1/-1 positions are the defaults until real machine positions are set or loaded.
            m_DepthSensorPosition_mm = new Point2D(-1, -1);

            m_ToolExchangePositionForAuxiliaryClamp_mm = new Point2D(-1, -1);
            m_ToolExchangePositionForMainClamp_mm = new Point2D(-1, -1);

            // Default magazine travel is 20 mm.
            m_ToolMagazineOutwardMovement_mm = 20;


            m_ActiveToolSpot = -1;
        }

        /// <summary>
        /// Represents all Tool-Exchange settings as string.
        /// </summary>
        public override string ToString()
        {
            return "Tool Exchange Settings";
        }

        #region static members

        /// <summary>
        /// Sets the members of <paramref name="theOutput"/> equal to the members of <paramref name="theInput"/>.
        /// </summary>
        public static void DeepCopy
        (PritalioSettings_ToolExchange theInput,
        ref PritalioSettings_ToolExchange theOutput)
        {
            // A null input makes the output null too, so the caller's reference is replaced rather
            // than left holding old values.
            if (theInput == null)
            {
                theOutput = null;
                return;
            }
            // Create new instance of theOutput if neccessary
            if (theOutput == null)
            {
                // A new output goes through the constructor so the controller is set before the
                // copied values.
                theOutput = new PritalioSettings_ToolExchange(theInput.m_Pritalio);
            }
            else
            {
                theOutput.m_Pritalio = theInput.m_Pritalio;
            }

            // Point2D values are assigned, not rebuilt, so the output shares whatever the input
            // holds.
            theOutput.m_ToolExchangePositionForAuxiliaryClamp_mm = theInput.m_ToolExchangePositionForAuxiliaryClamp_mm;
            theOutput.m_ToolExchangePositionForMainClamp_mm = theInput.m_ToolExchangePositionForMainClamp_mm;

            theOutput.m_DepthSensorPosition_mm = theInput.m_DepthSensorPosition_mm;

            theOutput.m_ToolMagazineOutwardMovement_mm = theInput.m_ToolMagazineOutwardMovement_mm;

            // Copies every field, so a field added to this class also needs a line here or copies
            // will keep its default.
            theOutput.m_ActiveToolSpot = theInput.m_ActiveToolSpot;
        }


        #endregion
        
        #region Member properties

        /// <summary>
        /// gets / sets the member m_Pritalio
        /// </summary>
        internal PritalioController Pritalio
        {
            get
            {
                return m_Pritalio;
            }
            set
            {
                m_Pritalio = value;
            }
        }

        /// <summary>
        /// Returns the XY-position of the tool exchanger.
        /// [mm] <br/>
        /// Should only be visible for pritalios, which use a tool exchanger.
        /// </summary>
        [Browsable(true)]
        public Point2D ToolExchangePositionForAuxiliaryClamp_mm
        {
            get
            {
                return m_ToolExchangePositionForAuxiliaryClamp_mm;
            }
            set
            {
                m_ToolExchangePositionForAuxiliaryClamp_mm = value;
            }
        }
        /// <summary>
        /// Written only when no controller is known or the machine changes tools from the side with
        /// a helper, so settings saved without a controller still keep this value.
        /// </summary>
        public bool ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm()
        {
            return this.m_Pritalio == null 
                || this.m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER;
        }
        /// <summary>
        /// Returns the XY-position of the tool exchanger.
        /// [mm] <br/>
        /// Should only be visible for pritalios, which use a tool exchanger.
        /// </summary>
        [Browsable(true)]
        public Point2D ToolExchangePositionForMainClamp_mm
        {
            get
            {
                return m_ToolExchangePositionForMainClamp_mm;
            }
            set
            {
                m_ToolExchangePositionForMainClamp_mm = value;
            }
        }
        /// <summary>
        /// Same rule as the auxiliary clamp position: only side exchange with helper, or no
        /// controller.
        /// </summary>
        public bool ShouldSerializeToolExchangePositionForMainClamp_mm()
        {
            return this.m_Pritalio == null
                || this.m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER;
        }

        /// <summary>
        /// returns the XY-position of the depth sensor
        /// [mm]
        /// </summary>
        [Browsable(true)]
        public Point2D DepthSensorPosition_mm
        {
            get
            {
                return m_DepthSensorPosition_mm;
            }
            set
            {
                m_DepthSensorPosition_mm = value;
            }
        }
        /// <summary>
        /// Checked with null first, so an unconnected application or one without a tool controller
        /// still writes the depth sensor position.
        /// </summary>
        public bool ShouldSerializeDepthSensorPosition_mm()
        {
            // Show only for old mechanical height adjuster. But for this one show also if application is not connected to anything.
            return this.m_Pritalio == null
                || this.m_Pritalio.ToolController == null
                || this.m_Pritalio.ToolController.MillingDepthAdjuster is GALDELIO.Machines.Pritalio.ToolControlling.MillingDepthAdjuster_H100;
        }

        /// <summary>
        /// Returns the distance to which driving to move out the magazine to open/close the door. 
        /// [mm] <br/>
        /// Should only be visible for pritalios, which use a tool exchanger.
        /// </summary>
        [Browsable(true)]
        public double ToolMagazineOutwardMovement_mm
        {
            get
            {
                return m_ToolMagazineOutwardMovement_mm;
            }
            set
            {
                m_ToolMagazineOutwardMovement_mm = value;
            }
        }
        /// <summary>
        /// Magazine travel is only written for side exchange with helper, or when no controller is
        /// known.
        /// </summary>
        public bool ShouldSerializeToolMagazineOutwardMovement_mm()
        {
            return this.m_Pritalio == null
                || this.m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER;
        }

        /// <summary>
        /// the tool spot number the tool is in
        /// </summary>
        public int ActiveToolSpot
        {
            get
            {
                return m_ActiveToolSpot;
            }
            set
            {
                m_ActiveToolSpot = value;
            }
        }
        /// <summary>
        /// Machines that keep the active spot in their own memory do not write it here, so only one
        /// copy of it is stored.
        /// </summary>
        public bool ShouldSerializeActiveToolSpot()
        {
            return m_Pritalio == null
                || !m_Pritalio.SupportsWritingToMachineMemory;
        }

        #endregion
                
    }// class PritalioSettings_ToolExchange
}
