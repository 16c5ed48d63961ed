using System;
using DeviceError;

namespace Infrastructure
{
    public class PluginManagerInitXml<TInitData, TComponent> : PluginManagerInitXmlBase<TComponent>
    {
        private int _nInstanceIndex;
        public string m_strName;
        public string m_strElement;

        public virtual int InstanceIndex
        {
            get
            {
                return _nInstanceIndex;
            }
            set
            {
                _nInstanceIndex = value;
            }
        }


        public PluginManagerInitXml(string strName, int nInstanceIndex)
        {
            // The base name is kept so that instance 0 can fall back to it when reading.
            m_strName = string.Copy(strName);

            this.InstanceIndex = nInstanceIndex;
            // A negative index means the element name has no suffix. Index 2 for "device" gives
            // "device_2".
            if (nInstanceIndex < 0)
            {
                // no instance ...
                m_strElement = string.Copy(strName);
            }
            else
            {
                // e.g. device_0
                m_strElement = string.Format("{0}_{1}", strName, nInstanceIndex);
            }
        }

        private object Read(string strElem)
        {
            object pData = null;
            Exception e = null;

            pData = null;
            // Try to read the config XML with instance index, e.g. "Scanner_0".
            try
            {
                // TInitData is always used as the read type. The static m_Doc and m_Parent must
                // already be set.
                pData = GetElement<TInitData>(strElem);
            }
            catch (Exception Error)
            {
                e = Error;

                // If the first object is accessed, try to load the config xml element (nInstanceIndex=0).
                if (InstanceIndex == 0)
                {
                    // Try to read the config XML without instance index, e.g. "Scanner".
                    pData = GetElement<TInitData>(m_strName);
                }
                else
                    throw new Exception("PluginManagerInitXml: Could not read Xml element!", e);
            }

            return pData;
        }

        public virtual object Read()
        {
            object pData = Read(m_strElement);

            return pData;
        }
    }

    /// <summary>
    /// Helper class to read component plugins from a XML file.
    /// The XML file typically looks like this
    /// 
    /// <component-init>
    ///  <plugins>
    ///    <item FileName="...">
    ///      <TypeName>...</TypeName>
    ///      <Role>...</Role>
    ///      <Use>explicit</Use>
    ///      <ConfigAssembly>...</ConfigAssembly>
    ///      <ConfigClass></ConfigClass>
    ///      <IsTestingSystem>false</IsTestingSystem>
    ///      <IsDevice>false</IsDevice>
    ///      <InitialSystems></InitialSystems>
    ///      <ConfigFile>...</ConfigFile>
    ///    </item>
    ///  </plugins>
    /// </component-init>
    /// 
    /// The difference to the general "PluginManagerInitXml" helper
    /// class is that This class can optionally define a specific InstanceIndex.
    /// This can be used so read in configuration items from a XML in multiple
    /// component manager processes.
    /// </summary>
    public class GALDELIOPluginManagerInitXml<TComponent> : PluginManagerInitXml<PluginDescriptions, TComponent>
    {
        /// <summary>
        /// The element name and instance index are resolved in the same way as in
        /// PluginManagerInitXml.
        /// </summary>
        public GALDELIOPluginManagerInitXml(string strElemName, int nInstanceIndex)
            : base(strElemName, nInstanceIndex)
        {
        }
    }
}
