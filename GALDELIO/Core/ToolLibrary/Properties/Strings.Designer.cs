namespace GALDELIO.Core.ToolLibrary.Properties
{
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Core.ToolLibrary.Properties.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string StandardTool_ContourRouter_38mm_1mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_ContourRouter_38mm_1mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_ContourRouter_38mm_2mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_ContourRouter_38mm_2mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_36mm_08mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_36mm_08mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_36mm_1mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_36mm_1mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_36mm_2mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_36mm_2mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_36mm_3mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_36mm_3mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_38mm_1mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_38mm_1mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_38mm_2mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_38mm_2mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_RF_36mm_015mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_RF_36mm_015mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_RF_36mm_025mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_RF_36mm_025mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_EndMill_RF_36mm_04mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_EndMill_RF_36mm_04mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_LaserCT_01mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_LaserCT_01mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_LaserC_01mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_LaserC_01mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_LaserC_PW104_08mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_LaserC_PW104_08mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_LaserPD_01mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_LaserPD_01mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_Laser_01mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_Laser_01mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_Laser_PW104_08mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_Laser_PW104_08mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_MicroCutter_36mm_01mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_MicroCutter_36mm_01mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_02mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_02mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_03mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_03mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_04mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_04mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_05mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_05mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_06mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_06mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_07mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_07mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_085mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_085mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_08mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_08mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_09mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_09mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_11mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_11mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_12mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_12mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_13mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_13mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_14mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_14mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_15mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_15mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_16mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_16mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_17mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_17mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_18mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_18mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_19mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_19mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_1mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_1mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_20mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_20mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_21mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_21mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_22mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_22mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_23mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_23mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_24mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_24mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_28mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_28mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_295mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_295mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_29mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_29mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_SpiralDrill_38mm_3mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_SpiralDrill_38mm_3mm_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_UNKNOWN_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_UNKNOWN_DisplayName", resourceCulture); }
        }

        internal static string StandardTool_UniversalCutter_36mm_02mm_DisplayName
        {
            get { return ResourceManager.GetString("StandardTool_UniversalCutter_36mm_02mm_DisplayName", resourceCulture); }
        }
    }
}
