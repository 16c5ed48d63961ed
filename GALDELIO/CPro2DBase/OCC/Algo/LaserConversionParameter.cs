namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{

    /// @brief Laser conversion parameter containing information for laser routing with the LaserRuboutAlgo
    public class LaserConversionParameter
    {
        /// @brief Findes the type of the laser conversion.
        private TypeOfConversion myAlgoType;

        /// @brief List of object ids whose UD_Shape shoud be converted into an contour route
        private IList<int> mySourceObjectIDs;

        /// @brief Defines the phase in which the enw object produced should be assigned
        private int myPhaseID;

        /// @brief Defines the laser tool which be stored as the new objects's ToolID;
        private int myToolID;

        /// @brief See ScanFieldInfo description
        private ScanFieldInfo myScanFields;

        /// @brief Geometric tolerance
        private double myTolerance;

        /// @brief States if the object in which a new contour route has been generated should be removed or not.
        ///  <TABLE>
        /// <TR>
        /// <TD><tt>true</tt> </TD>
        /// <TD>Remove source objects</TD>
        /// </TR>
        /// <TR>
        /// <TD><tt>false</tt> </TD>
        /// <TD>Don't remove source objects</TD>
        /// </TR>
        /// </TABLE>
        private bool myIsRemoveExisting;

        /// @brief Initializes the ToolID and the PhaseID both with -1 (not valid) since there cannot exist any
        ///  PhaseID = 0 nor ToolID = 0
        public LaserConversionParameter()
        {
            // Minus one marks both IDs as unset, since no valid phase or tool uses zero; callers
            // must assign real values before the parameter is used.
            this.ToolID = -1;
            this.PhaseID = -1;
        }

        /// @brief Findes the type of the laser conversion.
        public TypeOfConversion AlgoType
        {
            get
            {
                // Only stored here; the conversion type is read by the laser algorithm, not
                // checked on assignment.
                return this.myAlgoType;
            }

            set
            {
                this.myAlgoType = value;
            }
        }

        /// @brief List of object ids whose UD_Shape shoud be converted into an contour route
        public IList<int> SourceObjectIDs
        {
            get
            {
                // May be null until set; the list reference is stored as given, so later changes
                // by the caller are seen here.
                return this.mySourceObjectIDs;
            }

            set
            {
                this.mySourceObjectIDs = value;
            }
        }

        /// @brief Defines the phase in which the enw object produced should be assigned
        public int PhaseID
        {
            get
            {
                return this.myPhaseID;
            }

            set
            {
                // Left at -1 by the constructor, so a value not below one means the caller
                // assigned a phase.
                this.myPhaseID = value;
            }
        }

        /// @brief Defines the laser tool which be stored as the new object's ToolID;
        public int ToolID
        {
            get
            {
                return this.myToolID;
            }

            set
            {
                // Stays -1 until assigned; the new objects receive this value as their ToolID.
                this.myToolID = value;
            }
        }

        /// @brief See ScanFieldInfo description
        public ScanFieldInfo ScanFields
        {
            get
            {
                return this.myScanFields;
            }

            set
            {
                // Stored without validation; the scan field layout is described by ScanFieldInfo.
                this.myScanFields = value;
            }
        }

        /// @brief Geometric tolerance
        public double Tolerance
        {
            get
            {
                return this.myTolerance;
            }

            set
            {
                // Stored as given with no range check; defaults to zero when never assigned.
                this.myTolerance = value;
            }
        }

        /// @brief States if the object in which a new contour route has been generated should be removed or not.
        ///  <TABLE>
        /// <TR>
        /// <TD><tt>true</tt> </TD>
        /// <TD>Remove source objects</TD>
        /// </TR>
        /// <TR>
        /// <TD><tt>false</tt> </TD>
        /// <TD>Don't remove source objects</TD>
        /// </TR>
        /// </TABLE>
        public bool IsRemoveExisting
        {
            // Marshalled as a single byte so native callers read a one-byte boolean rather than a
            // four-byte one.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.myIsRemoveExisting;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // When true, the source objects that produced a route are removed after
                // conversion; false keeps them.
                this.myIsRemoveExisting = value;
            }
        }
        }

    /// @}
    /// @}
    /// @}
    }
