namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.Runtime.InteropServices;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Algorithmic model of base class for all OCC objects
    public partial class PlacementModel : GALDELIO.Core.OCC.Common.BaseModel
    {
        /// @brief Body part of MachData_Placement model class
        private unsafe MachData_Placement* myData;

        /// @brief Initialization synchronization with owning OccDocument
        public unsafe override GALDELIO.Core.OCC.Common.OccDocument Document
        {
            set
            {
                base.Document = value;
                // The native placement data is synchronised on every assignment, after the base
                // has taken the new document.
                NativeMethods.MachData_Placement_Synchronize(this.myData);
            }
        }

        /// @brief Set a translation information for single phase, by adding this information to existing data.
        /// @param theProjectID ID of phase, for which this changes should be valid
        /// @param theDirX X-Value of translation
        /// @param theDirY Y-Value of translation
        /// @return True, if successful
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetTranslation(int theProjectID, double theDirX, double theDirY)
        {
            bool ret;
            // The native call reports success only by returning 1; any other value counts as
            // failure.
            if (NativeMethods.MachData_Placement_SetTranslation(this.myData, theProjectID, theDirX, theDirY) == 1)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// @brief Set a multiplication information for single phase, by adding this information to existing data.
        /// @param theProjectID ID of phase, for which this changes should be valid
        /// @param theXNumber number of placements in X axis
        /// @param theXOffset distance between the placements in X axis
        /// @param theYNumber number of placements in Y axis
        /// @param theYOffset distance between the placements in Y axis
        /// @return True, if successful
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetMultiplication(int theProjectID, int theXNumber, double theXOffset, int theYNumber, double theYOffset)
        {
            bool ret;
            // The counts and offsets are passed through unchecked; the native side decides whether
            // they are accepted.
            if (NativeMethods.MachData_Placement_SetMultiplication(this.myData, theProjectID, theXNumber, theXOffset, theYNumber, theYOffset) == 1)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// @brief Set a rotation information for single phase, by adding this information to existing data.
        /// @param theProjectID ID of phase, for which this changes should be valid
        /// @param theRotateX X-Value of rotation point
        /// @param theRotateY Y-Value of rotation point
        /// @param theAngle Angle, in which the rotation should be performed
        /// @return True, if successful
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetRotation(int theProjectID, double theRotateX, double theRotateY, double theAngle)
        {
            bool ret;
            // Adds the rotation to the data already stored for the phase rather than replacing it.
            if (NativeMethods.MachData_Placement_SetRotation(this.myData, theProjectID, theRotateX, theRotateY, theAngle) == 1)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// @brief Set a phase mirroring information for a single phase.
        /// The mirroring point and direction indications are only relevant if the MACH_MODE_MULTIPHASE_MIRROR_AXIS is set in the phase's property.
        /// Information is kept globally in the document.
        /// @param theX point of mirroring axis
        /// @param theY point of mirroring axis
        /// @param theDirX direction of mirroring axis
        /// @param theDirY direction of mirroring axis
        public unsafe void SetPhaseMirroringAxis(double theX, double theY, double theDirX, double theDirY)
        {
            // Applies to the whole document, not to one phase, so there is no phase ID and no
            // result to check.
            NativeMethods.MachData_Placement_SetPhaseMirroringAxis(this.myData, theX, theY, theDirX, theDirY);
        }

        /// @brief Disposal of all allocated resources
        /// @param isExplicitDestruction States if the disposal was requested explicitly
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool isExplicitDestruction)
        {
            // Explicit disposal frees the native data and suppresses finalisation; the finaliser
            // path frees it without touching other managed objects.
            if (isExplicitDestruction)
            {
                try
                {
                    this.dispose(true);
                    GC.SuppressFinalize(this);
                }
                finally
                {
                    // The base disposal runs in finally so it happens even if freeing the native
                    // data throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.dispose(false);
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// @brief Retrieves pointer to data.
        /// @return Data pointer or null
        public unsafe MachData_Placement* GetData()
        {
            // The pointer is still owned by this model; it becomes null after disposal and must
            // not be kept beyond the model's lifetime.
            MachData_Placement* ptr = this.myData;
            return ptr;
        }

        /// @brief Disposal of all allocated resources
        /// @param theIsExplicitDestruction States if the disposal was requested explicitly
        private unsafe void dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
        {
            MachData_Placement* ptr = this.myData;
            void* voidptr;
            if (ptr != null)
            {
                // The native delete is called only for a non-null pointer, so repeated disposal
                // does no harm.
                voidptr = NativeMethods.MachData_Placement_Delete(ptr, 1);
            }
            else
            {
                voidptr = null;
            }

            // Cleared so that a second dispose, or GetData afterwards, sees null instead of freed
            // memory.
            this.myData = null;
        }
    }
    /// @}
    /// @}
    /// @}
}
