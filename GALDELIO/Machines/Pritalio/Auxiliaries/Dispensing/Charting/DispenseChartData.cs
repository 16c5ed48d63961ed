/*
 * Holds the list of chart points for a dispense. The constructor creates the list empty, and Data
 * hands out that same list, so callers fill and read it in place. IsEmpty reports whether the list
 * has no points yet.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing.Charting
{
	using System;
    using System.Collections.Generic;

    /// <summary>
    /// Data consisting of Time_ms and Desired technical measures.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DispenseChartData
    {
        //-------

        //--------

        private List<DispenseChartPoint> m_Data;

        //--------Constructors-------
        
        //---

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public DispenseChartData()
        {
            m_Data = new List<DispenseChartPoint>();
        }

        //-------

        public bool IsEmpty
        {
        	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        	get
        	{
                // A null list would count as not empty. The constructor always assigns a list, so
                // this is true exactly while no point has been added.
                return (m_Data != null) && (0 == m_Data.Count);
            }
        }

        public List<DispenseChartPoint> Data
        {
        	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        	get
	        {
	            // Returns the live list, not a copy, so points added through it change IsEmpty.
	            return m_Data;
	        }
        }
    }
}
