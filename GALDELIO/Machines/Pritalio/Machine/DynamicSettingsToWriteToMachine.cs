using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.Machine
{
    /// <summary>
    /// This class should be used for all dynamic settings that may arise from different programs and that should be written as soon as the current program is finished
    /// </summary>
    public partial class DynamicSettingsToWriteToMachine
    {
        #region members
        /// <summary>
        /// Null when built by the XML serializer; initValues then falls back to defaults.
        /// </summary>
        private PritalioController m_Pritalio; // reference to pritalio controller
        /// <summary>
        /// Only the serializer constructor sets this explicitly; the other constructor leaves it at
        /// the field default of false.
        /// </summary>
        private bool m_HasSuccesfullyReadFromMachine; // has the machine send these values successfull?

        private int m_InternalChecksum;

        private List<string> m_ToolsInMagazine;
        private List<double> m_Tools_PresentCycles;

        private double m_JumpSpeedXY_mm_s; // set speed of movement to work over
        private double m_JumpSpeedZ_mm_s; // set speed of movement to work over
        #endregion

        #region constructors
        /// <summary>
        /// This is the constructor used for serialization.
        /// </summary>
        public DynamicSettingsToWriteToMachine()
        {
            this.m_Pritalio = null;
            this.m_HasSuccesfullyReadFromMachine = false;

            initValues();
        }

        /// <summary>
        /// standard constructor, used to initialize all values with the one from the pritalio
        /// </summary>
        /// <param name="thePritalio">Reference to the pritalio to initialize all variables with current value</param>
        public DynamicSettingsToWriteToMachine(PritalioController thePritalio)
        {
            this.m_Pritalio = thePritalio;
            initValues();
        }

        public int InternalChecksum { get => m_InternalChecksum; set => m_InternalChecksum = value; }

        #endregion

        #region properties

        /// <summary>
        /// reference to the Pritalio controller instance
        /// </summary>
        [XmlIgnore]
        public PritalioController Pritalio { get => m_Pritalio; set => m_Pritalio = value; }
    
        /// <summary>
        /// boolean to check if this values has successfully read from machine
        /// </summary>
        [XmlIgnore]
        public bool HasSuccesfullyReadFromMachine { get => m_HasSuccesfullyReadFromMachine; set => m_HasSuccesfullyReadFromMachine = value; }

        /// <summary>
        /// The XmlSerializer writes a member only when its matching "Specified" property is true;
        /// the empty setters ignore input on read.
        /// </summary>
        [XmlIgnore]
        public bool ToolsInMagazineSpecified
        {
            // Null and empty lists are both left out of the XML, so a round trip turns an empty
            // list into a null one.
            get { return m_ToolsInMagazine != null && m_ToolsInMagazine.Count > 0; }
            set { }
        }
        public List<string> ToolsInMagazine { get => m_ToolsInMagazine; set => m_ToolsInMagazine = value; }
        [XmlIgnore]
        public bool Tools_PresentCyclesSpecified
        {
            get { return m_Tools_PresentCycles != null && m_Tools_PresentCycles.Count > 0; }
            set { }
        }
        public List<double> Tools_PresentCycles { get => m_Tools_PresentCycles; set => m_Tools_PresentCycles = value; }
        [XmlIgnore]
        public bool JumpSpeedXY_mm_sSpecified
        {
            // Zero or negative speeds count as unset and are not written; a speed of 0 mm/s read
            // back stays at whatever initValues set.
            get { return m_JumpSpeedXY_mm_s > 0; }
            set { }
        }
        public double JumpSpeedXY_mm_s { get => m_JumpSpeedXY_mm_s; set => m_JumpSpeedXY_mm_s = value; }
        [XmlIgnore]
        public bool JumpSpeedZ_mm_sSpecified
        {
            get { return m_JumpSpeedZ_mm_s > 0; }
            set { }
        }
        public double JumpSpeedZ_mm_s { get => m_JumpSpeedZ_mm_s; set => m_JumpSpeedZ_mm_s = value; }

        #endregion

        #region private and protected methods

        /// <summary>
        /// initialize all values depending on the state of m_Pritalio
        /// </summary>
        /// <returns></returns>
        private void initValues()
        {
             // Both the controller and its settings must exist to copy live values; otherwise
             // defaults are used.
             if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
            {
                initWithDefaultValues();
                return;
            }

            
            initValuesFromPritalio();
            return;
        }
        #endregion

        #region public methods

        public Result SynchronizeValuesToMachine()
        {
            return Result.Successful;
        }
        #endregion
    }
}
