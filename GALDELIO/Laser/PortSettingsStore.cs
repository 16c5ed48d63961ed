/*
 * Loads and saves one COMPortSettings record in an XML section named from a base name and a key,
 * using a PortSettingsXmlPersist strategy created in the constructor. Save and Load take a Monitor
 * lock, then wrap the strategy in a short-lived PortSettingsFileAccess that is disposed after each
 * read or write. A write that reports failure surfaces as FileNotFoundException.
 */
using System;
using System.IO;
using System.Threading;
using Infrastructure;
using Laser;

namespace Laser
{
  public class PortSettingsStore : IDisposable
  {
    private string m_strRoot;
    /// <summary>
    /// Holds one boxed IntPtr.Zero set in the constructor; because the field keeps that single box,
    /// Enter and Exit in Lock and Unlock act on the same object.
    /// </summary>
    private ValueType m_lock;
    private PortSettingsPersistBase m_persistXml;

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

    private COMPortSettings LoadParam(string strKey, PortSettingsPersistBase strat, ref bool ret)
    {
      COMPortSettings result;
      // A new accessor is created for each call and disposed in finally, whether Read returns or
      // throws.
      PortSettingsFileAccess lpkfpersistSerialPort = new PortSettingsFileAccess(strKey, strat);
      checked
      {
        try
        {
          result = lpkfpersistSerialPort.Read(ref ret);
        }
        finally
        {
          if (lpkfpersistSerialPort != null)
          {
            ((IDisposable)lpkfpersistSerialPort).Dispose();
          }
        }
        return result;
      }
    }

    private void SaveParam(COMPortSettings pParam, string strKey, PortSettingsPersistBase strat)
    {
      bool isWritten = false;
      PortSettingsFileAccess lpkfpersistSerialPort = new PortSettingsFileAccess(strKey, strat);
      checked
      {
        try
        {
          isWritten = lpkfpersistSerialPort.Write(pParam);
          // A false result from Write becomes an exception, which propagates after the accessor is
          // disposed and, from Save, after the lock is released.
          if (!isWritten)
          {
            string message = string.Format("CPersistXML: Could not write parameter {0}, maybe file is write protected", strKey);
            throw new FileNotFoundException(message);
          }
        }
        finally
        {
          if (lpkfpersistSerialPort != null)
          {
            ((IDisposable)lpkfpersistSerialPort).Dispose();
          }
        }
      }
    }

    public PortSettingsStore(string strFileName, string strSectionBase, string strKey, string strRoot)
    {
      this.m_lock = IntPtr.Zero;
      // Base and key are joined with no separator, so base "Port" and key "1" give the section
      // "Port1".
      string strSection = string.Format("{0}{1}", strSectionBase, strKey);
      this.m_persistXml = new PortSettingsXmlPersist(strFileName, strSection, strRoot);
    }

    private void FinalizeInstance()
    {
    }

    private void DestroyInstance()
    {
      this.FinalizeInstance();
    }

    public void Save(COMPortSettings pT)
    {
      this.Lock();
      try
      {
        // Save and Load use the same fixed key, so each store holds one record per section.
        this.SaveParam(pT, "dummy", this.m_persistXml);
      }
      finally
      {
        this.Unlock();
      }
    }

    public COMPortSettings Load()
    {
      COMPortSettings result = null;
      this.Lock();
      bool isRead = false;
      try
      {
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
}
