using System.Collections.Generic;
using Infrastructure;
using DeviceError;

namespace Infrastructure
{
    public class PluginDescription
    {
        /// <summary>
        /// The example names in these field comments are sample values only.
        /// </summary>
        public string FileName;     // File name of the dll, e.g. GALDELIOMeasureTester.DLL 
        public string TypeName;     // Class' name of the object that should get attached, e.g. CLPKFUnitVisionSuite
        public string Role;         // Component Role, f.e. vision suite
        public string ConfigAssembly;   // The name of the configuration assembly (name of the DLL file).
        public string ConfigClass;  // The config class to construct
        public int InstanceIndex;
        /// <summary>
        /// Keeps the intended order when entries are inserted into the list.
        /// </summary>
        public int Number;          // Running number. Important if elements are inserted into the list
    }

    /// <summary>
    /// Lets COM clients use Item as the default member for indexed access.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class PluginDescriptions : System.Collections.Generic.List<PluginDescription>
    {
    }

    /// <summary>
    /// This definition can be used to generate a managed component manager.
    /// GALDELIOPluginManagerInitXml<GALDELIOPluginInitAssocClassParam, ...> mgr = new GALDELIOPluginManagerInitXml<GALDELIOPluginInitAssocClassParam, ...>("intialization-data-found-in-xml");
    /// </summary>
    public class GALDELIOPluginInitAssocClassParam : GALDELIOPluginInitParamBase
    {
        /// <summary>
        /// The field is readonly and created with the object. Only its contents can change.
        /// </summary>
        public readonly PluginDescriptions m_pd = new PluginDescriptions();
    }
}
