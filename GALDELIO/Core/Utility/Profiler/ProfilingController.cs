using System;
using System.Collections.Generic;

namespace GALDELIO.Core.Utility.Profiler
{
    public sealed class ProfilingController
    {
		#region Instance Vars

        //lock object of the singleton
        private static object m_Lock = new object();

        //the singleton reference
        private static volatile ProfilingController m_Instance;

        //the view which shows the profiler results
        private ProfilingViewForm m_ProfilingView;

        //stores profiler to data mapping
        private Dictionary<string, Profiler> m_ProfilerNameDictionary;

        //controller profiler is used to control the accuracy of all measurement`s
        //because it is running the same time as all others
        private Profiler m_ControllerProfiler;
        /// <summary>
        /// Stays 0 until the first Snapshot and returns to 0 after ResetAll.
        /// </summary>
        private long m_ElapsedTicksAtSnapshot;

		#endregion

		#region Properties

        /// <summary>
        /// singleton implementation, this property has to be used to get the instance to this class. 
        /// Before using this object the CreateProfilerByName has to be invoked, otherwise you`ll not receive any measurements.
        /// </summary>
        public static ProfilingController Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Double-checked locking: the volatile field lets the unlocked read see a fully
				// published instance, and the second check inside the lock keeps concurrent first
				// callers from creating two.
				if (m_Instance == null)
				{
					lock (m_Lock)
					{
						if (m_Instance == null)
						{
							m_Instance = new ProfilingController();
						}
					}
				}

				return m_Instance;
			}
        }

		public string ControllerProfilerName
		{
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return "CONTROLLER PROFILER"; }
		}

        public long ElaspedTicksAtLastSnapshot
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_ElapsedTicksAtSnapshot; }
        }

        public System.Windows.Forms.Form ProfilingView
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_ProfilingView; }
		}
		
		#endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private  ProfilingController()
		{
			m_ProfilerNameDictionary = new Dictionary<string, Profiler>();
			// The form gets this controller before any profiler is registered, so the dictionary
			// is still empty at that point.
			m_ProfilingView = new ProfilingViewForm(this);
			m_ElapsedTicksAtSnapshot = 0;

			// The reference profiler is created first, enabled and started here, so it runs from
			// construction on. Snapshot and UpdateProfilingView recognise it by its Name, so it is
			// the only one skipped there.
			CreateProfilerByName(ControllerProfilerName, out m_ControllerProfiler);
			m_ControllerProfiler.IsEnabled = true;
			m_ControllerProfiler.StartMeasurement();

			Profiler aPredefinedProfiler;
			CreateProfilerByName("PROFILER_1", out aPredefinedProfiler);
			CreateProfilerByName("PROFILER_2", out aPredefinedProfiler);
			CreateProfilerByName("PROFILER_3", out aPredefinedProfiler);
			CreateProfilerByName("PROFILER_4", out aPredefinedProfiler);
		}

        /// <summary>
        /// This method creates a Profiler by the given parameter theUniqueName.
        /// </summary>
        /// <param name="theUniqueName">The name for the new Profiler</param>
        /// <param name="theUniqueProfiler"></param>
        /// <returns>true if the profiler could be created, otherwise false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CreateProfilerByName(string theUniqueName, out Profiler theUniqueProfiler)
        {
		    bool isCreated = false;
		    Profiler aUniqueProfilerReference;
		    
		    // A duplicate name creates nothing. The existing profiler is handed back and false is
		    // returned. A null name makes the dictionary lookup throw ArgumentNullException.
		    if( ( m_ProfilerNameDictionary.ContainsKey( theUniqueName ) ) == false )
		    {
			    aUniqueProfilerReference = new Profiler();
			    aUniqueProfilerReference.Name = theUniqueName;
			    m_ProfilerNameDictionary.Add( theUniqueName, aUniqueProfilerReference );
			    isCreated = true;
		    }else
		    {
			    m_ProfilerNameDictionary.TryGetValue( theUniqueName,out aUniqueProfilerReference );
		    }
		    
		    theUniqueProfiler = aUniqueProfilerReference;
		    return isCreated;
		}
		
		/// <summary>
		/// This method shows / hides the ProfilingView.
		/// If the view has to be shown, it is updated.
		/// </summary>
		/// <param name="isViewShown">True if the view has to be shown, otherwise false</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ShowProfilingView(bool isViewShown)
		{
		    // Hiding leaves the list as it is. Only showing refreshes it.
		    if (isViewShown == false)
		    {
			    m_ProfilingView.Hide();
		    }
		    else
		    {
                m_ProfilingView.Show();
			    UpdateProfilingView();
		    }
	    }
		
		/// <summary>
		/// Measures its own elapsed time and updates the view by an invocation to UpdateProfilingView().
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Snapshot()
		{
		    //measuring snapshot
            m_ProfilingView.ConfigureProgressBar(m_ProfilerNameDictionary.Count + 1, 1);
		    m_ProfilingView.ShowProgressBar(true);
		    // The reference time is read before any other profiler is snapshotted, so it marks the
		    // start of this snapshot pass.
		    m_ElapsedTicksAtSnapshot = m_ControllerProfiler.Elapsed();

		    foreach (KeyValuePair<string, Profiler> aKVP in m_ProfilerNameDictionary)
		    {
			    // The reference profiler gets no snapshot and keeps running, but it still advances
			    // the bar so the step count matches.
			    if( aKVP.Key.Equals( m_ControllerProfiler.Name ) == false )
			    {
				    aKVP.Value.CreateSnapshot();
			    }
			    else
			    {
                    m_ProfilingView.StepProgressBar();
                    continue;
			    }
			    // Calculate only follows CreateSnapshot, so it always works on the snapshot just
			    // taken.
			    aKVP.Value.Snapshot.Calculate();
                m_ProfilingView.StepProgressBar();
		    }
			UpdateProfilingView();
			m_ProfilingView.StepProgressBar();
			m_ProfilingView.ShowProgressBar(false);
		}
		
		/// <summary>
		/// invokes ResetProfiler() of all profilers
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetAll()
		{
		    //reset all Profilers
			foreach (KeyValuePair<string, Profiler> aKVP in m_ProfilerNameDictionary)
			{
				// This also resets the reference profiler, because it is stored in the same
				// dictionary.
				aKVP.Value.ResetProfiler();
			}
			m_ElapsedTicksAtSnapshot = 0;
			UpdateProfilingView();
		}

		/// <summary>
		/// enables all profilers
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EnableAll()
		{
			//enable all Profilers
			foreach (KeyValuePair<string, Profiler> aKVP in m_ProfilerNameDictionary)
			{
				aKVP.Value.IsEnabled = true;
			}
			UpdateProfilingView();
		}
		
		/// <summary>
		/// disables all profilers
		/// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DisableAll()
		{
			//disable all Profilers
			foreach (KeyValuePair<string, Profiler> aKVP in m_ProfilerNameDictionary)
			{
				// This also disables the reference profiler.
				aKVP.Value.IsEnabled = false;
			}
			UpdateProfilingView();
		}
		
		/// <summary>
		/// enables the profiler which was chosen by the name
		/// </summary>
		/// <param name="theProfilerName">Name of an exisiting Profiler</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EnableSelected(string theProfilerName)
		{
			Profiler selectedProfiler;
			// A null or unknown name does nothing. The view is not refreshed here.
			if( theProfilerName != null )
			{
				selectedProfiler = new Profiler();
				if( ( m_ProfilerNameDictionary.TryGetValue( theProfilerName, out selectedProfiler ) ) == true )
				{
					selectedProfiler.IsEnabled = true;
				}	
			}
		}
		
		/// <summary>
		/// disables the profiler which was chosen by the name
		/// </summary>
		/// <param name="theProfilerName">Name of an exisiting Profiler</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DisableSelected(string theProfilerName)
		{
			Profiler selectedProfiler;
			// A null or unknown name does nothing. The view is not refreshed here.
			if( theProfilerName != null )
			{
				selectedProfiler = new Profiler();
				if( ( m_ProfilerNameDictionary.TryGetValue( theProfilerName, out selectedProfiler ) ) == true )
					selectedProfiler.IsEnabled = false;
			}
		}
		
		/// <summary>
		/// invokes ResetProfiler() of the profiler which was chosen by the name
		/// </summary>
		/// <param name="theProfilerName">Name of an exisiting Profiler</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetSelected(string theProfilerName)
		{
			Profiler selectedProfiler;
			if( theProfilerName != null )
			{
				selectedProfiler = new Profiler();
				if( ( m_ProfilerNameDictionary.TryGetValue( theProfilerName, out selectedProfiler ) ) == true )
				{
					selectedProfiler.ResetProfiler();
				}
				// The view is refreshed even when the name matched no profiler.
				UpdateProfilingView();
			}
		}
		
	
        /// <summary>
        /// Updates the view and fills it with the current data of all profilers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateProfilingView()
		{
		    //clear the ProfilingView
			m_ProfilingView.ClearListView();
			foreach (KeyValuePair<string, Profiler> aKVP in m_ProfilerNameDictionary)
			{
				if( m_ProfilingView != null )
				{
					// The reference profiler is never listed. Only the other profilers' results
					// are shown.
					if( aKVP.Value.Name != m_ControllerProfiler.Name )
						m_ProfilingView.AddProfilerResult(aKVP.Value);
				}
			}
		}

    }
}
