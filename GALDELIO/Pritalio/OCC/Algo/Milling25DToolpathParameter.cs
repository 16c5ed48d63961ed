/*
 * Plain data holders for a 2.5D milling toolpath request. Milling25DToolpathParameter names the
 * source, stock material and phase objects by ID and lists the tools. It also carries the
 * tolerance, start level, distances, direction flags and processing side. Each Milling25DTool
 * pairs a tool ID with its Z step and depth penetration. Every property reads and writes its field
 * with no checks, so ranges and units are left to the code that fills or reads them.
 */
using System.Collections.Generic;
using CAAManager;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    #region Tool
    public class Milling25DTool
    {
        /// <summary>
        /// A new tool starts with ID, ZStep and DepthPenetration all at 0, and a ZStep of 0 is not
        /// rejected here.
        /// </summary>
        private int myID;
        private double myZStep;
        private double myDepthPenetration;

        public int ID
        {
            get { return myID; }
            set { myID = value; }
        }

        public double ZStep
        {
            get { return myZStep; }
            set { myZStep = value; }
        }

        public double DepthPenetration
        {
            get { return myDepthPenetration; }
            set { myDepthPenetration = value; }
        }
    }
    #endregion

    #region Parameter
    public class Milling25DToolpathParameter
    {
        /// <summary>
        /// The object IDs start at 0 until assigned, and nothing in this class checks them.
        /// </summary>
        private int mySourceObjectID;
        private int myStockMaterialObjectID;
        private int myPhaseObjectID;
        /// <summary>
        /// Tools starts as null, so callers must assign a list before enumerating it.
        /// </summary>
        private IList<Milling25DTool> myTools;
        private double myTolerance;
        private double myStartLevel;
        /// <summary>
        /// All flags start false and all distances and levels start at 0 when the object is
        /// created.
        /// </summary>
        private bool myIsClimbDir;
        private bool myIsAllDrill;
        private bool myIsCommonTP;
        private double myRampDistance;
        private double myOverlapDistance;
        private double mySafetyDistance;
        private bool myIsClockWise;
        /// <summary>
        /// ProcessingSide starts at the zero value of its enum until it is set.
        /// </summary>
        private ProcessingSide myProcessingSide;

        public int SourceObjectID
        {
            get { return mySourceObjectID; }
            set { mySourceObjectID = value; }
        }

        public int StockMaterialObjectID
        {
            get { return myStockMaterialObjectID; }
            set { myStockMaterialObjectID = value; }
        }
        public int PhaseObjectID
        {
            get { return myPhaseObjectID; }
            set { myPhaseObjectID = value; }
        }

        /// <summary>
        /// The setter stores the caller's list itself, so later changes made to that list show
        /// through Tools.
        /// </summary>
        public IList<Milling25DTool> Tools
        {
            get { return myTools; }
            set { myTools = value; }
        }

        public double Tolerance
        {
            get { return myTolerance; }
            set { myTolerance = value; }
        }

        public double StartLevel
        {
            get { return myStartLevel; }
            set { myStartLevel = value; }
        }

        public bool IsClimbDir
        {
            get { return myIsClimbDir; }
            set { myIsClimbDir = value; }
        }

        public bool IsAllDrill
        {
            get { return myIsAllDrill; }
            set { myIsAllDrill = value; }
        }

        public bool IsCommonTP
        {
            get { return myIsCommonTP; }
            set { myIsCommonTP = value; }
        }

        public double RampDistance
        {
            get { return myRampDistance; }
            set { myRampDistance = value; }
        }

        public double OverlapDistance
        {
            get { return myOverlapDistance; }
            set { myOverlapDistance = value; }
        }

        public double SafetyDistance
        {
            get { return mySafetyDistance; }
            set { mySafetyDistance = value; }
        }

        public bool IsClockWise
        {
            get { return myIsClockWise; }
            set { myIsClockWise = value; }
        }

        public ProcessingSide ProcessingSide
        {
            get { return myProcessingSide; }
            set { myProcessingSide = value; }
        }
    } 
    #endregion
}
