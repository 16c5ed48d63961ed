/*
 * Keeps one PowermapData record per XML section, built from a base name and a key, with Save and
 * Load serialized by a Monitor lock. Each call wraps the XmlPersist strategy created in the
 * constructor in a new PowermapPersistParam and disposes it when the read or write ends. A write
 * that reports false becomes a FileNotFoundException. PowermapPersistBase is the abstract strategy
 * type: subclasses supply keyed Load and Save, and it chains disposal to its base.
 */
using System;
using System.IO;
using System.Threading;
using Laser;

namespace Laser
{
  public class PowermapStore : IDisposable
  {
    private string m_strRoot;
    /// <summary>
    /// One boxed IntPtr.Zero from the constructor; the field keeps that box, so Monitor.Enter and
    /// Monitor.Exit always target the same object.
    /// </summary>
    private ValueType m_lock;
    private PowermapPersistBase m_persistXml;

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.DestroyInstance();
      }
      else
      {
        this.FinalizeInstance();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private PowermapData LoadParam(string strKey, PowermapPersistBase strat, ref bool ret)
    {
      PowermapData result;
      // The accessor lives only for this read and is disposed in finally, even when Read throws.
      PowermapPersistParam lpkfpersistPowerMapping = new PowermapPersistParam(strKey, strat);
      checked
      {
        try
        {
          result = lpkfpersistPowerMapping.Read(ref ret);
        }
        finally
        {
          if (lpkfpersistPowerMapping != null)
          {
            ((IDisposable)lpkfpersistPowerMapping).Dispose();
          }
        }
        return result;
      }
    }

    private void SaveParam(PowermapData pParam, string strKey, PowermapPersistBase strat)
    {
      bool isWritten = false;
      PowermapPersistParam lpkfpersistPowerMapping = new PowermapPersistParam(strKey, strat);
      checked
      {
        try
        {
          isWritten = lpkfpersistPowerMapping.Write(pParam);
          // A false result from Write turns into an exception, raised after the accessor is
          // disposed and, from Save, after the lock is released.
          if (!isWritten)
          {
            string message = string.Format("CPersistXML: Could not write parameter {0}, maybe file is write protected", strKey);
            throw new FileNotFoundException(message);
          }
        }
        finally
        {
          if (lpkfpersistPowerMapping != null)
          {
            ((IDisposable)lpkfpersistPowerMapping).Dispose();
          }
        }
      }
    }

    public PowermapStore(string strFileName, string strSectionBase, string strKey, string strRoot)
    {
      this.m_lock = IntPtr.Zero;
      // Section is base and key with no separator, so base "Map" and key "2" give "Map2"; strRoot
      // goes only to the XmlPersist strategy.
      string strSection = string.Format("{0}{1}", strSectionBase, strKey);
      this.m_persistXml = new XmlPersist(strFileName, strSection, strRoot);
    }

    private void FinalizeInstance()
    {
    }

    private void DestroyInstance()
    {
      this.FinalizeInstance();
    }

    public void Save(PowermapData pT)
    {
      this.Lock();
      try
      {
        // The fixed key means every Save overwrites the one record that Load reads back.
        this.SaveParam(pT, "dummy", this.m_persistXml);
      }
      finally
      {
        this.Unlock();
      }
    }

    public PowermapData Load()
    {
      PowermapData result = null;
      this.Lock();
      try
      {
        bool isRead = false;
        result = this.LoadParam("dummy", this.m_persistXml, ref isRead);
      }
      finally
      {
        this.Unlock();
      }
      return result;
    }

    private void Lock()
    {
      Monitor.Enter(this.m_lock);
    }

    private void Unlock()
    {
      Monitor.Exit(this.m_lock);
    }
  }


  internal abstract class PowermapPersistBase : ILPKFPersistStrat
  {
    public abstract PowermapData Load(string strKey, ref bool ret);
    public abstract bool Save(string strKey, PowermapData pData);

    /// <summary>
    /// Local cleanup runs first, and the finally block makes the base Dispose run with the same
    /// flag even if it throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DestroyInstance();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          this.FinalizeInstance();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    public PowermapPersistBase(string strFileName, string strSection) : base(strFileName, strSection) {}

    private void FinalizeInstance()
    {
    }

    private void DestroyInstance()
    {
      this.FinalizeInstance();
    }
  }
}
