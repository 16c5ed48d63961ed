using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Wraps a native placement model that the board solution generator library owns. The pointer
    /// stays valid until this object is disposed.
    /// </summary>
    public unsafe class PlacementModel : BaseModel
    {

        #region Constructor / Distructor
        public unsafe PlacementModel()
        {
            // untyped construction since MachData_PlacemntModel is local to BoardSolutionGeneratorDLL.dll
            myData = (MachData_Placement*)BoardSolutionGeneratorDLL.CreateModel(MachData_Type.MachData_Placement);
        
        }
        #endregion

        #region Inheritance
        public override unsafe OccDocument Document
        {
            set
            {
                // The base document is set first, and only then is the native placement data
                // passed back to the library.
                base.Document = value;

                // update model in module
                BoardSolutionGeneratorDLL.SetPlacementData(myData);
            }
        }
        #endregion


        /// <summary>
        /// Set placement translation parameters
        /// </summary>
        /// <param name="theProjectID"></param>
        /// <param name="theDirX"></param>
        /// <param name="theDirY"></param>
        /// <returns></returns>
        public unsafe bool SetTranslation(int theProjectID, double theDirX, double theDirY)
        {
            bool retValue;
            // The native call reports success as 1. Any other value makes this method return
            // false.
            retValue = (1 == BoardSolutionGeneratorDLL.PlacementSetTranslation(myData, theProjectID, theDirX, theDirY));
            return retValue;
        }

        /// <summary>
        /// Set placement multiply parameters
        /// </summary>
        /// <param name="theProjectID"></param>
        /// <param name="theXNumber"></param>
        /// <param name="theXOffset"></param>
        /// <param name="theYNumber"></param>
        /// <param name="theYOffset"></param>
        /// <returns></returns>
        public unsafe bool SetMultiplication(int theProjectID, int theXNumber, double theXOffset, int theYNumber, double theYOffset)
        {
            bool retValue;
            // The counts and offsets for the X and Y directions go to the native library
            // unchanged. This method does no range check on them.
            retValue = (1 == BoardSolutionGeneratorDLL.PlacementSetMultiplication(myData, theProjectID, theXNumber, theXOffset, theYNumber, theYOffset));

            return retValue;
        }

        /// <summary>
        /// Set placement rotation parameters
        /// </summary>
        /// <param name="theProjectID"></param>
        /// <param name="theRotateX"></param>
        /// <param name="theRotateY"></param>
        /// <param name="theAngle"></param>
        /// <returns></returns>
        public unsafe bool SetRotation(int theProjectID, double theRotateX, double theRotateY, double theAngle)
        {
            bool retValue;
            // The success convention is the same as for the translation, where only a native
            // result of 1 counts as true.
            retValue = (1 == BoardSolutionGeneratorDLL.PlacementSetRotation(myData, theProjectID, theRotateX, theRotateY, theAngle));
            return retValue;
        }

        /// <summary>
        /// Set phase mirroring parameters
        /// </summary>
        /// <param name="theX"></param>
        /// <param name="theY"></param>
        /// <param name="theDirX"></param>
        /// <param name="theDirY"></param>
        public unsafe void SetPhaseMirroringAxis(double theX, double theY, double theDirX, double theDirY)
        {
            BoardSolutionGeneratorDLL.SetPhaseMirroringAxis(myData, theX, theY, theDirX, theDirY);
        }

        /// <summary>
        /// get curves to operate the machine
        /// </summary>
        /// <param name="objID"></param>
        /// <returns></returns>
        public IList<IDictionary<double, IList<Toolpath2DElement>>> GetCurves25D(int objID)
        {
            // Always returns null, so callers have to handle a null result.
            IList<IDictionary<double, IList<Toolpath2DElement>>> retValue = null;
            return retValue;
        }

        /// <summary>
        /// Get placement data
        /// </summary>
        /// <returns></returns>
        public unsafe MachData_Placement* GetData()
        {
            // Returns the raw native pointer without copying it. After disposal it is null, and
            // the caller must not hold it past this object's lifetime.
            return myData;
        }

        #region Private Datamembers

        private unsafe MachData_Placement* myData;
        #endregion

        #region Clean-Up

        /// <summary>
        /// Releases the native placement data.
        /// </summary>
        private unsafe void dispose(bool theIsExplicitDestruction)
        {
            // The pointer is cleared after deletion, so a repeated dispose does not delete the
            // same model twice.
            if (null != myData)
                BoardSolutionGeneratorDLL.DeleteModel(myData);
            myData = null;
        }

        protected override void Dispose(bool theIsExplicitDestruction)
        {
            try
            {
                dispose(theIsExplicitDestruction);
                // The finalizer is only suppressed on explicit disposal, after the native data has
                // been released.
                if (theIsExplicitDestruction)
                    GC.SuppressFinalize(this);
            }
            finally
            {
                // The base class is always disposed, even when releasing the native data throws.
                base.Dispose(theIsExplicitDestruction);
            }
        }
        #endregion
    }
}
