/*
 * Keeps one boxed camera parameter set behind a monitor lock. GetParamSet and ParamSetRef hand it
 * out or replace it, and Save writes it to XML persistence. Reads and writes go through a
 * short-lived PersistedParam bound to a key and an XmlPersistStrategy2, and that PersistedParam is
 * disposed as soon as the call returns. Dispose, Dispose(bool) and the finalizer all end in
 * FreeParamsCam, which disposes the stored set when the boxed value implements IDisposable.
 */
using System;
using System.Threading;

public partial class CCamParamSet : IDisposable
{
        System.ValueType m_lock = null;
        Infrastructure.XmlPersistStrategy2 m_persistCamParamsXml = null;
        System.ValueType m_ParamsCam = null;

		/// <summary>
		/// Passes defVal and the ret flag straight to Read, and the finally block disposes the
		/// PersistedParam even if Read throws.
		/// </summary>
		System.ValueType GetParamsValueType(String strKey, Infrastructure.XmlPersistStrategy2 strat, System.ValueType defVal, ref bool ret)
		{
            System.ValueType ret_val;
            Infrastructure.PersistedParam hParam = new Infrastructure.PersistedParam(strKey, strat);

            try
            {
                ret_val = hParam.Read(defVal, ref ret);
            }
            finally
            {
                hParam.Dispose();
            }
            return ret_val;
		}

		bool SetParamsValueType(System.ValueType pParams, String strKey, Infrastructure.XmlPersistStrategy2 strat)
		{
            Infrastructure.PersistedParam hParam = new Infrastructure.PersistedParam(strKey, strat);
            try
            {
                return hParam.Write(pParams);
            }
            finally
            {
                hParam.Dispose();
            }
		}

        private void FreeParamsCam()
        {
            // The as-check skips both a null field and a boxed value that does not implement
            // IDisposable.
            IDisposable hClassIfPointer = m_ParamsCam as IDisposable;
            if (hClassIfPointer != null)
            {
                hClassIfPointer.Dispose();
            }
        }

        private void Janus_Conversion_Helper1()
        {
            FreeParamsCam();
        }

        ~CCamParamSet()
        {
            Janus_Conversion_Helper1();
        }

        public void Save()
		{
            Lock();
            // Writes the current set under the fixed key "dummy", and the boolean result of the
            // write is dropped.
            SetParamsValueType(m_ParamsCam, "dummy", m_persistCamParamsXml);
			Unlock();
		}

        public void GetParamSet(ref JallaNex.TImgChainParams pParamsCam)
		{
            Lock();
			pParamsCam = (JallaNex.TImgChainParams)m_ParamsCam;
			Unlock();
		}

		public System.ValueType ParamSetRef
		{
			get
			{
				System.ValueType ret_val = null;
                Lock();
				ret_val = m_ParamsCam;
                Unlock();
				return ret_val;
			}
			set
			{
                Lock();
				m_ParamsCam = value;
                Unlock();
			}
		}

		void Lock()
		{
			Monitor.Enter(m_lock);
		}

		void Unlock()
		{
			Monitor.Exit(m_lock);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				Janus_Conversion_Helper1();
			}
			else
			{
				FreeParamsCam();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
}
