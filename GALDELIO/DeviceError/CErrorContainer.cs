/*
 * Collects IError objects in a list and keeps a flag that says whether any added item reports an
 * error. Errors come in one at a time, or are copied from another container through AddErr or the
 * op_AdditionAssignment wrappers. op_Assign and the copy constructor clear the list and then copy
 * from the source. A dummy container keeps single errors but does not copy another container's
 * errors; it only takes that container's error flag.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;

namespace DeviceError
{



public class CErrorContainer : IErrorContainer, IDisposable
{
  public CErrorContainer(IError Err)
  {
    m_ID = 0;
    m_pErrPool = new List<IError>();
    m_IsError = false;
    m_Dummy = false;
    AddErr(Err);
  }

  public CErrorContainer(CErrorContainer O)
  {
      m_ID = 0;
      m_pErrPool = new List<IError>();
      m_IsError = false;
      // m_Dummy is set before op_Assign, so the source's dummy setting decides whether its errors
      // are copied or only its flag is taken.
      m_Dummy = O.m_Dummy;
      op_Assign( O );
  }

  public CErrorContainer()
  {
    m_ID = 0;
    m_pErrPool = new List<IError>();;
    m_IsError = false;
    m_Dummy = false;
  }

  public CErrorContainer(bool Dummy)
  {
    m_ID = 0;
    m_pErrPool = new List<IError>();
    m_IsError = false;
    m_Dummy = Dummy;
  }


  public CErrorContainer op_Assign( CErrorContainer O )
  {
    // Without this guard, ClearAll would empty the source before its errors were read, and
    // self-assignment would lose every error.
    if( !object.ReferenceEquals(O,this) )
    {
        ClearAll();
        AddErr( ((IErrorContainer) O ));
    }
    return this;
  }

  private void DisposeResources()
  {
  }

  public static IErrorContainer Success = new NoErrors();

  public virtual void AddErr( IErrorContainer O )
  {
      IError[] errs = null;
      IError err = null;
      if( !m_Dummy)
      {
          // A dummy source may have its flag set without the matching errors, so copying from one
          // fails in debug builds.
          Debug.Assert( O.Dummy == false ); // you want to add an error from a dummy container?

          errs = O.Errors;
          for(int j=0;j<errs.Length; j++ )
          {
              err = errs[j];
              AddErr(err);
          }
      }
      else
      {
          // The flag only ever goes from false to true, and only ClearAll resets it.
          if(!m_IsError)
              m_IsError = (O.IsError());
      }
  }
  public virtual void AddErr( IError Err )
  {
    // Non-error items are still stored, so a container can be non-empty while IsError returns
    // false.
    if (Err.IsErr())
      m_IsError = true;

    if( null == m_pErrPool)
    {
      if (m_Dummy)
      {
          return;
      }

      m_pErrPool = new List<IError>();;
      if( null == m_pErrPool)
      {
        Debug.Assert(false);
        return;
      }
    }

    m_pErrPool.Add( Err );

  }


  public virtual IErrorContainer op_AdditionAssignment( IError O ) 
  {
    AddErr( O );
    return this;
  }



  public virtual IErrorContainer op_AdditionAssignment( IErrorContainer O )
  {
    AddErr( O );
    return this;
  }





  public virtual void ClearAll()
  {
    m_IsError = false;
    if( null == m_pErrPool )
        return;

    m_pErrPool.Clear();
  }


  public virtual IError[] Errors
  {
    get
    {
        IError[] cl = null;
        // The array is a separate copy, so changing it does not change the stored list.
        cl = new IError[Count];
        m_pErrPool.CopyTo( cl );
        return cl;
    }
  }



  public virtual IError this[ int index ]
  {
    get
    {
        IError Err = m_pErrPool[index];
        return Err;
    }
  }



  public virtual uint Count
  {
    get
    {
      uint count = (uint) m_pErrPool.Count;
      return count;
    }
  }



  public virtual bool IsError()
  {
    bool IsError = m_IsError;
    return IsError;
  }



  public virtual bool IsEmpty()
  {
    // A null list counts as empty.
    bool IsEmpty = ( null != m_pErrPool )
      ? 0 == m_pErrPool.Count
      : true;
    return IsEmpty;
  }



  public virtual bool Dummy
  {
    get
    {
        bool Dummy = m_Dummy;
        return Dummy;
    }

  }


  public override string ToString()
  {
    StringBuilder pStrBuilder = null;
    IError Err = null;

    pStrBuilder = new StringBuilder();
    // Each description gets its own line, and an empty container gives an empty string.
    foreach( IError currentErr in m_pErrPool )
    {
      Err = currentErr;
      pStrBuilder.AppendLine( Err.Descr );
    }

    {
      String TempString;
      TempString = pStrBuilder.ToString();
      return TempString;
    }
  }

  int m_ID;

  List<IError> m_pErrPool;
  bool m_IsError;
  bool m_Dummy;

  protected virtual void Dispose(bool disposing)
  {
      if (disposing)
      {
          DisposeResources();
      }
  }

  #region IDisposable Members

  public void Dispose()
  {
      Dispose(true);
      GC.SuppressFinalize(this);
  }

  #endregion
}
}
