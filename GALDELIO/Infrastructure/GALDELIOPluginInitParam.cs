/*
 * Plain public-field parameter holders for plugin initialization: a general set with a beam name
 * and plugin and parameter file paths, and a separate imaging set.
 */
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Infrastructure
{
    public class GALDELIOPluginInitParamBase
    {
        public string m_BeamName;
        public string m_PluginPath;
        public string m_ParamFilePath;
    }

    // Imaging specific plugin inits
    public class GALDELIOImagingPluginInitParamBase
    {
        public GALDELIOImagingPluginInitParamBase()
        {
            // Starts at -1 instead of the int default of 0.
            m_nININo = -1;
        }
        public int    m_nININo;
        public string m_Name;
        public string m_ParamFilePath;
    }
}
