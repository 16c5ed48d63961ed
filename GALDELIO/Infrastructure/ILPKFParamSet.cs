using System;
using System.Threading;

namespace Infrastructure
{
    /// <summary>
    /// Base for a parameter set of type TParamSet that several threads can read and write under one
    /// lock. Subclasses supply the defaults.
    /// </summary>
    public abstract class ILPKFParamSet<TParamSet>
    {
        //--- Private members -----------------------------------------------------------------------------------------
        private ValueType m_lock;

        /// <summary>
        /// Aktueller Parametersatz des Gerätes
        /// </summary>
        protected TParamSet m_ParamSet;

        //--- Public Methods ------------------------------------------------------------------------------------------

        /// <summary>
        /// Parameter auf Defaultwerte setzen. Dabei sind keine Wertebereichsprüfungen vorzunehmen
        /// </summary>
        /// <param name="params">Parameter die i.A. alle auf Default gesetzt werden</param>
        public abstract void GetDefault(ref TParamSet @params);

        public virtual TParamSet ParamSet
        {
            get { return GetParamSet(); }
            set
            {
                this.Lock();
                TParamSet paramSet = value;
                this.m_ParamSet = paramSet;
                this.Unlock();
            }
        }

        //--- Protected methods -----------------------------------------------------------------------------
        protected void Lock()
        {
            // m_lock is a boxed ValueType, and every Monitor call boxes it into a new object. The
            // lock is passed to Monitor only through that field.
            Monitor.Enter(m_lock);
        }

        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        //--- Constructor -----------------------------------------------------------------------------------

        public ILPKFParamSet()
        {
            m_lock = IntPtr.Zero;
            // A virtual call from the constructor. GetDefault runs before the subclass constructor
            // body, so it must not depend on subclass fields that are set there.
            GetDefault(ref m_ParamSet);
        }

        /// <summary>
        /// Kopie der aktuellen Geraeteinstellungen
        /// </summary>
        /// <returns> Parametersatz auf den durch die Methode ICncParamSet.GetCncParamSet implizit
        ///         zugegriffen wird </returns>
        public virtual TParamSet GetParamSet()
        {
            this.Lock();
            // When TParamSet is a reference type, the caller gets the shared instance, not a copy.
            TParamSet result = this.m_ParamSet;
            this.Unlock();
            return result;
        }

    }
}
