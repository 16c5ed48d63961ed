/*
 * Keeps plugins grouped by name, with any number of plugins allowed under one name. AddPlugin
 * creates the list for a name on first use and appends to it after that. Count totals the plugins
 * across all lists, and Names exposes the names held.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Infrastructure
{
    public class GALDELIOPluginContainerMultiple<Plugin>
    {
        public GALDELIOPluginContainerMultiple()
        {
            m_pPool = new CPluginPoolMultiple<Plugin>();
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool AddPlugin(string Name, Plugin I)
        {
            // Null or empty names are refused with false, and nothing is stored.
            if (String.IsNullOrEmpty(Name))
            {
                return false;
            }
            if (!this.m_pPool.ContainsKey(Name))
            {
                this.m_pPool.Add(Name, new List<Plugin>());
            }
            this.m_pPool[Name].Add(I);
            return true;
        }

        private CPluginPoolMultiple<Plugin> m_pPool;

        public virtual uint Count
        {
            get
            {
                int nCount = 0;
                List<Plugin> pList = null;
                foreach (List<Plugin> pValue in this.m_pPool.Values)
                {
                    pList = pValue;

                    // This counts plugins, not names: two under "A" and one under "B" give 3.
                    nCount += pList.Count;
                }
                return (uint)nCount;
            }
        }

        public virtual ICollection<string> Names
        {
            get
            {
                // Dictionary keys are a live view, so later additions show up in a collection
                // already handed out.
                ICollection<string> KeyList = this.m_pPool.Keys;
                return KeyList;
            }
        }
    }

    [System.Reflection.DefaultMember("Item")]
    public class CPluginPoolUnique<Plugin> : Dictionary<string, Plugin>
    {

    }

    [System.Reflection.DefaultMember("Item")]
    class CPluginPoolMultiple<Plugin> : Dictionary<string, List<Plugin>>
    {
    }
}
