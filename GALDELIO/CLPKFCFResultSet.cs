/*
 * Holds one circle-finder result and exposes its validity flag, its circle and the circle's centre
 * coordinates as read-write properties. Every accessor reads or writes the single m_result field
 * directly, so a change made through Circle shows up in PointX and PointY, and the other way
 * round.
 */
using System.Runtime.InteropServices;

using JallaNex;
using ValmeVan;

public class CLPKFCFResultSet : ICircleFinderResult
{
    private TCFResult m_result;

    public CLPKFCFResultSet()
    {
    }

    public virtual bool Valid
    {
        // The flag crosses interop as a one-byte value on both get and set.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = m_result.m_bValid;
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            m_result.m_bValid = value;
        }
    }

    public virtual IPCircle GetCircle()
    {
        IPCircle iPCircle = m_result.m_tCircle;
        return iPCircle;
    }

    public virtual IPCircle Circle
    {
        get { return GetCircle(); }
        set
        {
            // The new circle is assigned through a reference to the field, so it replaces the
            // circle stored inside m_result.
            ref IPCircle tCircle = ref m_result.m_tCircle;
            tCircle = value;
        }
    }

    public virtual double PointX
    {
        get
        {
            double fX = m_result.m_tCircle.ptCenter.fX;
            return fX;
        }
        set
        {
            m_result.m_tCircle.ptCenter.fX = value;
        }
    }

    public virtual double PointY
    {
        get
        {
            double fY = m_result.m_tCircle.ptCenter.fY;
            return fY;
        }
        set
        {
            m_result.m_tCircle.ptCenter.fY = value;
        }
    }
}
