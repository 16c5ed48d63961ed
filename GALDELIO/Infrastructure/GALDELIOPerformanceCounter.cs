using System;
using System.Runtime.InteropServices;

namespace Infrastructure
{
	/// <summary>
	/// This class is used to measure time values with high resolution
	/// </summary>
	public unsafe class GALDELIOPerformanceCounter : IDisposable
	{
		/// <summary>
		/// The counters live in unmanaged memory so their addresses can go straight to the kernel32
		/// calls without pinning. This memory is released only through Dispose.
		/// </summary>
		private long* m_nCount;
		private long* m_nPrevCount;
		private long* m_nFrequency;

		[DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool QueryPerformanceCounter(long *lpPerformanceCount);
		[DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool QueryPerformanceFrequency(long *lpFrequency);

		/// <summary>
		/// Constructor
		/// </summary>
		public GALDELIOPerformanceCounter()
		{
            m_nCount = (long*)Marshal.AllocHGlobal(sizeof(long)).ToPointer();
            m_nPrevCount = (long*)Marshal.AllocHGlobal(sizeof(long)).ToPointer();
            m_nFrequency = (long*)Marshal.AllocHGlobal(sizeof(long)).ToPointer();

			// Read out frequency to calculate milliseconds later
			if (QueryPerformanceFrequency(m_nFrequency) == true)
			{
                // Work with milliseconds, so divide by 1000 ...
                *m_nFrequency = *m_nFrequency / 1000;
			}
			else
                *m_nFrequency = 0;          // Use Windows timer...
		}

        private void OnDelete()
        {
            OnCleanUp();
        }

        private void OnCleanUp()
        {
            Marshal.FreeHGlobal((IntPtr)m_nCount);
            m_nCount = null;
            Marshal.FreeHGlobal((IntPtr)m_nPrevCount);
            m_nPrevCount = null;
            Marshal.FreeHGlobal((IntPtr)m_nFrequency);
            m_nFrequency = null;
        }

		/// <summary>
		/// Starts counting
		/// </summary>
		public void Start()
		{
            // A frequency of 0 means QueryPerformanceFrequency failed or reported under 1000 Hz.
            // In that case the millisecond ticks of Environment.TickCount are used instead.
            if (*m_nFrequency > 0)
               QueryPerformanceCounter(m_nPrevCount);
			else
                *m_nPrevCount = System.Environment.TickCount;
		}

		/// <summary>
		/// Gets elapsed time since last call of Start(...) in milliseconds
		/// </summary>
		public double ElapsedMilliseconds
		{
			get 
			{
				double fRet = 0;
				if (*m_nFrequency > 0)
				{
                    QueryPerformanceCounter(m_nCount);
                    // The constructor reduced the frequency to counts per millisecond by integer
                    // division. At 10,000,000 Hz that gives 10,000, so a delta of 25,000 counts is
                    // 2.5 ms. At 3,579,545 Hz it truncates to 3,579, which makes results about
                    // 0.015% long.
                    fRet = ((double)(*m_nCount - *m_nPrevCount) / (double)(*m_nFrequency));
				}
				else
                    fRet = System.Environment.TickCount - *m_nPrevCount;

				return fRet;
			}
		}

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]System.Boolean fDisposing)
        {
            // Freigeben
            if (fDisposing)
            {
                // Objekte auf Heap und Vererbte Objekte freigeben
                OnCleanUp();
            }
            else
            {
                OnDelete();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
