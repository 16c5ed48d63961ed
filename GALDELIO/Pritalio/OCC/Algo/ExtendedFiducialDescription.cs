/*
 * Bundles a fiducial description with the object ID, child curve index and step-and-repeat
 * location it belongs to, all exposed as plain settable properties. The dispose pattern is in
 * place but releases nothing, so disposing only suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Machines.Pritalio.Alignment;
using OCChelper_Namespace;

namespace GALDELIO.Pritalio.OCC.Algo
{
	public class ExtendedFiducialDescription : IDisposable
	{
		/// <summary>
		/// All four values are stored as given, with no checks, so the -1 and null field defaults
		/// are replaced at construction and return only if a setter later assigns them.
		/// </summary>
		public ExtendedFiducialDescription(FiducialDescription theDescription, int theObjectID, int theChildCurveIndex, StepAndRepeatLocation theLocation)
		{
            FidDescription   = theDescription;
            ObjectID         = theObjectID;
            ChildCurveIndex  = theChildCurveIndex;
            Location         = theLocation;
		}

        private FiducialDescription myFidDescription = null;    

        public FiducialDescription FidDescription
        {
            get { return myFidDescription; }
            set { myFidDescription = value; }
        }

        private int myObjectID = -1;

        public int ObjectID
        {
            get { return myObjectID; }
            set { myObjectID = value; }
        }

        private int myChildCurveIndex = -1;

        public int ChildCurveIndex
        {
            get { return myChildCurveIndex; }
            set { myChildCurveIndex = value; }
        }

        private StepAndRepeatLocation myLocation = null;
    
        public StepAndRepeatLocation Location
        {
            get { return myLocation; }
            set { myLocation = value; }
        }

        #region IDisposable-Implementierung

        ~ExtendedFiducialDescription()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty, so neither the finalizer (disposing false) nor Dispose (disposing true) frees
        /// anything; a subclass can override it to release its own resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        #endregion
    }
}
