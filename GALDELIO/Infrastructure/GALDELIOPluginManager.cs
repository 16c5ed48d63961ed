/*
 * Loads plugins from a list of descriptions into a container, initializes each one, and looks up
 * plugin interfaces by role. Init stores the config path and then calls LoadPlugins, which creates
 * or reuses one plugin per role name and passes it to InitPlugin. InitPlugin can build init data
 * from a reader class and puts the stored config path and the plugin's directory into that data.
 * OnInitializationReady records an error container and signals an auto-reset event; InitPlugin
 * throws if that container reports errors. DeInit calls DeInit on every plugin and empties the
 * container, and Dispose disposes the container.
 */
#region Using Directives
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using DeviceError;
#endregion

namespace Infrastructure
{
	public class GALDELIOPluginManager : IDisposable
	{
		#region Constructor

		public GALDELIOPluginManager()
		{
            m_strConfigPath = String.Empty;

            // Change min threads for thread pool in order to avoid deadlocks when async methods are called
            // in event handlers during subscription.
            int iMinIOCP = 0;
            int iMinWorkerThreads = 0;

		    ThreadPool.GetMinThreads( out iMinWorkerThreads, out iMinIOCP );
		    // This changes the minimum worker thread count for the whole process to 8 and passes
		    // back the current I/O completion minimum so that it stays unchanged.
		    ThreadPool.SetMinThreads( 8, iMinIOCP );
            
            // Create container
			m_pContainer = new GALDELIOPluginContainerUnique<IPlugin>();
            // An auto-reset event lets one waiting thread through on each Set and then returns to
            // the unsignaled state.
            m_EventInitReady = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
		}

		#endregion

		#region Finalization
        private void ReleaseContainer()
        {
            IDisposable pDisposable = m_pContainer as IDisposable;
            if (pDisposable != null)
            {
                pDisposable.Dispose();
            }
        }

        private void Finish()
        {
            ReleaseContainer();
        }

        /// <summary>
        /// Both branches end up in ReleaseContainer, because Finish only calls it.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            // Free managed objects
            if (bDisposing == true)
            {
                Finish();
            }
            else
            {
                ReleaseContainer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		#endregion

        #region Operations

        public virtual void Init(PluginDescriptions plugins, string strConfigPath )
        {
            // String.Copy throws ArgumentNullException on a null path, so a null path stops Init
            // before any plugin is loaded.
            m_strConfigPath = String.Copy(strConfigPath);
            LoadPlugins(plugins);

            Trace.TraceInformation("GALDELIOPluginManager::Init: {0}", strConfigPath);
        }

        public virtual void Init(PluginDescriptions plugins)
        {
            // An empty path means InitPlugin will not write the path fields into the init
            // parameters.
            Init(plugins, "");

            Trace.TraceInformation("GALDELIOPluginManager::Init with empty string");
        }

        /// <summary>
        /// The container is emptied but not disposed, so Init can be called again afterwards.
        /// </summary>
        public virtual void DeInit()
        {
            IInitPlugin pInit = null;
            IPlugin pPlugin = null;

            // Enumerate plugins and deinit
            foreach (string strName in m_pContainer.Names)
            {
                // Get and init plugin
                pPlugin = m_pContainer[strName];
                if (pPlugin != null)
                {
                    pInit = pPlugin as IInitPlugin;
                    if (pInit != null)
                    {
                        pInit.DeInit();
                    }
                }
            }

            // Finally remove all plugins from container
            m_pContainer.RemoveAllPlugins();
        }

        /// <summary>
        /// Any exception from the container is logged and swallowed, so a failed lookup returns
        /// null.
        /// </summary>
        public object GetInterface(String Role, Type Interface)
        {
            object pObject = null;

            pObject = null;
            try
            {
                pObject = m_pContainer.GetInterface(Role, Interface);
            }
            catch (Exception ex)
            {
                Trace.TraceInformation("GALDELIOPluginManager::GetInterface: Error: {0}", ex.Message);
            }
            
            return pObject;
        }

        /// <summary>
        /// Unlike the non-generic overload, exceptions from the container reach the caller here.
        /// </summary>
        public virtual Interface GetInterface<Interface>(string role)
		{
			// Get interface
            Interface pInterface = m_pContainer.GetInterface<Interface>(role);
			return pInterface;
		}

        public virtual uint Count
        {
            get
            {
                uint uiCount;

                // Get count
                uiCount = m_pContainer.Count;

                return uiCount;
            }
        }

        #endregion

        #region Plugin loading

        protected void LoadPlugins(PluginDescriptions plugins)
        {
            PluginDescription pluginDescription = null;
            IPlugin pPlugin = null;
            String strRoleName = null;

            // A null description list loads nothing and raises no error.
            if (plugins == null)
            {
            }
            else
            {
                GALDELIOPluginFactoryGen<IPlugin> sc = new GALDELIOPluginFactoryGen<IPlugin>();
                foreach (PluginDescription pluginDescription2 in plugins)
                {
                    pluginDescription = pluginDescription2;

                    // Instances share a role and differ by index: for example, Role "Scanner" with
                    // InstanceIndex 2 gives the key "Scanner_2".
                    strRoleName = String.Format("{0}_{1}", pluginDescription.Role, pluginDescription.InstanceIndex);

                    pPlugin = null;
                    // A duplicate role name reuses the existing plugin. It still goes to
                    // InitPlugin, which returns early if the plugin is already initialized.
                    if (m_pContainer.ContainsName(strRoleName))
                    {
                        // Plugin is already registered at plugin container, get it.
                        pPlugin = m_pContainer[strRoleName];
                        Trace.TraceInformation("LoadPlugins: Plugin with role name {0} is already registered", strRoleName);
                    }
                    else
                    {
                        Trace.TraceInformation("LoadPlugins: FileName: {0}\r\nCreateObject for TypeName: {1}, Role: {2} ConfigClass: {3}", pluginDescription.FileName, pluginDescription.TypeName, strRoleName, pluginDescription.ConfigClass);

                        // Create plugin
                        pPlugin = sc.CreateObject(pluginDescription.FileName, pluginDescription.TypeName);
                        // RoleName must be set before AddPlugin because it is the container key
                        // and the name passed to the init data reader.
                        pPlugin.RoleName = String.Copy(strRoleName);
                        pPlugin.InstanceIndex = pluginDescription.InstanceIndex;
                        pPlugin.Number = pluginDescription.Number;

                        // Add to controller container
                        m_pContainer.AddPlugin(pPlugin.RoleName, pPlugin);
                    }

                    // Init plugin
                    InitPlugin(pPlugin, pluginDescription);
                }
            }
        }

        protected void InitPlugin(IPlugin pPlugin, PluginDescription pd)
        {
            GALDELIOPluginInitParamBase pInitParam;
            Object pData = null;

            IInitPlugin pInit = null;
            pData = null;

            pInit = pPlugin as IInitPlugin;
            // In debug builds this asserts. In release builds the plugin stays in the container
            // but is never initialized.
            if (pInit == null)
            {
                Debug.Assert(false);
                // Plugin without this interface will ignored
                return;
            }
            
            // Skip initialization if already initialized
            if (pInit.IsInitialized() == true)
                return;

            // Read init parameters
            pData = null;
            // A reader is used only if both the config assembly and the class are named. Otherwise
            // the plugin's Init receives null.
            if ((String.IsNullOrEmpty(pd.ConfigAssembly) == false) &&
                (String.IsNullOrEmpty(pd.ConfigClass) == false))
            {
                GALDELIOPluginFactoryGen<IInitDataReader> sc = new GALDELIOPluginFactoryGen<IInitDataReader>();
                IInitDataReader pInitRead = sc.CreateObject(pd.ConfigAssembly, pd.ConfigClass);

                pData = pInitRead.Read(pPlugin.RoleName);

                pInitParam = pData as GALDELIOPluginInitParamBase;
                // if ini-file-path is given, write this into plugin-specific init-parameter-class
                if (pInitParam != null && (String.IsNullOrEmpty(m_strConfigPath) == false))
                {
                    // in order to avoid access-exceptions, e.g. if plugin is located in program files
                    pInitParam.m_ParamFilePath = System.String.Copy(m_strConfigPath);

                    // write path of plugin into base-init-class
                    pInitParam.m_PluginPath = System.String.Empty;
                    // FileInfo works from the path string: for example, C:\Plugins\A.dll gives the
                    // DirectoryName C:\Plugins. A relative name is resolved against the current
                    // directory.
                    System.IO.FileInfo pFile = new System.IO.FileInfo(pd.FileName);
                    if (pFile != null)
                    {
                        // if file exists, write directory-name
                        pInitParam.m_PluginPath = System.String.Copy(pFile.DirectoryName);
                    }
                }
            }

            // Init it
            pInit.Init(pData);
            
            // To avoid crashes because of missing init ready error check.
            if ( this.m_InitErrors != null && this.m_InitErrors.IsError() )
            {
                // The exception ends the LoadPlugins loop, so no later descriptions are loaded or
                // initialized.
                throw new System.Exception(String.Format("Error(s) occured while initializing plugin {0}: {1}", pd.Role, this.m_InitErrors.ToString()) );
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so concurrent callers store their error container
        /// and signal the event one at a time.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected void OnInitializationReady(IErrorContainer errors)
        {
            this.m_InitErrors = errors;
            m_EventInitReady.Set();
        }

        #endregion

        /// <summary>
        /// Empty until Init is called, and set from the path argument before any plugin is loaded.
        /// </summary>
        private String m_strConfigPath;
        protected IPluginContainer<IPlugin> m_pContainer;
        protected System.Threading.EventWaitHandle m_EventInitReady;
        /// <summary>
        /// Set only by OnInitializationReady and checked after each plugin's Init. It stays null
        /// until that method runs.
        /// </summary>
        protected IErrorContainer m_InitErrors;
    };
}
