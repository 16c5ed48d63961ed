/*
 * Keeps a list of circle-finder result sets behind a monitor lock, so that counting, indexing,
 * adding and clearing from several threads run one at a time. Results enter through Add and are
 * read through Count, the indexer or AllCircleFinderResults. They leave through Clear, which also
 * runs when the object is disposed. Each Lock call is matched by an Unlock on every path.
 * AllCircleFinderResults holds the lock while it calls the indexer, which takes the lock again;
 * this works because the thread that owns a monitor may enter it again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using ValmeVan;

[ComVisible(true)]
public class CLPKFCFResults : ICircleFinderResults, IDisposable
{
    private ValueType m_lock;

    protected List<CLPKFCFResultSet> m_pResults;

    public CLPKFCFResults()
    {
        // The lock object is a native-size zero boxed once and kept in one field, so every Enter
        // and Exit uses the same box.
        ValueType lock1;
        nint zero = default(nint);
        lock1 = zero;
        m_lock = lock1;
        m_pResults = new List<CLPKFCFResultSet>();
    }

    private void ReleaseResources()
    {
        Clear();
        IDisposable disposable1;
        IDisposable disposable = m_pResults as IDisposable;
        if (disposable != null)
        {
            disposable.Dispose();
        }
        disposable1 = m_lock as IDisposable;
        if (disposable1 != null)
        {
            disposable1.Dispose();
        }
    }

    private void DisposeResources()
    {
        ReleaseResources();
    }

    public virtual int Count
    {
        get
        {
            int count;
            Lock();
            count = m_pResults.Count;
            Unlock();
            return count;
        }
    }

    [IndexerName("Result")]
    public virtual ICircleFinderResult this[int index]
    {
        get
        {
            ICircleFinderResult iCircleFinderResult = null;
            // Out-of-range indexes, and any index on an empty list, give null instead of throwing.
            // The range check and the read are made under the same lock.
            Lock();
            if (index < 0 || index >= m_pResults.Count)
            {
                Unlock();
                return null;
            }
            iCircleFinderResult = m_pResults[index];
            Unlock();
            return iCircleFinderResult;
        }
    }

    public virtual ICircleFinderResult[] AllCircleFinderResults
    {
        get
        {
            ICircleFinderResult[] results = null;
            // Count is read before the lock is taken. For example, with three results the array
            // gets three slots, filled by this[0], this[1] and this[2].
            int count = Count;
            Lock();
            results = new ICircleFinderResult[count];
            for (int i = 0; i < count; i++)
            {
                results[i] = this[i];
            }
            Unlock();
            return results;
        }
    }

    public virtual void Clear()
    {
        IDisposable disposable;
        Lock();
        // Each entry that implements IDisposable is disposed before the list is emptied.
        List<CLPKFCFResultSet>.Enumerator enumerator = m_pResults.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CLPKFCFResultSet cLPKFCFResultSet = enumerator.Current;
            disposable = cLPKFCFResultSet as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        m_pResults.Clear();
        Unlock();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Add(CLPKFCFResultSet pResult)
    {
        Lock();
        m_pResults.Add(pResult);
        Unlock();
        // Add always reports true, and the argument is stored as passed.
        bool result = true;
        return result;
    }

    protected void Lock()
    {
        Monitor.Enter(m_lock);
    }

    protected void Unlock()
    {
        Monitor.Exit(m_lock);
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
    {
        // Both values of b end in ReleaseResources, so the flag does not change what is released.
        if (!b)
        {
            ReleaseResources();
            return;
        }
        DisposeResources();
    }

    public void Dispose()
    {
        Dispose(true);
        // Finalization is suppressed because the resources have already been released here.
        GC.SuppressFinalize(this);
    }
}
