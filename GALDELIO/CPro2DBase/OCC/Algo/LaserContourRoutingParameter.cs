using System;
using System.Collections.Generic;

using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	/// <summary>
	/// Hold the parameters used for the Laser machines
	/// </summary>
    public class LaserContourRoutingParameter
    {
		/// <summary>
		/// Specifies whether routing is inside or not (default: true).
		/// </summary>
        private bool myIsInside;
		/// <summary>
		/// Specifies whether routing is inside or not (default: true).
		/// </summary>
        public bool IsInside
        {
            get { return myIsInside; }
            set { myIsInside = value; }
        }

        /// <summary>
        /// Specifies the unique IDs of the objects where the machine can perform the routing operation.
        /// </summary>
        private IList<Int32> mySourceObjectIDs;
        /// <summary>
        /// Specifies the unique IDs of the objects where the machine can perform the routing operation.
        /// </summary>
        public IList<Int32> SourceObjectIDs
        {
            get { return mySourceObjectIDs; }
            // The list is kept by reference and is null until assigned.
            set { mySourceObjectIDs = value; }
        }

		/// <summary>
		/// The constructor sets PhaseID and ToolID to -1, so an unchosen phase or tool stays apart
		/// from ID 0.
		/// </summary>
		private Int32 myPhaseID;
		/// <summary>
		/// Specifies the ID of the source phase for routing.
		/// </summary>
		public Int32 PhaseID
		{
			get{
				return myPhaseID;
			}
			set{
				myPhaseID = value;
			}
		}

        private Int32 myToolID;
        /// <summary>
        /// Specifies the ID of the tool to be used for routing operation.
        /// </summary>
        public Int32 ToolID
        {
            get { return myToolID; }
            set { myToolID = value; }
        }

        /// <summary>
        /// Specifies the width of the routed contour
        /// </summary>
        private double myWidth;
        /// <summary>
        /// Specifies the width of the routed contour
        /// </summary>
        public double Width
        {
            get { return myWidth; }
            // Width, ToolOverlap, GapWidth and GapDistance are stored without range checks.
            set { myWidth = value; }
        }

        /// <summary>
        /// Specifies the laser tool overlap used for the contour
        /// </summary>
        private Double myToolOverlap;
        /// <summary>
        /// Specifies the laser tool overlap used for the contour
        /// </summary>
        public Double ToolOverlap
        {
            get { return myToolOverlap; }
            set { myToolOverlap = value; }
        }

        /// <summary>
        /// Specifies the position for placing a gap.
        /// </summary>
        private BreakOutTabPosition myGapPosition;
        /// <summary>
        /// Specifies the position for placing a gap.
        /// </summary>
        public BreakOutTabPosition GapPosition
        {
            get { return myGapPosition; }
            // Starts at the enum's zero value, because the constructor does not set it.
            set { myGapPosition = value; }
        }

        /// <summary>
        /// Specifies the width of the tabs.
        /// </summary>
        private double myGapWidth;
        /// <summary>
        /// Specifies the width of the tabs.
        /// </summary>
        public double GapWidth
        {
            get { return myGapWidth; }
            set { myGapWidth = value; }
        }

        /// <summary>
        /// Specifies the distance used for placing gap.
        /// </summary>
        private Double myGapDistance;
        /// <summary>
        /// Specifies the distance used for placing gap.
        /// </summary>
        public Double GapDistance
        {
            get { return myGapDistance; }
            set { myGapDistance = value; }
        }

        /// <summary>
        /// Specifies the ScanField info
        /// </summary>
        private ScanFieldInfo myScanFields;
        /// <summary>
        /// Specifies the ScanField info
        /// </summary>
        public ScanFieldInfo ScanFields
        {
            get { return myScanFields; }
            // The same ScanFieldInfo object can be assigned to this class and to
            // LaserRuboutParameter. A field change made through one then shows in both.
            set { myScanFields = value; }
        }

        /// <summary>
        /// Specifies the tolerance
        /// </summary>
        private double myTolerance;
        /// <summary>
        /// Specifies the tolerance
        /// </summary>
        public double Tolerance
        {
            get { return myTolerance; }
            set { myTolerance = value; }
        }

        private double myCurveCombineTolerance;
        /// <summary>
        /// Kept separate from Tolerance. Its name differs from the CombineTolerance used by the
        /// other parameter classes.
        /// </summary>
        public double CurveCombineTolerance
        {
            get { return myCurveCombineTolerance; }
            set { myCurveCombineTolerance = value; }
        }

        /// <summary>
        /// Specifies whether existing traces are removed.
        /// </summary>
        private bool myIsRemoveExisting;
        /// <summary>
        /// Specifies whether existing traces are removed.
        /// </summary>
        public bool IsRemoveExisting
        {
            get { return myIsRemoveExisting; }
            set { myIsRemoveExisting = value; }
        }
		
		/// <summary>
        /// Standard Constructor for Laser Contour Routing
        /// </summary>
        public LaserContourRoutingParameter()
        {
            // no Tool
            this.ToolID = -1;
            // Using -1 keeps an unset phase apart from phase 0.
            this.PhaseID = -1;
            // route inside by default
            this.IsInside = true;
        }
    }//public class LaserContourRoutingParameter
}
