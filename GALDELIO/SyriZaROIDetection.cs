/*
 * Holds line-finder and corner-finder results as managed objects exposed through ValmeVan result
 * interfaces. Each result set keeps its fields in one record, m_result, and its properties read
 * and write that record directly. CLPKFLFResults keeps a list of line results, guards every list
 * access with a monitor on a private lock object, and hands out copies when the full array is
 * requested. Corner results have their own Clear, which marks the point with a far-off coordinate.
 */
using System;
using DeviceError;
using Infrastructure;
using ValmeVan;

#region GALDELIOLineFinder -Implementation

public class CLPKFLFResultSet : ValmeVan.ILineFinderResult
{
    private TLFResult m_result;

    public CLPKFLFResultSet()
    {
    }

    public virtual bool Valid { get { return m_result.m_bValid; } set { m_result.m_bValid = value; } }

    public virtual double Angle { get { return m_result.m_fAngle; } set { m_result.m_fAngle = value; } }

    public virtual double AngleOrth { get { return m_result.m_fAngleOrth; } set { m_result.m_fAngleOrth = value; } }

    public virtual double Radius { get { return m_result.m_fRadius; } set { m_result.m_fRadius = value; } }

    public virtual double DistToImgCenter { get { return m_result.m_fDistToImgCenter; } set { m_result.m_fDistToImgCenter = value; } }

    public static void CopyDeep(CLPKFLFResultSet src, CLPKFLFResultSet dst)
    {
        // Assigns the whole record from src to dst.
        dst.m_result = src.m_result;
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
public class CLPKFLFResults : ValmeVan.ILineFinderResults, IDisposable
{
    /// <summary>
    /// IntPtr.Zero is boxed once into this field, and that single boxed object is the monitor
    /// target for Lock and Unlock.
    /// </summary>
    private ValueType m_lock;
    protected System.Collections.Generic.List<CLPKFLFResultSet> m_pResults;
    public CLPKFLFResults()
    {
        m_lock = IntPtr.Zero;
        m_pResults = new System.Collections.Generic.List<CLPKFLFResultSet>();
    }
    #region ILineFinderResults Members

    [System.Runtime.CompilerServices.IndexerName("Result")]
    public virtual ValmeVan.ILineFinderResult this[int index]
    {
        get
        {
            ValmeVan.ILineFinderResult retResult = null;

            Lock();
            // An index outside 0..Count-1 yields null rather than an exception; for example, with
            // 2 results, index 2 or -1 returns null.
            if (index >= m_pResults.Count || index < 0)
            {
                retResult = null;
            }
            else
            {
                retResult = m_pResults[index];
            }
            Unlock();
            return retResult;
        }
    }
    public virtual int Count
    {
        get
        {
            Lock();
            int ret = m_pResults.Count;
            Unlock();

            return ret;
        }
    }
    public virtual ValmeVan.ILineFinderResult[] AllLineFinderResults
    {
        get
        {
            int i = 0;
            CLPKFLFResultSet result = null;
            ValmeVan.ILineFinderResult[] retResult = null;
            Lock();
            int nCount = m_pResults.Count;
            // The array is built under the lock, so it is a snapshot of the list at one moment.
            // Each element is a new result object filled by CopyDeep, not one of the stored
            // objects.
            retResult = new ValmeVan.ILineFinderResult[nCount];

            for (i = 0; i < nCount; i++)
            {
                result = new CLPKFLFResultSet();
                CLPKFLFResultSet.CopyDeep(m_pResults[i], result);
                retResult[i] = result;
            }

            Unlock();
            return retResult;
        }
    } //array of all ILineFinderResults

    public virtual void Clear()
    {
        if (m_pResults == null)
            return;

        Lock();
        // Items that implement IDisposable are disposed before the list is emptied.
        foreach (CLPKFLFResultSet iter in m_pResults)
        {
            IDisposable res = iter as IDisposable;
            if (res != null)
            {
                res.Dispose();
            }
        }
        m_pResults.Clear();
        Unlock();
    } //clear results

    public bool Add(CLPKFLFResultSet pResult)
    {

        Lock();
        m_pResults.Add(pResult);
        Unlock();

        // Always reports success.
        return true;
    }
    #endregion

    #region Mutex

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

    private void releaseResources()
    {
        // Clear empties the list first; the list and the boxed lock are then disposed only if they
        // implement IDisposable.
        Clear();
        IDisposable resCache = m_pResults as IDisposable;
        if (resCache != null)
        {
            resCache.Dispose();
        }
        IDisposable obLock = m_lock as IDisposable;
        if (obLock != null)
        {
            obLock.Dispose();
        }
    }

    protected virtual void Dispose(bool b)
    {
        if (b)
        {
            releaseResources();
        }
        else
        {
            releaseResources();
        }
    }

    /// <summary>
    /// The finalizer runs the same release as Dispose, and Dispose suppresses finalization so the
    /// release goes through the explicit path only.
    /// </summary>
    ~CLPKFLFResults()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}

#endregion

#region GALDELIOCornerFinder -Impl

//ICornerFinderResults
public class CLPKFCornerFinderResultSet : ValmeVan.ICornerFinderResult
{
    private TCornerFinderResult m_result;
    public CLPKFCornerFinderResultSet()
    {

    }
    
    public virtual JallaNex.IPDblPoint GetCorner()
    {
        return m_result.m_CornerPoint;
    }

    /// <summary>
    /// The getter goes through GetCorner, while the setter replaces the whole corner point in the
    /// record.
    /// </summary>
    public virtual JallaNex.IPDblPoint Corner { get { return GetCorner(); } set { m_result.m_CornerPoint = value; } }

    public virtual double PointX
    {
        get { return m_result.m_CornerPoint.fX; }
        set { m_result.m_CornerPoint.fX = value; }
    }

    public virtual double PointY
    {
        get { return m_result.m_CornerPoint.fY; }
        set { m_result.m_CornerPoint.fY = value; }
    }

    public virtual double Angle1
    {
        get { return m_result.m_fAngle1; }
        set { m_result.m_fAngle1 = value; }
    }

    public virtual double Angle2
    {
        get { return m_result.m_fAngle2; }
        set { m_result.m_fAngle2 = value; }
    }

    public virtual bool Valid
    {
        get { return m_result.m_bValid; }
        set { m_result.m_bValid = value; }
    }

    /// <summary>
    /// Only the corner coordinates are set to -1000000.0 as the no-corner value; the angles and
    /// Valid keep their values.
    /// </summary>
    public virtual void Clear()
    {
        m_result.m_CornerPoint.fX = -1000000.0;
        m_result.m_CornerPoint.fY = -1000000.0;
    }
}

#endregion
