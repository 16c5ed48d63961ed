using System.Collections.Generic;

namespace NorbeMex
{
    #region checkpoint class
    /// <summary>
    /// PowerMeter check point
    /// </summary>
    public class PMCheckPoint
    {
        #region public members
        /// <summary>
        /// Laser frequency of the PM check point
        /// </summary>
        public double m_fFrequency;
        /// <summary>
        /// Laser power set value of the PM check point
        /// </summary>
        public double m_fPower;
        /// <summary>
        /// power tolerance in procent set value of the PM check point
        /// </summary>
        public double m_fTolerance;
        /// <summary>
        /// result of the power check in this PM check point
        /// </summary>
        public string m_strCheckResult;
        #endregion

        //======================================================================================//
        //                                      c'tors                                          //
        //======================================================================================//

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="fFreq">Laser frequency of the PM check point</param>
        /// <param name="fPow">Laser power set value</param>
        /// <param name="fTol">set value of power tolerance in procent</param>
        /// <param name="strCheckResult">result of the power check in this PM check point</param>
        public PMCheckPoint(double fFreq, double fPow, double fTol, string strCheckResult)
        {
            m_fFrequency = fFreq;
            m_fPower = fPow;
            m_fTolerance = fTol;
            // string.Copy throws on a null result text, so callers must pass a string and not
            // null.
            m_strCheckResult = string.Copy(strCheckResult);
        }

        /// <summary>
        /// c'tor
        /// </summary>
        public PMCheckPoint()
        {
            m_fFrequency = 0.0;
            m_fPower = 0.0;
            // Defaults to a 10 percent tolerance with a result of "undefined" until a check is
            // stored.
            m_fTolerance = 10.0;
            m_strCheckResult = string.Copy("undefined");
        }

        #region overriden methods
        /// <summary>
        /// overriden equals method
        /// </summary>
        /// <param name="obj">other object</param>
        /// <returns>equality</returns>
        public override bool Equals(object obj)
        {
            PMCheckPoint pTemp = null;

            #region special check for equality
            if (ReferenceEquals(obj, null))
                return false;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a plain check point.
            if (GetType() != obj.GetType())
                return false;
            pTemp = obj as PMCheckPoint;
            // Uses exact double comparison, so values that differ only by rounding, e.g. 0.1+0.2
            // and 0.3, count as different points.
            if ((m_fFrequency == pTemp.m_fFrequency)
                && (m_fPower == pTemp.m_fPower)
                && (m_fTolerance == pTemp.m_fTolerance)
                && (string.Compare(m_strCheckResult, pTemp.m_strCheckResult) == 0))
            {  return true; }
            else return false;
            #endregion
        }

        /// <summary>
        /// overriden hash code method
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // The casts cut off the fractional part, e.g. 20.7 kHz gives 20, which keeps equal
            // points on equal hashes while points that differ only in fraction or tolerance share
            // a hash.
            int h1 = (int)m_fFrequency;
            int h2 = (int)m_fPower;
            return h1 ^ h2;
        }
        #endregion
    }
    #endregion

    #region checkpoints list class
    /// <summary>
    /// list of PowerMeter check points
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
public class PMCheckPoints : System.Collections.Generic.List<PMCheckPoint>
{

public PMCheckPoints(System.Collections.Generic.IList<PMCheckPoint> pList) : base(pList)
{
}

/// <summary>
/// A capacity above int.MaxValue turns negative when cast, and the List constructor then throws.
/// </summary>
public PMCheckPoints(uint nCapacity) : base((int)nCapacity)
{
}

public PMCheckPoints()
{
}

}

    #endregion
}
