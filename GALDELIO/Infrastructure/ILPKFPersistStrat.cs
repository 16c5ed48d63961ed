/*
 * Holds the file name and section that a persistence strategy reads and writes, copied at
 * construction and returned unchanged by the getters. Disposal runs an empty cleanup on both paths
 * and suppresses finalization.
 */
using System;

/*!
\brief     persistence strategies for parametric classes
*/
namespace Infrastructure
{
  internal class ILPKFPersistStrat : IDisposable
  {
    protected string m_strFileName;
    protected string m_strSection;

    //***
    public ILPKFPersistStrat(string strFileName, string strSection)
    {
      m_strFileName = string.Copy(strFileName);
      m_strSection = string.Copy(strSection);
    }

    //***
    public ILPKFPersistStrat()
    {
      // These defaults apply when no file and section are given; GetFileName and GetSection then
      // return these values.
      m_strFileName = string.Copy("c:\\ILPKFPersistStrat_default.txt");
      m_strSection = string.Copy("ILPKFPersistStrat_defaultsection");
    }

    //***
    private void Cleanup()
    {
    }

    //***
    public string GetFileName()
    {
      return m_strFileName;
    }

    //***
    public string GetSection()
    {
      return m_strSection;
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
