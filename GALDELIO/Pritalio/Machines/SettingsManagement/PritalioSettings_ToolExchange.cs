/*
 * Holds the tool exchange settings of one PritalioController: clamp exchange positions, the tool
 * magazine outward movement, the micro cutter width map, the TPC, TMC and LSC check parameters,
 * and the active tool spot. The constructor sets defaults and, when a controller with
 * DefaultMovementValues is given, takes ReferenceAfterToolOperation from it. DeepCopy writes every
 * field of one instance into a new or existing one. Each public setting has a ShouldSerialize
 * method, following the .NET naming pattern, that decides whether it is written out. Many of these
 * check the controller's capabilities, and a null controller lets all of them through.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Machine;
using static GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting.MicroCutterMap;
using System.Drawing.Design;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public class PritalioSettings_ToolExchange
    {
        #region Members

        /// <summary>
        /// Controller whose capabilities gate serialization. When it is null, every
        /// capability-gated ShouldSerialize method returns true. DeepCopy passes this reference on
        /// unchanged, so copies share the same controller.
        /// </summary>
        PritalioController m_Pritalio;

        /// <summary>
        /// Default 20 mm. It is serialized only when there is no controller or the controller has
        /// an automatic tool exchange.
        /// </summary>
        double    m_AutoFocusSafetyDistance_mm         = 20;

        // Position for tool exchange with the pneumatic clamp
        Point2D   m_ToolExchangePositionForAuxiliaryClamp_mm;

        // Position for tool exchange with the original clamp
        Point2D   m_ToolExchangePositionForMainClamp_mm;

        // Movement of the tool magazine outwards to ensure interruption of light barrier 
        // movement occurs after pushing out the last tool of last exchange.
        double    m_ToolMagazineOutwardMovement_mm     = 20;

        // List of microcutter width pairs
        private List<WidthPair> m_MicroCutterMap;

        #region Tool_Position_Check

        // Focus position of the TPC cameras
        double    m_TPCZPosition_mm                    = -1;

        // Is the TPC function enabled?
        bool      m_EnableTPC                          = false;

        #endregion

        #region Tool_Mouting_Check

        // Is the TMC function enabled?
        bool      m_EnableTMC                          = false;

        // Divide reference value by this factor to become the limit value.
        // If tool hole is above
        double    m_TMCFactorType1                     = 3;

        // Divide reference value by this factor to become the limit value.
        // If tool hole is above
        double    m_TMCFactorType2                     = 2.5;

        // Last read value from TMC Algo
        double    m_LastReadTMCValue                   = -1;

        // Last read reference value from TMC Algo
        double    m_LastReadTMCReferenceValue          = -1;

        // The radius of the empty holder
        double    m_TMCRadius_mm                       = 1.55;

        // Show ignore button if TPC finds something amiss
        bool      m_TPCSkip                            = false;

        // Max deviation from center before TPC returns toolposition as error
        double    m_TPCMaxDeviation_mm                 = 1.0;

        #endregion

        //Lost Step check stuff
        private double m_LSCZPosition_mm = -1;
        /// <summary>
        /// LSC defaults to enabled with a 0.07 mm limit, while TPC and TMC start disabled.
        /// </summary>
        private double m_MaxLSCDeviation_mm = 0.07;
        private bool m_EnableLSC = true;
        /// <summary>
        /// Starts false. The constructor overwrites it from the controller's DefaultMovementValues
        /// when both are present.
        /// </summary>
        private bool m_ReferenceAfterToolOperation = false;

        /// <summary>
        /// The constructor resets this to -1. It is persisted only when the controller does not
        /// support writing to machine memory (see ShouldSerializeActiveToolSpot).
        /// </summary>
        private int m_ActiveToolSpot;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor for serializers and designers that need one. It behaves
        /// exactly like passing a null controller, so only the field defaults apply.
        /// </summary>
        public PritalioSettings_ToolExchange()
            : this( null )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio">null is allowed and will use default values</param>
        public PritalioSettings_ToolExchange( PritalioController thePritalio )
        {
            // Both clamp positions start at (-1, -1) until configured.
            m_ToolExchangePositionForMainClamp_mm      = new Point2D( -1, -1 );
            m_ToolExchangePositionForAuxiliaryClamp_mm = new Point2D( -1, -1 );
            // An empty list, not null, so ShouldSerializeMicroCutterMap can read Count. With zero
            // pairs it returns false and nothing is written.
            m_MicroCutterMap = new List<WidthPair>();

            // Both levels are checked. If either the controller or its DefaultMovementValues is
            // null, the field keeps its false default.
            if ( thePritalio != null && thePritalio.DefaultMovementValues != null )
            {
                m_ReferenceAfterToolOperation = thePritalio.DefaultMovementValues.ReferenceAfterToolOperation;
            }

                // The controller is stored even when null, which switches every capability check
                // below to its "serialize" branch.
                m_Pritalio = thePritalio;
            m_ActiveToolSpot = -1;
        }

        #endregion

        #region ToString
        public override string ToString()
        {
            // Uses the text TranslationController returns for this key and object as the display
            // label, instead of the type name.
            return TranslationController.tr("_l___edit_toolexchange", this);
        }
        #endregion

        #region Copy

        /// <summary>
        /// When theOutput already exists, its fields are overwritten in place, so every holder of
        /// that reference sees the new values.
        /// </summary>
        public static void DeepCopy( PritalioSettings_ToolExchange theInput, ref PritalioSettings_ToolExchange theOutput )
        {
            // A null input makes the caller's reference null. An object that reference held before
            // is left as it was.
            if ( theInput == null )
            {
                theOutput = null;
                return;
            }
            if ( theOutput == null )
            {
                theOutput = new PritalioSettings_ToolExchange( theInput.m_Pritalio );
            }

            // This also covers an existing target that belonged to a different controller: it now
            // points at the input's controller.
            theOutput.m_Pritalio                               = theInput.m_Pritalio;

            theOutput.m_AutoFocusSafetyDistance_mm             = theInput.m_AutoFocusSafetyDistance_mm;

            theOutput.m_ToolExchangePositionForAuxiliaryClamp_mm = theInput.m_ToolExchangePositionForAuxiliaryClamp_mm;
            theOutput.m_ToolExchangePositionForMainClamp_mm    = theInput.m_ToolExchangePositionForMainClamp_mm;
            theOutput.m_ToolMagazineOutwardMovement_mm         = theInput.m_ToolMagazineOutwardMovement_mm;

            // The list and its pairs are copied, so each object has its own MicroCutterMap.
            theOutput.m_MicroCutterMap = theInput.m_MicroCutterMap == null ? null : theInput.m_MicroCutterMap.ConvertAll( p => new WidthPair { Z_mm = p.Z_mm, Width_mm = p.Width_mm } );

            theOutput.m_TPCZPosition_mm                        = theInput.m_TPCZPosition_mm;
            theOutput.m_EnableTPC                              = theInput.m_EnableTPC;

            theOutput.m_TMCFactorType1                         = theInput.m_TMCFactorType1;
            theOutput.m_TMCFactorType2                         = theInput.m_TMCFactorType2;

            theOutput.m_EnableTMC                              = theInput.m_EnableTMC;
            // The last read TMC values are copied as well, even though they are never serialized.
            theOutput.m_LastReadTMCValue                       = theInput.m_LastReadTMCValue;
            theOutput.m_LastReadTMCReferenceValue              = theInput.m_LastReadTMCReferenceValue;
            theOutput.m_TMCRadius_mm                           = theInput.m_TMCRadius_mm;
            theOutput.m_TPCSkip                                = theInput.m_TPCSkip;

            theOutput.m_TPCMaxDeviation_mm                     = theInput.m_TPCMaxDeviation_mm;

            theOutput.m_MaxLSCDeviation_mm                     = theInput.m_MaxLSCDeviation_mm;
            theOutput.m_EnableLSC                              = theInput.m_EnableLSC;
            theOutput.m_LSCZPosition_mm                        = theInput.m_LSCZPosition_mm;
            // The input's value wins over whatever the target's constructor took from
            // DefaultMovementValues.
            theOutput.m_ReferenceAfterToolOperation            = theInput.m_ReferenceAfterToolOperation;

            theOutput.m_ActiveToolSpot = theInput.m_ActiveToolSpot;
        }

        #endregion

        #region Properties
        #region NotSaved

        /// <summary>
        /// Being internal, this property stays out of the public members that serializers and the
        /// property grid work with. The controller link is set only in code.
        /// </summary>
        internal PritalioController Pritalio
        {
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

        #endregion

        #region Settings

        [Browsable(true)]
        public double AutoFocusSafetyDistance_mm
        {
            get { return m_AutoFocusSafetyDistance_mm; }
            set { m_AutoFocusSafetyDistance_mm = value; }
        }
        public bool ShouldSerializeAutoFocusSafetyDistance_mm()
        {
            // Written when there is no controller or the machine reports an automatic tool
            // exchange, otherwise omitted.
            return ( m_Pritalio == null || m_Pritalio.HasAutoToolExchange );
        }

        [Browsable(true)]
        public Point2D ToolExchangePositionForAuxiliaryClamp_mm
        {
            get { return m_ToolExchangePositionForAuxiliaryClamp_mm; }
            set { m_ToolExchangePositionForAuxiliaryClamp_mm = value; }
        }
        public bool ShouldSerializeToolExchangePositionForAuxiliaryClamp_mm()
        {
            // Clamp positions apply only to the FROMSIDE_WITHHELPER exchange type. Any other type
            // leaves them out of the saved settings.
            return ( m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER );
        }

        [Browsable(true)]
        public Point2D ToolExchangePositionForMainClamp_mm
        {
            get { return m_ToolExchangePositionForMainClamp_mm; }
            set { m_ToolExchangePositionForMainClamp_mm = value; }
        }
        public bool ShouldSerializeToolExchangePositionForMainClamp_mm()
        {
            // Same rule as the auxiliary clamp position, so both positions are written together or
            // not at all.
            return ( m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER );
        }

        [Browsable( true )]
        public double ToolMagazineOutwardMovement_mm
        {
            get { return m_ToolMagazineOutwardMovement_mm; }
            set { m_ToolMagazineOutwardMovement_mm = value; }
        }
        public bool ShouldSerializeToolMagazineOutwardMovement_mm()
        {
            // The outward magazine movement is tied to the same FROMSIDE_WITHHELPER exchange type
            // as the clamp positions.
            return ( m_Pritalio == null || m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER );
        }

        [Description( "Width map for the microctter." )]
        public List<WidthPair> MicroCutterMap
        {
            get { return m_MicroCutterMap; }
            set { m_MicroCutterMap = value; }
        }
        public bool ShouldSerializeMicroCutterMap()
        {
            // Reads Count directly, relying on the list the constructor creates. For example, a
            // map holding two pairs is written, while an empty one is skipped.
            return ( m_MicroCutterMap.Count > 0 );
        }


        #endregion

        #region Tool_Position_Check

        [Browsable(true)]
        [Description("Camera Focus Position for Tool Position Check")]
        public double TPCZPosition_mm
        {
            get { return m_TPCZPosition_mm; }
            set { m_TPCZPosition_mm = value; }
        }
        public bool ShouldSerializeTPCZPosition_mm()
        {
            // The TPC focus position is gated like the auto focus distance, yet EnableTPC below is
            // always written.
            return ( m_Pritalio == null || m_Pritalio.HasAutoToolExchange );
        }

        [Browsable(true)]
        [Description("Enable or disable Tool Position Check")]
        public bool EnableTPC
        {
            get { return m_EnableTPC; }
            set { m_EnableTPC = value; }
        }
        public bool ShouldSerializeEnableTPC()
        {
            // The enable flags and the TMC and TPC parameters below return true unconditionally,
            // so they are saved for every machine type.
            return true;
        }
 
        #endregion

        #region Tool_Mouting_Check
 
        [Browsable(true)]
        [Description("Enable or disable Tool Mounting Check")]
        public bool EnableTMC
        {
            get { return m_EnableTMC; }
            set { m_EnableTMC = value; }
        }
        public bool ShouldSerializeEnableTMC()
        {
            return true;
        }
 
        [Browsable(true)]
        [Description("Reference gray value will be divided by this factor. If toolholder hole gray value is above this reference/factor value holder is loaded.")]
        public double TMCFactorType1
        {
            get { return m_TMCFactorType1; }
            set { m_TMCFactorType1 = value; }
        }
        public bool ShouldSerializeTMCFactorType1()
        {
            return true;
        }
        [Browsable(true)]
        [Description("Currently used for SX3 with UEye XS Cameras. Reference gray value will be divided by this factor. If toolholder hole gray value is above this reference/factor value holder is loaded.")]
        public double TMCFactorType2
        {
            get { return m_TMCFactorType2; }
            set { m_TMCFactorType2 = value; }
        }
        public bool ShouldSerializeTMCFactorType2()
        {
            return true;
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [Description("Last read value from TMC Algo")]
        public double LastReadTMCValue
        {
            get { return m_LastReadTMCValue; }
            set { m_LastReadTMCValue = value; }
        }
        public bool ShouldSerializeLastReadTMCValue()
        {
            // Never written, so after loading the value falls back to the field default of -1.
            return false;
        }
        [Browsable(true)]
        [ReadOnly(true)]
        [Description("Last read reference value from TMC Algo")]
        public double LastReadTMCReferenceValue
        {
            get { return m_LastReadTMCReferenceValue; }
            set { m_LastReadTMCReferenceValue = value; }
        }
        public bool ShouldSerializeLastReadTMCReferenceValue()
        {
            // Also never written; it defaults to -1 after loading, like LastReadTMCValue.
            return false;
        }
 
        [Browsable(true)]
        [Description( "Radius of the empty holder." )]
        public double TMCRadius_mm
        {
            get { return m_TMCRadius_mm; }
            set { m_TMCRadius_mm = value; }
        }
        public bool ShouldSerializeTMCRadius_mm()
        {
            return true;
        }
 
        [Browsable(true)]
        [Description("Show ignore button if TPC finds something amiss")]
        public bool TPCSkip
        {
            get { return m_TPCSkip; }
            set { m_TPCSkip = value; }
        }
        public bool ShouldSerializeTPCSkip()
        {
            return true;
        }
 
        [Browsable(true)]
        [Description("Max deviation from center before TPC returns toolposition as error")]
        public double TPCMaxDeviation_mm
        {
            get { return m_TPCMaxDeviation_mm; }
            set { m_TPCMaxDeviation_mm = value; }
        }
        public bool ShouldSerializeTPCMaxDeviation_mm()
        {
            return true;
        }
 
        #endregion

        #region Lost_Step_Check
 
        [Browsable(true)]
        [Description("Camera Position for Lost Step Check fiducial")]
        public double LSCZPosition_mm
        {
            get { return m_LSCZPosition_mm; }
            set { m_LSCZPosition_mm = value; }
        }
        public bool ShouldSerializeLSCZPosition_mm()
        {
            // LSC position and deviation are saved only without a controller or with an automatic
            // tool exchange. EnableLSC is saved always.
            return ( m_Pritalio == null || m_Pritalio.HasAutoToolExchange );
        }

        [Browsable(true)]
        [Description("Maximum allowed deviation in mm for LCS")]
        public double MaxLSCDeviation_mm
        {
            get { return m_MaxLSCDeviation_mm; }
            set { m_MaxLSCDeviation_mm = value; }
        }
        public bool ShouldSerializeMaxLSCDeviation_mm()
        {
            return ( m_Pritalio == null || m_Pritalio.HasAutoToolExchange );
        }

        [Browsable(true)]
        [Description( "Enable or disable Lost Step Check" )]
        public bool EnableLSC
        {
            get { return m_EnableLSC; }
            set { m_EnableLSC = value; }
        }
        public bool ShouldSerializeEnableLSC()
        {
            return true;
        }
 
        /// <summary>
        /// Unlike its neighbours it has no ShouldSerialize method, so the serializer's default
        /// handling applies. Its starting value comes from the controller in the constructor.
        /// </summary>
        [Browsable(true)]
        [Description( "Shall machine reference z-axis after laying down or picking up tool" )]
        public bool ReferenceAfterToolOperation
        {
            get { return m_ReferenceAfterToolOperation; }
            set { m_ReferenceAfterToolOperation = value; }
        }
 
        #endregion

        /// <summary>
        /// Has no Browsable attribute, unlike the settings above.
        /// </summary>
        public int ActiveToolSpot
        {
            get { return m_ActiveToolSpot; }
            set { m_ActiveToolSpot = value; }
        }
        public bool ShouldSerializeActiveToolSpot()
        {
            // Persisted only when there is no controller or the controller reports no support for
            // writing to machine memory.
            return ( m_Pritalio == null || !m_Pritalio.SupportsWritingToMachineMemory );
        }

        #endregion

    }
}
