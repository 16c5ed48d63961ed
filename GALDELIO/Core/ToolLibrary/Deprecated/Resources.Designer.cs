namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Core.ToolLibrary.Deprecated.Resources", typeof(Resources).Assembly);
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

        internal static string Common_Version
        {
            get { return ResourceManager.GetString("Common_Version", resourceCulture); }
        }

        internal static string ToolEditDlg_StringMessageToolTypeName
        {
            get { return ResourceManager.GetString("ToolEditDlg_StringMessageToolTypeName", resourceCulture); }
        }

        internal static string LaserCutCircle
        {
            get { return ResourceManager.GetString("LaserCutCircle", resourceCulture); }
        }

        internal static string LaserCutBridges
        {
            get { return ResourceManager.GetString("LaserCutBridges", resourceCulture); }
        }

        internal static string LaserCutBridgesAndCircle
        {
            get { return ResourceManager.GetString("LaserCutBridgesAndCircle", resourceCulture); }
        }

        internal static string MechanicalMicroDrill
        {
            get { return ResourceManager.GetString("MechanicalMicroDrill", resourceCulture); }
        }
    }
}
