/*
 * Holds the points of a dispense chart in one list that the constructor creates empty. Data hands
 * out that same list rather than a copy, so callers add or clear points in place and IsEmpty
 * reflects their changes at once.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Charting
{
    [ComVisible(false)]
    public partial class DispenseChartData
    {
        #region Private Members
        private List<DispenseChartPoint> m_Data;
        #endregion

        /// <summary>Sets the fields' start values where another part of the class has any.</summary>
        static partial void initializeFields(DispenseChartData theData);

        #region Construction and Destruction
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DispenseChartData()
        {
            // The hook runs before the list is created, so any start value it gives m_Data is
            // replaced by the new empty list on the next line.
            initializeFields(this);

            m_Data = new List<DispenseChartPoint>();
        }
        #endregion

        /// <summary>
        /// True only when the list exists and holds no points; a null list would give false, not
        /// true.
        /// </summary>
        public bool IsEmpty { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Data != null && !(m_Data.Count > 0); }

        public List<DispenseChartPoint> Data { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Data; }
    }
}
