using System.Collections.Generic;

using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Information class for the Laser machines. Holds the information about the ScanFields size, grid overlap.
    /// </summary>
    public class ScanFieldInfo
    {

        /// <summary>
        /// Defines the width the xy table has to have so that an integer-number of scan fields fits into the table.
        /// </summary>
        public double SizeX;

        /// <summary>
        /// Defines the width the xy table has to have so that an integer-number of scan fields fits into the table.
        /// </summary>
        public double SizeY;

        /// <summary>
        /// con contain the value of the x overlapping of the position fiels in mm.
        /// </summary>
        public double OverlapX;

        /// <summary>
        /// con contain the value of the y overlapping of the position fiels in mm.
        /// </summary>
        public double OverlapY;

        /// <summary>
        /// Defines the distance in mm of two grid lines in x direction.
        /// </summary>
        public double GridX;

        /// <summary>
        /// Defines the distance in mm of two grid lines in y direction.
        /// </summary>
        public double GridY;

        /// <summary>
        /// Defines whether the cutting lines snap to the visible grid lines (default) or to the line between them.
        /// </summary>
        public bool SnapToGrid;

    }//public class ScanFieldInfo

    /// <summary>
    /// Hold the parameters used for the Laser machines
    /// </summary>
    public class LaserRuboutParameter
    {
        /// <summary>
        /// Settings for one laser clearing run. The constructor gives values only to some tool IDs.
        /// Lists and ScanFields start null, numbers start at 0 and flags start false.
        /// </summary>
        private IList<int> mySourceObjectIDs;
        /// <summary>
        /// Specifies the list with the IDs of the objects of the operation.
        /// </summary>
        public IList<int> SourceObjectIDs
        {
            get
            {
                return mySourceObjectIDs;
            }
            // The list is kept by reference, so changes the caller makes after assignment are seen
            // here.
            set { mySourceObjectIDs = value; }
        }


        private double myPrimaryWidth;

        /// <summary>
        /// Specifies the width of the insulated isolation trace.
        /// Value is set in mm.
        /// Default value: 1
        /// </summary>
        public double PrimaryWidth
        {
            get { return myPrimaryWidth; }
            set { myPrimaryWidth = value; }
        }


        private double myPadsWidth;

        /// <summary>
        /// Specifies the width of the pads.
        /// Value is set in mm.
        /// Default value: 0
        /// </summary>
        public double PadsWidth
        {
            get { return myPadsWidth; }
            set { myPadsWidth = value; }
        }


        private int myInsulateToolID;

        /// <summary>
        /// Specifies the ID of the tool of the insulation.
        /// </summary>
        public int InsulateToolID
        {
            get
            {
                return myInsulateToolID;
            }
            set
            {
                myInsulateToolID = value;
            }
        }


        private double myToolOverlap;

        /// <summary>
        /// Specifies the distance by which the pocketing area have to be enlarged at ends.
        /// </summary>
        public double ToolOverlap
        {
            get { return myToolOverlap; }
            // A length stored without a sign or range check.
            set { myToolOverlap = value; }
        }


        private bool myDoRubout;

        /// <summary>
        /// Specifies whether rubout has to performed.
        /// </summary>
        public bool DoRubout
        {
            get
            {
                return myDoRubout;
            }
            set { myDoRubout = value; }
        }



        private IList<int> myRuboutObjectIDs;

        /// <summary>
        /// Specifies the ID list with pocketing objects
        /// </summary>
        public IList<int> RuboutObjectIDs
        {
            get { return myRuboutObjectIDs; }
            set { myRuboutObjectIDs = value; }
        }


        private int myHatchingPattern;

        /// <summary>
        /// Specifies the clearing pattern.
        /// </summary>
        public int HatchingPattern
        {
            get { return myHatchingPattern; }
            // A plain int code that is not checked here. Angle below is documented for the angular
            // pattern only.
            set { myHatchingPattern = value; }
        }


        private double myHatchingDistance;

        /// <summary>
        /// Specifies the laser hatching distance
        /// </summary>
        public double HatchingDistance
        {
            get { return myHatchingDistance; }
            // Stored without a check. A zero distance is kept as given.
            set { myHatchingDistance = value; }
        }


        private double myAngle;

        /// <summary>
        /// Specifies the laser hatching angle in Angualar Hatching pattern.
        /// </summary>
        public double Angle
        {
            get { return myAngle; }
            set { myAngle = value; }
        }


        private int myHatchingToolID;

        /// <summary>
        /// Specifies the ID of the tool of the hatching operation
        /// </summary>
        public int HatchingToolID
        {
            get { return myHatchingToolID; }
            set { myHatchingToolID = value; }
        }


        private int myDividingToolID;

        /// <summary>
        /// Specifies the ID of the dividing tool
        /// </summary>
        public int DividingToolID
        {
            get { return myDividingToolID; }
            set { myDividingToolID = value; }
        }


        private int myHeatingToolID;

        /// <summary>
        /// Specifies the ID of the heating tool
        /// </summary>
        public int HeatingToolID
        {
            get { return myHeatingToolID; }
            set { myHeatingToolID = value; }
        }


        private double myMaxStripLength;

        /// <summary>
        /// Specifies the maximum strip length
        /// </summary>
        public double MaxStripLength
        {
            get { return myMaxStripLength; }
            // MaxStripLength, MinStripWidth and StripLengthExtension are stored without range
            // checks or checks against each other.
            set { myMaxStripLength = value; }
        }


        private double myMinStripWidth;

        /// <summary>
        /// Specifies the minimum strip width
        /// </summary>
        public double MinStripWidth
        {
            get { return myMinStripWidth; }
            set { myMinStripWidth = value; }
        }


        private double myStripLengthExtension;

        /// <summary>
        /// Specifies the strip length extension
        /// </summary>
        public double StripLengthExtension
        {
            get { return myStripLengthExtension; }
            set { myStripLengthExtension = value; }
        }


        private double myShortHeatLimit;

        /// <summary>
        /// Specifies the short heat limit of heating operation after travese
        /// </summary>
        public double ShortHeatLimit
        {
            get { return myShortHeatLimit; }
            // Documented as belonging with ShortHeatingToolID for heating after traverse. The
            // limit starts at 0 while that tool ID starts at -1.
            set { myShortHeatLimit = value; }
        }


        private int myShortHeatingToolID;

        /// <summary>
        /// Specifies the ID of the heating tool of heating operation after travese
        /// </summary>
        public int ShortHeatingToolID
        {
            get { return myShortHeatingToolID; }
            set { myShortHeatingToolID = value; }
        }


        private int myPreCutToolID;

        /// <summary>
        /// Specifies the ID of the pre-cut tool
        /// </summary>
        public int PreCutToolID
        {
            get { return myPreCutToolID; }
            set { myPreCutToolID = value; }
        }


        /// <summary>
        /// ScanFieldInfo is a class with public fields, so the assigned object is shared. Changing
        /// one of its fields later changes what this parameter set holds. Its fields start at 0 and
        /// false.
        /// </summary>
        ScanFieldInfo myScanFields;

        /// <summary>
        /// Specifies the member ScanFieldInfo object. Holds the info about the scanfields
        /// </summary>
        public ScanFieldInfo ScanFields
        {
            get { return myScanFields; }
            // Null until assigned, so readers must check for null.
            set { myScanFields = value; }
        }


        private double myTolerance;
        /// <summary>
        /// Specifies the tolerance value for Algorithms
        /// </summary>
        public double Tolerance
        {
            get { return myTolerance; }
            set { myTolerance = value; }
        }
        private double myCombineTolerance;
        /// <summary>
        /// Specifies the combine tolerance value for Algorithms
        /// </summary>
        public double CombineTolerance
        {
            get { return myCombineTolerance; }
            // Kept separate from Tolerance. Neither value is checked against the other.
            set { myCombineTolerance = value; }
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
            // Starts false, because the constructor does not set it.
            set { myIsRemoveExisting = value; }
        }

        /// <summary>
        /// Standard Constructor for LaserRuboutParameter
        /// </summary>
        public LaserRuboutParameter()
        {
            // no Tool
            this.InsulateToolID = -1;
            // Using -1 keeps an unassigned tool apart from a tool with ID 0.
            this.HatchingToolID = -1;
            this.HeatingToolID = -1;
            this.ShortHeatingToolID = -1;
            // The pre-cut tool also starts as "no tool".
            this.PreCutToolID = -1;
        }
    }//public class LaserRuboutParameter
}
