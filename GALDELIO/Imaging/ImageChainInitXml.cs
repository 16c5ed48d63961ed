using System;
using System.Linq;
using GALDELIO.Core;
using DeviceError;
using JallaNex;
using Infrastructure;

namespace Imaging
{
    namespace Infrastructure
    {
        /// <summary>
        /// Classes derived from this class create ImagingInitData objects
        /// from the configuration files according to the specified Role
        /// </summary>
        public abstract class ImageChainInitXml : PluginConfigurationXML<IPComp>, IImagingInitDataReader
        {
            /// <summary>
            /// Negative means unindexed; zero and up select a numbered element.
            /// </summary>
            private int m_nInstanceIndex;

            /// <summary>
            /// Holds the role of the image chain component.
            /// </summary>
            /// <remarks>Derived classes return the appropriate xml tag, e.g. BoardmasterCamera</remarks>
            public abstract string Role { get; }


            public ImageChainInitXml()
            {
                // -1 marks "no instance index", so Read uses the bare Role name until a caller
                // sets one.
                m_nInstanceIndex = -1;
            }

            /// <summary>
            /// Read initialization data from configuration XML file.
            /// </summary>
            /// <returns>Initialization data for a single camera or image source.</returns>
            /// <exception cref="System.Exception">If the element is not available.</exception>
            public virtual object Read()
            {
                GALDELIOImagingPluginInitParamBase initPar = null;
                int nIndex = InstanceIndex;
                string strRole = null;
                // A negative index (the default -1) reads the plain Role element; index 2 of
                // MainCamera reads "MainCamera_2".
                if (nIndex < 0)
                    strRole = string.Copy(Role);
                else
                    strRole = string.Format("{0}_{1}", Role, nIndex);

                initPar = null;
                try
                {
                    // Any exception from the lookup is treated as the element being absent.
                    initPar = GetElement<GALDELIOImagingPluginInitParamBase>(strRole);
                }
                catch (Exception ex)
                {
                    // Only index 0 gets a fallback to the unindexed element, so configurations
                    // written before instance numbering still load for the first instance; other
                    // indexes rethrow.
                    if (nIndex == 0)
                    {
                        // instance ID "0": try to read old element w/o instance ID
                        initPar = GetElement<GALDELIOImagingPluginInitParamBase>(Role);
                    }
                    else throw new Exception("ImageChainInitXml: Could not read Xml element!", ex);
                }
                // Returned as object to satisfy IImagingInitDataReader; callers cast to the init
                // parameter type.
                return initPar;
            }

            /// <summary>
            /// Gets/sets the instance identifier of the plugin or camera.
            /// </summary>
            public virtual int InstanceIndex
            {
                get
                {
                    return m_nInstanceIndex;
                }

                set
                {
                    m_nInstanceIndex = value;
                }
            }
        }
    }
}
