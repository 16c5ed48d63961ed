using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    // PritalioSettings_Material
    //
    // Attributes are used for categorization!

    /// <summary>
    /// This class holds all settings related to the material to be processed.
    /// </summary>
    public class PritalioSettings_Material
    {
        /// <summary>
        /// Distance from material ground (board lower bound) to 
        /// cross of camera crosshairs is calculated and filled here.<br />
        /// on init: -1<br />
        /// after calibration: -1;>-1
        /// </summary>
        private double m_Offset25DMaterialToCamera_mm;

        /// <summary>
        /// In machine coordinates!
        /// </summary>
        private double m_Offset25DTeaching_SheetThickness_mm;

        /// <summary>
        /// This flag needs configuration tools support, so the default is false
        /// </summary>
        private bool m_IsMKHPPlateMounted;

        /// <summary>
        /// Height needs configuration too.
        /// </summary>
        private double m_MKHPPlateHeight_mm;

        /// <summary>
        /// Set to true to inhibit re-reading of 2.5D Plate Thickness while operating.<br />
        /// This is no real 2.5D, this is just 3D without probing laser at the top of the spindle!
        /// </summary>
        private bool m_IsPure25DMode;

        /// <summary>
        /// Use only if IsPure25DMode==true. This distance is added to m_Offset25DMaterialToCamera_mm
        /// </summary>
        private double m_Fixture25DPlateThickness_mm;

        /// <summary>
        /// Copper thickness taken from GUI to 
        /// be added the board thickness.
        /// </summary>
        private double m_Material_SurfaceThickness_mm;

        /// <summary>
        /// An empty string means no material type has been chosen, and the value is then left out
        /// of serialization.
        /// </summary>
        private string m_Material_InsertedType;

        /// <summary>
        /// The distance from the material ground to be offset from the top surface. 
        /// default is 0mm.
        /// </summary>
        private double m_Material_SurfaceLevel_mm;

        /// <summary>
        /// Indicates if the processed material is a PCB. Default is true.
        /// </summary>
        private Boolean m_Material_IsPCB;

        /// <summary>
        /// Construction for toolcontroller object, will initialize Pritalio to NULL!
        /// </summary>
        public PritalioSettings_Material()
            : this(null)
        {
        }

        /// <summary>
        /// Construction with an assigned Pritalio.
        /// </summary>
        /// <param name="thePritalio">Assign to pritalio!</param>
        public PritalioSettings_Material(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
        {
            // The controller may be null; only the Material_InsertedType setter uses it, and it
            // checks for null.
            m_Pritalio = thePritalio;

            // Default values
            m_IsMKHPPlateMounted = false;
            // Defaults: a surface thickness of -1 means "not specified", and a material-to-camera
            // offset of -1 means "not yet calibrated".
            m_MKHPPlateHeight_mm = 6.00;

            m_Material_SurfaceThickness_mm = -1;
            m_Material_InsertedType = String.Empty;
            m_Material_SurfaceLevel_mm = 0;
            m_Material_IsPCB = true;

            m_Offset25DMaterialToCamera_mm = -1;
            m_Offset25DTeaching_SheetThickness_mm = 0.1d;
            m_Fixture25DPlateThickness_mm = 0.0d;
            m_IsPure25DMode = false;
        }

        /// <summary>
        /// External access to Pritalio for basic initialization and serialize functions ONLY!!
        /// </summary>
        internal GALDELIO.Machines.Pritalio.Machine.PritalioController Pritalio
        {
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

        /// <summary>
        /// The assigned Pritalio controller, may be null.
        /// </summary>
        private GALDELIO.Machines.Pritalio.Machine.PritalioController m_Pritalio;

        public override string ToString()
        {
            return "Material Settings";
        }

        /// <summary>
        /// Support for Deep copy configuring tool<br />
        /// The Pritalio reference is taken over from the input, not cloned.<br />
        /// </summary>
        /// <param name="theInput">The settings to copy from.</param>
        /// <param name="theOutput">The settings to copy to; created if null, set to null if the input is null.</param>
        public static void DeepCopy(PritalioSettings_Material theInput, ref PritalioSettings_Material theOutput)
        {
            if (theInput == null)
            {
                theOutput = null;
                return;
            }
            // An existing output object is reused, so references held to it by others see the
            // copied values.
            if (theOutput == null)
            {
                theOutput = new PritalioSettings_Material(theInput.m_Pritalio);
            }
            else
            {
                // The controller reference is shared, not cloned, so both objects drive the same
                // machine.
                theOutput.m_Pritalio = theInput.m_Pritalio;
            }

            // Every field is copied here; a newly added field has to be added to this list as
            // well, or copies silently keep its default.
            theOutput.m_IsMKHPPlateMounted = theInput.m_IsMKHPPlateMounted;
            theOutput.m_MKHPPlateHeight_mm = theInput.m_MKHPPlateHeight_mm;

            theOutput.m_Material_SurfaceThickness_mm = theInput.m_Material_SurfaceThickness_mm;
            theOutput.m_Material_InsertedType = theInput.m_Material_InsertedType;
            theOutput.m_Material_SurfaceLevel_mm = theInput.m_Material_SurfaceLevel_mm;
            theOutput.m_Material_IsPCB = theInput.m_Material_IsPCB;

            theOutput.m_Offset25DMaterialToCamera_mm = theInput.m_Offset25DMaterialToCamera_mm;
            theOutput.m_Offset25DTeaching_SheetThickness_mm = theInput.m_Offset25DTeaching_SheetThickness_mm;
            theOutput.m_IsPure25DMode = theInput.m_IsPure25DMode;
            theOutput.m_Fixture25DPlateThickness_mm = theInput.m_Fixture25DPlateThickness_mm;
        }

        #region 2.5D related properties

        /// <summary>
        /// 2.5D distance to camera (mm)
        /// </summary>
        [CategoryAttribute("2.5D")]
        public double Offset25DMaterialToCamera_mm
        {
            get { return m_Offset25DMaterialToCamera_mm; }
            set { m_Offset25DMaterialToCamera_mm = value; }
        }

        /// <summary>
        /// See <code>PritalioSettings_Material.Offset25DMaterialToCamera_mm</code>
        /// </summary>
        /// <returns>true if teaching was applied already</returns>
        public bool ShouldSerializeOffset25DMaterialToCamera_mm()
        {
            // Only a positive offset is written; the -1 set before calibration, and also 0, stay
            // out of the serialized settings.
            return (this.m_Offset25DMaterialToCamera_mm > 0);
        }

        /// <summary>
        /// 2.5D teaching sheet thickness in transformed Z (mm)
        /// </summary>
        [CategoryAttribute("2.5D")]
        public double Offset25DTeaching_SheetThickness_mm
        {
            get { return m_Offset25DTeaching_SheetThickness_mm; }
            set { m_Offset25DTeaching_SheetThickness_mm = value; }
        }

        /// <summary>
        /// Support for Modularity!
        /// </summary>
        [CategoryAttribute("MKHP Plate")]
        public bool IsMKHPPlateMounted
        {
            get { return m_IsMKHPPlateMounted; }
            set { m_IsMKHPPlateMounted = value; }
        }

        /// <summary>
        /// Height of the MKHP plate (mm)
        /// </summary>
        [CategoryAttribute("MKHP Plate")]
        public double MKHPPlateHeight_mm
        {
            get { return m_MKHPPlateHeight_mm; }
            set { m_MKHPPlateHeight_mm = value; }
        }

       
        /// <summary>
        /// 2.5D pure flag
        /// </summary>
        [ReadOnlyAttribute(true)]
        [XmlIgnore]
        public bool IsPure25DMode
        {
            get { return m_IsPure25DMode; }
            set { m_IsPure25DMode = value; }
        }

        /// <summary>
        /// 2.5D plate thickness in mm
        /// </summary>
        [CategoryAttribute("2.5D")]
        public double Fixture25DPlateThickness_mm
        {
            get { return m_Fixture25DPlateThickness_mm; }
            set { m_Fixture25DPlateThickness_mm = value; }
        }


        #endregion 2.5D related properties

        #region Material IDs and dimensions used for drilling

        /// <summary>
        /// Board Copper thickness above GND
        /// </summary>
        [DisplayName(" Material Copper Thickness (mm)")]
        [CategoryAttribute("Surface")]
        public double Material_SurfaceThickness_mm
        {
            get
            {
                return m_Material_SurfaceThickness_mm;
            }
            set
            {
                m_Material_SurfaceThickness_mm = value;
            }
        }

        /// <summary>
        /// Indicates if Material copper thickness has been specified!
        /// </summary>
        [Browsable(false)]
        public Boolean Material_SurfaceThickness_mmSpecified
        {
            get
            {
                // The tolerance treats -1 as unset but accepts 0 and any small rounding error
                // around 0 as a specified thickness.
                return (m_Material_SurfaceThickness_mm > -0.000001);
            }
        }

        /// <summary>
        /// Material Thickness specified?
        /// </summary>
        /// <returns>true if the copper thickness has been specified</returns>
        public Boolean ShouldSerializeMaterial_SurfaceThickness_mm()
        {
            // An unset thickness is left out of serialization, so on load it keeps the -1 default.
            return Material_SurfaceThickness_mmSpecified;
        }

        /// <summary>
        /// The inserted type (Revision B flexmat type etc.). Used to display Covers an Confirmation dialogs
        /// </summary>
        [CategoryAttribute("Material")]
        public string Material_InsertedType
        {
            get
            {
                return m_Material_InsertedType;
            }
            set
            {
                // Every assignment, including the same value again or one made during
                // deserialization, triggers a tool parameter sync once a controller with a
                // ToolController is attached.
                m_Material_InsertedType = value;
                // Tool parameters depend on the inserted material type
                if ((m_Pritalio != null) && (m_Pritalio.ToolController != null))
                {
                    m_Pritalio.ToolController.SyncToolParameters();
                }
            }
        }

        /// <summary>
        /// Indicates if material type has been configured. On default not!
        /// </summary>
        /// <returns>true if a material type is set</returns>
        public Boolean ShouldSerializeMaterial_InsertedType()
        {
            // A null or empty type is not written, so on load the field keeps the empty default.
            return (!string.IsNullOrEmpty(m_Material_InsertedType));
        }


        /// <summary>
        /// The surface level offset applied to the material (mm)
        /// </summary>
        [CategoryAttribute("Material")]
        public double Material_SurfaceLevel_mm
        {
            get
            {
                return m_Material_SurfaceLevel_mm;
            }
            set
            {
                m_Material_SurfaceLevel_mm = value;
            }
        }

        /// <summary>
        /// Indicates if the processed material is a PCB.
        /// </summary>
        [CategoryAttribute("Material")]
        public Boolean Material_IsPCB
        {
            get { return m_Material_IsPCB; }
            set { m_Material_IsPCB = value; }
        }

        #endregion Material IDs and dimensions used for drilling
    }
}
