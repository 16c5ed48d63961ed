using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace Infrastructure
{
    /// <summary>
    /// A class that holds a threadsafe global container for derived classes
    /// </summary>
    /// <remarks>
    /// Derive from this to create your own class, and instanciate the derived class once only,
    /// e.g. make the constructor protected and call EX.GetObj() to get the instance.
    /// </remarks>
    public class GALDELIOGlobalList<T> : IDisposable
    {
        /// <summary>
        /// The one-and-only instance of this class, created on-the-fly
        /// </summary>
        protected static GALDELIOGlobalList<T> m_pObj = null;

        /// <summary>
        /// Lock/unlock
        /// </summary>
        protected ValueType m_lock;

        /// <summary>
        /// Hashtable of List objects; key= nID
        /// </summary>
        protected Dictionary<int, List<T> > m_pListMap;

        protected GALDELIOGlobalList()
            : base()
        {
            // The field is typed ValueType, so this Int32 is boxed once here. Every Lock and
            // Unlock then passes the same box to Monitor, which it needs to pair Enter with Exit.
            this.m_lock = new System.Int32();
            this.m_pListMap = new Dictionary<int, List<T>>();
        }

        protected GALDELIOGlobalList(GALDELIOGlobalList<T> obj) { }

        private void Finalize_()
        {
            // this will call dispose
            RemoveAll();
            if (this.m_pListMap as IDisposable != null)
            {
                ((IDisposable)this.m_pListMap).Dispose();
            }

            if (this.m_lock as IDisposable != null)
            {
                ((IDisposable)this.m_lock).Dispose();
            }
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                //Managed cleanup code here, while managed refs still valid
                Finalize_();
            }
            else
            {
                //Unmanaged cleanup code here
                Finalize_();
            }
        }

        /// <see cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Destructor
        /// </summary>
        ~GALDELIOGlobalList()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns the one-and-only instance, which is created on-the-fly the first time is called
        /// </summary>
        /// <returns></returns>
        public static GALDELIOGlobalList<T> GetObj()
        {
            if (m_pObj == null)
            {
                m_pObj = new GALDELIOGlobalList<T>();
            }
            return m_pObj;
        }

        #region ArrayList functions

        /// <summary>
        /// Insert an ArrayList object into the map
        /// </summary>
        /// <param name="nID"></param>
        /// <param name="pList"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool InsertList(int nID, List<T> pList)
        {
            Debug.Assert((nID >= 0),
                "GALDELIOGlobalList::InsertList: nID (InstanceIndex) must be >= 0!");
            bool error = false;
            Lock();
            // A new list is added only when nID has no list yet. An existing list is kept and the
            // passed one is ignored.
            if (!m_pListMap.ContainsKey(nID))
            {
                error = true;
            }
            if (error)
            {
                m_pListMap.Add(nID, pList);
            }
            Unlock();
            // Returns true whether or not pList was stored.
            return true;
        }
        /// <summary>
        /// Remove all value/key pairs from this list
        /// </summary>
        public void RemoveAll()
        {
            // Monitor is reentrant on the same thread, so callers that already hold the lock can
            // call this without blocking themselves.
            Lock();
            //Iterate through the map and free all alloc'd memory
            foreach (KeyValuePair<int, List<T> > pEntry in m_pListMap)
            {
                //stored list: clear it and dispose
                pEntry.Value.Clear();
                // Each list is emptied before the map is cleared, so anyone still holding a
                // reference sees an empty list.
                if (pEntry.Value as IDisposable != null)
                {
                    ((IDisposable)pEntry.Value).Dispose();
                }
            }
            //Erase all pairs from the list
            m_pListMap.Clear();
            Unlock();
        }

        /// <summary>
        /// Returns the number of lists in the container
        /// </summary>
        /// <returns></returns>
        public int GetNumLists()
        {
            Lock();
            int listCount = m_pListMap.Count;
            Unlock();
            return listCount;
        }
        #endregion
        #region Public List functions

        /// <summary>
        /// Registers an object with the list, determined by the instance ID (nID)
        /// </summary>
        /// <param name="nID">the instance of the class instantiating this object</param>
        /// <param name="pElem">the object to be registered</param>
        /// <returns>the if successful</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Register(int nID, T pElem)
        {
            List < T > pList = null;

            Debug.Assert((nID >= 0),
                "GALDELIOGlobalList::Register: nID (InstanceIndex) must be >= 0!");

            bool ok = false;
            // GetList and InsertList take the lock again inside this method. That works because
            // Monitor lets the owning thread re-enter.
            Lock();
            pList = GetList(nID);
            //if no list for the instance found, create one
            if (pList == null)
            {
                // A list is created for nID even when pElem is null, so a null element still
                // leaves an empty list behind. In that case the method returns false.
                pList = new List<T>();
                InsertList(nID, pList);
            }
            if (pElem != null)
            {
                //register the instance
                pList.Add(pElem);
                ok = true;
            }
            Unlock();
            return ok;
        }
        /// <summary>
        /// Unregisters an object from the list, determined by the instance ID (nID)
        /// </summary>
        /// <param name="nID">the instance of the class instantiating this object</param>
        /// <param name="pElem">the object to be unregistered</param>
        /// <returns>the if successful</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool UnRegister(int nID, T pElem)
        {
            List<T> pList = null;

            Debug.Assert((nID >= 0),
                "GALDELIOGlobalList::UnRegister: nID (InstanceIndex) must be >= 0!");

            bool ok = false;
            Lock();
            if (pElem != null)
            {
                //Iterate through all our devices and free the one that was registered by us
                pList = GetList(nID);
                if (pList != null)
                {
                    // Removes only the first equal element and returns false if the element is not
                    // there. It also returns false when pElem is null or nID has no list.
                    ok = pList.Remove(pElem);
                }
            }
            Unlock();
            return ok;
        }
        /// <summary>
        /// Remove the container holding a list of objects
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool UnRegisterList(int nID)
        {
            List<T> pList = null;
            Debug.Assert((nID >= 0),
                "GALDELIOGlobalList::UnregisterList: nID (InstanceIndex) must be >= 0!");
            Lock();
            pList = GetList(nID);
            // The list is emptied before it is removed, so references obtained earlier from
            // GetList see no items.
            if (pList != null)
            {
                // items belong to the original caller
                pList.Clear();
            }
            // False when nID had no list.
            bool ok = m_pListMap.Remove(nID);
            Unlock();
            return ok;
        }

        /// <summary>
        /// Returns the list with the given key
        /// </summary>
        /// <param name="nID"></param>
        /// <returns>null if not found</returns>
        public List<T> GetList(int nID)
        {
            List<T> pElem = null;

            Debug.Assert((nID >= 0),
                "GALDELIOGlobalList::GetList: nID (InstanceIndex) must be >= 0!");

            pElem = null;
            Lock();
            // The returned list is the stored instance itself, not a copy. Changes made through it
            // show up in the registry.
            if (!m_pListMap.TryGetValue(nID, out pElem))
            {
                pElem = null;
            }
            Unlock();
            return pElem;
        }

        #endregion

        #region LockUnlock

        protected
        void Lock()
        {
            Monitor.Enter(m_lock);
        }
        protected
        void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        #endregion LockUnlock
    }
}
