/*
 * Holds one process-wide choice of power sensor source, starting at FROM_CONFIG_FILE. Callers get
 * the shared instance from GetObj, then read or write Selection, and each access holds a monitor
 * on a private object.
 */
using System;

namespace Laser
{
public class GALDELIOPowerSensorSwitcher : IDisposable
{
#region Private variables
private object m_lock = null;
#endregion

#region Enums

/// <summary>
/// FROM_CONFIG_FILE is 0 and the rest follow in order, so NONE is 1 and EXTERNAL is 4.
/// </summary>
public enum ESelection : int
{
   FROM_CONFIG_FILE = 0
   ,NONE
   ,FIELDMAXII
   ,OPHIR
   ,EXTERNAL
}

#endregion

#region Construction/Destruction
private GALDELIOPowerSensorSwitcher(GALDELIOPowerSensorSwitcher obj)
{
}

private GALDELIOPowerSensorSwitcher()
{
    m_eCurSelection = ESelection.FROM_CONFIG_FILE;
    m_lock = new object();
}

~GALDELIOPowerSensorSwitcher()
{
    DestructObj();
}

void DestructObj()
{
    if(null != (m_lock as IDisposable)) (m_lock as IDisposable).Dispose();
}


#endregion

#region internal variables
static GALDELIOPowerSensorSwitcher m_pObj = null;

ESelection m_eCurSelection;
#endregion

#region public functions

/// <summary>
/// Get the one only instance of this Singleton class.
/// </summary>
/// <returns></returns>
static public GALDELIOPowerSensorSwitcher GetObj()
{
    // The first call creates the instance; every later call returns that same object.
    if(null==m_pObj)
    {
        m_pObj = new GALDELIOPowerSensorSwitcher();
    }
    return m_pObj;
}

public ESelection Selection
{
    // The value is copied to a local while the monitor is held, then returned after release.
    get{ Lock();  ESelection res = m_eCurSelection; Unlock(); return res;}
    set{ Lock();  m_eCurSelection = value; Unlock(); }
}

#endregion

#region protected functions

/// <summary>
/// Lock and Unlock must be paired on the same thread, since Monitor.Exit requires the caller to own
/// the lock.
/// </summary>
protected void Lock()
{
    System.Threading.Monitor.Enter(m_lock);
}

protected void Unlock()
{
    System.Threading.Monitor.Exit(m_lock);
}

#endregion

#region IDisposable Members

protected virtual void Dispose(bool bDisposing)
{
    if(bDisposing) DestructObj();
    else DestructObj();
}

public void Dispose()
{
    Dispose(true);
    GC.SuppressFinalize(this);
}

#endregion

}
}
