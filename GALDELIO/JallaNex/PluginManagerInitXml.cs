using System;
using System.Xml;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Infrastructure;

namespace JallaNex
{
    /// <summary>
    /// Base class passed to GaldelioPlugin::Initialize()
    /// </summary>
    public class GALDELIOPluginInitParamBase
    {
        /// <summary>
        /// Name of the image chain
        /// </summary>
        public string m_ImageChainName;
        /// <summary>
        /// Path for files to be loaded from and saved to.
        /// </summary>
        public string m_ParamFilePath;
    }

    /// <summary>
    /// Contains information about a plugin instance. This class will be serialized/deserialized into/from
    /// the particular section of the Xml init file
    /// </summary>
    public class ImagingPluginDescription
    {
        public string FileName;
        public string TypeName;
        public string Role;
        /// <summary>
        /// Name of the config assembly
        /// </summary>
        public string ConfigAssembly;
        /// <summary>
        /// Name of the class to be passed to Assembly.CreateInstance(string) in order to get the config instance
        /// </summary>
        public string ConfigClass;
        /// <summary>
        /// Selects which suffixed section of the init file this plugin instance is read from.
        /// </summary>
        public int InstanceIndex;
    }

    /// <summary>
    /// Container for a number of PluginDescriptions
    /// </summary>
    public class ImagingPluginDescriptions : List<ImagingPluginDescription>
    {
    }

    /// <summary>
    /// Manages the serialization/deserialization of class T into/from a particular section of the application Xml init file
    /// </summary>
    public class PluginManagerInitXml<TInitData> : PluginManagerInitXmlBase<IImagingPlugin>, IImagingInitDataReader
    {
        /// <summary>
        /// Builds the target element name: a negative index uses the bare name, otherwise the name
        /// gets an underscore suffix, so "Cam" with index 2 reads element "Cam_2".
        /// </summary>
        public PluginManagerInitXml(string strName, int nInstanceIndex)
        {
            m_strName = String.Copy(strName);
            InstanceIndex = nInstanceIndex;
            if (nInstanceIndex < 0)
                m_strElement = String.Copy(strName);
            else
                m_strElement = String.Format("{0}_{1}", strName, nInstanceIndex);
        }

    #region IImagingInitDataReader Members

        virtual public int InstanceIndex { get { return _mInstanceIndex; } set { _mInstanceIndex = value; } }

        /// <summary>
        /// Returns the object read for this instance; a failure in the fallback read itself
        /// propagates unchanged.
        /// </summary>
        virtual public object Read()
        {
            object deserialized = null;
            Exception ex = null;
			
            deserialized = null;

            try
            {
                // GetElement is expected to throw when the element cannot be read; that exception
                // is what triggers the fallback below.
                deserialized = GetElement<TInitData>(m_strElement);
            }
            catch (Exception e)
            {
                // Any other index rethrows, keeping the original failure as the inner exception so
                // the cause is not lost.
                ex = e;
                // Only the first instance may fall back to the unindexed section, so a
                // single-instance file written without a suffix still loads for index 0.
                if (0 == InstanceIndex)
                    deserialized = GetElement<TInitData>(m_strName);
                else
                    throw new System.Exception("PluginManagerInitXml: Could not read Xml element!", ex);
            }
            return deserialized;
        } // Read

    #endregion IImagingInitDataReader Members

        public string m_strName;     // base element name
        public string m_strElement;  // target element
        private int _mInstanceIndex;    // index used to form the element name: strName_nInstanceIndex
    } // PluginManagerBase::PluginManagerInitXml

    /// <summary>
    /// PluginManager specializes the PluginManagerInitXml and is used for managing the initialization data
    /// of the PluginManagerBased class. This class expects data objects of type PluginDescriptions.
    /// </summary>
    public class GALDELIOImagingPluginManagerInitXml : PluginManagerInitXml<ImagingPluginDescriptions>
    {
        public GALDELIOImagingPluginManagerInitXml(string strElemName, int nInstanceIndex)
            : base(strElemName, nInstanceIndex)
        {
        }
    } // PluginManager

    public class ImgChainInitParam : GALDELIOPluginInitParamBase
    {

    }
}
