namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Linq;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief @copydoc Milling25DToolpathAlgo
    public class Milling25DToolpathParameter
    {
        /// @brief See SourceObjectIDs description
        private IList<int> mySourceObjectIDs;

        /// @brief Main parameter of the Milling25DToolpathAlgo, holding all information about the processing tools.
        private IList<Milling25DTool> myTools;

        /// @brief Measure of the bulging level of a segment.
        private double myTolerance;

        /// @brief States if the toolpath calculation shoud be calculated in upwards- or downwards-milling direction (climb/conventional direction)
        private bool myIsClimbDir;

        /// @brief This parameter defines, whether drilling of all closed objects is aspired or not.
        /// If the isAllDrill flag is active, all closed objects are drilled at the center.
        /// <TABLE>
        /// <TR>
        /// <TD><b>true </b></TD>
        /// <TD>Activate drilling of all closed objects</TD>
        /// </TR>
        /// <TR>
        /// <TD><b>false (standard)</b></TD>
        /// <TD>Don't drill all closed objects</TD>
        /// </TR>
        /// <TABLE>
        private bool myIsAllDrill;

        /// @brief Defines, whether the algorithm use 2.5D mode or not.
        /// <TABLE>
        /// <TR>
        /// <TD><b>true</b></TD>
        /// <TD>Activate 2.5D mode generating 2.5D milling patterns</TD>
        /// </TR>
        /// <TR>
        /// <TD><b>false </b></TD>
        /// <TD>Deactivate 2.5D mode generating 3D milling patterns</TD>
        /// </TR>
        /// </TABLE>
        private bool myIs25DMode;

        /// @brief Defines the ramp distance used for the LaserRuboutPunchAndMill_2_5Algo.
        private double myRampDistance;

        /// @brief Defines for slot millings the cutter distance for two parallel free coordinates on the photo mask job data.
        /// For a 1x1 step and repeat, 0mm means exactly the same path for both objects, x > 0 means a distance to the outward.
        private double myOverlapDistance;

        /// @brief Defines the safety distance that describes the distance by adding the tool diameter.
        /// This results in the 2D outflow path that is only important for a possible tool breakage detection
        /// and the resulting lift height.
        private double mySafetyDistance;

        /// @brief States if the tool's clock wise direction or counter clock wise direction should be used
        private bool myIsClockWise;

        /// @brief States if the tool in the slot should be located above, on, or under the contour path.
        /// If standard is used you get the classical 50%-50% over/undercut.
        private ProcessingSide myProcessingSide;

        /// @brief States if existing machined milling paths in objects' members information should be replaced or not
        private bool myIsReplaceExisting;

        /// @brief Material size used in client side limit validation.
        /// Not holded in the toolpath structure and not used in the OCC layer at all.
        private double myMaterialSizeX;

        /// @brief See MaterialSizeX definition
        private double myMaterialSizeY;

        /// @brief See MaterialSizeX definition
        private double myMaterialSizeZ;

        /// @brief Defines the original object ids within the photo mask job data,
        /// whose contours should be transformed into drilling or milling paths.
        /// The algorithm converts these given objects into drilling or milling paths as members of the original objects.
        /// The original shape information remains untouched.
        /// If an object is not a closed object, hence it is either undefined or an open shape, the algorithm rejects it without
        /// throwing a RuntimeException.
        /// If the object is already drilled (member information), or contains more than one shape, a RuntimeException will be thrown.
        public IList<int> SourceObjectIDs
        {
            get
            {
                // May be null until assigned; the list is kept by reference.
                return this.mySourceObjectIDs;
            }

            set
            {
                this.mySourceObjectIDs = value;
            }
        }

        /// @brief Main parameter of the Milling25DToolpathAlgo, holding all information about the processing tools.
        /// The algorithm considers only enabled tools.
        /// Only tools which are ’millings-enabled’ will be handled for milling patterns.
        /// If a tool is max drilling or both-mode, 255 single jobs will be generated spreading from an internal tool ID 0 (zero) to 254.
        /// Tools with a diameter of 0 (zero) are also pointless, an tool with an index of 255 means no active tool (un-/disabled tool).
        public IList<Milling25DTool> Tools
        {
            get
            {
                // Kept by reference; the list itself is not validated on assignment.
                return this.myTools;
            }

            set
            {
                this.myTools = value;
            }
        }

        /// @brief Measure of the bulging level of a segment.
        /// This parameter is far below the tool radius and the accuracy of the machine under normal conditions.
        public double Tolerance
        {
            get
            {
                return this.myTolerance;
            }

            set
            {
                // Stored without checks; should stay well below the tool radius.
                this.myTolerance = value;
            }
        }

        /// @brief States if the toolpath calculation shoud be calculated in upwards- or downwards-milling direction (climb/conventional direction)
        public bool IsClimbDir
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Marshalled as one byte for native callers, as are the other boolean properties.
                return this.myIsClimbDir;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.myIsClimbDir = value;
            }
        }

        /// @brief This parameter defines, whether drilling of all closed objects is aspired or not.
        /// If the isAllDrill flag is active, all closed objects are drilled at the center.
        /// <TABLE>
        /// <TR>
        /// <TD><b>true </b></TD>
        /// <TD>Activate drilling of all closed objects</TD>
        /// </TR>
        /// <TR>
        /// <TD><b>false (standard)</b></TD>
        /// <TD>Don't drill all closed objects</TD>
        /// </TR>
        /// <TABLE>
        public bool IsAllDrill
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defaults to false, so closed objects are not drilled unless this is set.
                return this.myIsAllDrill;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.myIsAllDrill = value;
            }
        }

        /// @brief Defines, whether the algorithm use 2.5D mode or not.
        /// <TABLE>
        /// <TR>
        /// <TD><b>true</b></TD>
        /// <TD>Activate 2.5D mode generating 2.5D milling patterns</TD>
        /// </TR>
        /// <TR>
        /// <TD><b>false </b></TD>
        /// <TD>Deactivate 2.5D mode generating 3D milling patterns</TD>
        /// </TR>
        /// </TABLE>
        public bool Is25DMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defaults to false, which selects 3D milling patterns.
                return this.myIs25DMode;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.myIs25DMode = value;
            }
        }

        /// @brief Defines the ramp distance used for the LaserRuboutPunchAndMill_2_5Algo.
        public double RampDistance
        {
            get
            {
                // Stored as given and zero if never assigned.
                return this.myRampDistance;
            }

            set
            {
                this.myRampDistance = value;
            }
        }

        /// @brief Defines for slot millings the cutter distance for two parallel free coordinates on the photo mask job data.
        /// For a 1x1 step and repeat, 0mm means exactly the same path for both objects, x > 0 means a distance to the outward.
        public double OverlapDistance
        {
            get
            {
                // Zero places both parallel paths on the same line; larger values move them
                // outward by that amount.
                return this.myOverlapDistance;
            }

            set
            {
                this.myOverlapDistance = value;
            }
        }

        /// @brief Defines the safety distance that describes the distance by adding the tool diameter.
        /// This results in the 2D outflow path that is only important for a possible tool breakage detection
        /// and the resulting lift height.
        public double SafetyDistance
        {
            get
            {
                return this.mySafetyDistance;
            }

            set
            {
                // Stored as given; the value is added on top of the tool diameter.
                this.mySafetyDistance = value;
            }
        }

        /// @brief States if the tool's clock wise direction or counter clock wise direction should be used
        public bool IsClockWise
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.myIsClockWise;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.myIsClockWise = value;
            }
        }

        /// @brief States if the tool in the slot should be located above, on, or under the contour path.
        /// If standard is used you get the classical 50%-50% over/undercut.
        public ProcessingSide ProcessingSide
        {
            get
            {
                // Holds the default enum value until assigned.
                return this.myProcessingSide;
            }

            set
            {
                this.myProcessingSide = value;
            }
        }

        /// @brief States if existing machined milling paths in objects' members information should be replaced or not
        public bool IsReplaceExisting
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defaults to false, keeping existing milling paths.
                return this.myIsReplaceExisting;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.myIsReplaceExisting = value;
            }
        }

        /// @brief Material size used in client side limit validation.
        /// Not holded in the toolpath structure and not used in the OCC layer at all.
        public double MaterialSizeX
        {
            get
            {
                // These sizes are kept only for client-side limit checks and are never passed on.
                return this.myMaterialSizeX;
            }

            set
            {
                this.myMaterialSizeX = value;
            }
        }

        /// @brief See MaterialSizeX definition
        public double MaterialSizeY
        {
            get
            {
                return this.myMaterialSizeY;
            }

            set
            {
                this.myMaterialSizeY = value;
            }
        }

        /// @brief See MaterialSizeX definition
        public double MaterialSizeZ
        {
            get
            {
                return this.myMaterialSizeZ;
            }

            set
            {
                this.myMaterialSizeZ = value;
            }
        }
    }

    /// @brief Specialized algorithmic model to calculate toolpaths from given source objects.
    public class Milling25DToolpathAlgo : ContourRoutingAlgo
    {
        /// @brief Initialization with base path model
        /// @param theDocument Reference to the owning OccDocument
        public Milling25DToolpathAlgo(GALDELIO.Core.OCC.Common.OccDocument theDocument)
            : base(theDocument)
        {
        }

        #region Computation the 2.5D milling operations start
        /// <summary>
        /// Computes the 2.5D milling toolpaths of the parameters' sources. The computation is the kernel's;
        /// the stand-in kernel computes no toolpaths, so nothing is made and the call reports failure.
        /// </summary>
        public GALDELIO.Core.OCC.Common.AlgoResult PerformComputation(ref int theAlgoID, Milling25DToolpathParameter theParameters)
        {
            return GALDELIO.Core.OCC.Common.AlgoResult.AlgorithmFailure;
        }
        #endregion
    }
    /// @}
    /// @}
    /// @}
}
