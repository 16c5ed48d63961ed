/*
 * Keeps named plugins in a pool, one plugin per name. Plugins are added, looked up, removed and
 * queried for interfaces by that name. Lookups for an unknown name give the type's default value
 * or null instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Infrastructure
{
	/// <summary>
	/// GALDELIOPluginKontainerUnique eindeutige Objekte
	/// </summary>
	/// <typeparam name="Plugin">IPlugin derived object</typeparam>
	public class GALDELIOPluginContainerUnique<Plugin> : IPluginContainer<Plugin> where Plugin : IPlugin
	{
		protected CPluginPoolUnique<Plugin> m_pPool = null;

		#region IPluginContainer Members

		public virtual Plugin this[string Name]
		{
			get
			{
				Plugin plugin = default(Plugin);

				// When the name is not in the pool, the default of Plugin (null for reference
				// types) is returned rather than an exception.
				if (!m_pPool.TryGetValue(Name, out plugin)) return default(Plugin);

				return plugin;
			}
		}

		public virtual ICollection<string> Names
		{
			get
			{
				ICollection<string> pane = m_pPool.Keys;
				return pane;
			}
		}

		public virtual UInt32 Count
		{
			get
			{
				// Count tolerates a null pool and reports 0. The other members use m_pPool
				// directly.
				if (m_pPool == null) return 0;
				return (UInt32)m_pPool.Count;
			}
		}

		public GALDELIOPluginContainerUnique()
		{
			m_pPool = new CPluginPoolUnique<Plugin>();
		}

		public virtual bool AddPlugin(string Name, Plugin I)
		{
			// A null or empty name is rejected before the pool is touched.
			if (String.IsNullOrEmpty(Name))
			{
				return false;
			}

			try
			{
				// If the name is already present, the first plugin stays in place and the call
				// still returns true. Only an exception from the pool yields false.
				if (!m_pPool.ContainsKey(Name))
					m_pPool.Add(Name, I);
			}
			catch (Exception )
			{
				return false;
			}

			return true;
		}

		public virtual Plugin RemovePlugin(string Name)
		{
			Plugin Temp = default(Plugin);

			// For an unknown name nothing is removed and default(Plugin) is returned.
			if (m_pPool.ContainsKey(Name))
			{
				Temp = m_pPool[Name];
				m_pPool.Remove(Name);
			}

			return Temp;
		}

		public virtual void RemoveAllPlugins()
		{
			m_pPool.Clear();
		}

		public virtual bool ContainsName(string strName)
		{
			return m_pPool.ContainsKey(strName);
		}

		public virtual object GetInterface(string Name, Type Interface)
		{
			object result = null;

			if (string.IsNullOrEmpty(Name))
			{
				return result;
			}

			Plugin Temp = default(Plugin);
			// If the name is empty or not found, null is returned. Otherwise the request goes to
			// the plugin's own GetInterface.
			if (!m_pPool.TryGetValue(Name, out Temp))
				return result;

			result = Temp.GetInterface(Interface);

			return result;
		}

		public virtual Interface GetInterface<Interface>(string Name)
		{
			return (Interface)GetInterface(Name, typeof(Interface));
		}
		#endregion
	}
}
