/*
 * An abstract base holding the key name that a derived persistence strategy uses inside a section.
 * The parameterless constructor falls back to a fixed default key. Disposal runs an empty cleanup
 * on both paths and suppresses finalization.
 */
using System;

/*!
\brief     persistence strategies for parametric classes
*/
namespace Infrastructure
{
  internal abstract class ILPKFPersistParam : IDisposable
  {
    //name of key in section
    protected string m_strKeyName;

    //***
    public ILPKFPersistParam(string strKeyName)
    {
      m_strKeyName = string.Copy(strKeyName);
    }

    //***
    public ILPKFPersistParam()
    {
      m_strKeyName = string.Copy("key_default");
    }

    //***
    private void Cleanup()
    {
    }

    //***
    protected virtual void Dispose(bool dispo)
    {
      if (dispo)
      {
        this.Cleanup();
      }
      else
      {
        this.Cleanup();
      }
    }

    //***
    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
