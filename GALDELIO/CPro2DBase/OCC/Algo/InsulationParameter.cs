using System.Collections.Generic;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// class for parameters that are supported for an insulation
    /// </summary>
    public class InsulationParameter
    {
        /// <summary>
        /// Settings for one insulation run. The constructor sets nothing, so lists start null, IDs,
        /// widths and tolerances start at 0, and flags start false until assigned.
        /// </summary>
        private IList<int> mySourceObjectIDs;
        /// <summary>
        /// Specifies the list with the IDs of the objects to be insulated.
        /// </summary>
        public IList<int> SourceObjectIDs
        {
            get { return mySourceObjectIDs; }
            // The list is kept by reference, so changes the caller makes to it after assignment
            // are seen here.
            set { mySourceObjectIDs = value; }
        }

        /// <summary>
        /// Tool IDs start at 0 here. LaserRuboutParameter instead starts its tool IDs at -1 to mark
        /// "no tool".
        /// </summary>
        private int myPrimaryToolID;
        /// <summary>
        /// Specifies the ID of the tool of the insulation.
        /// </summary>
        public int PrimaryToolID
        {
            get { return myPrimaryToolID; }
            set { myPrimaryToolID = value; }
        }

        private IList<int> myAvailableToolIDs;
        /// <summary>
        /// Specifies the list with the IDs of the allowed tools for the insulation.
        /// </summary>
        public IList<int> AvailableToolIDs
        {
            get { return myAvailableToolIDs; }
            set { myAvailableToolIDs = value; }
        }

        private int myPreCutToolID;
        /// <summary>
        /// Specifies the ID of the pre-cut tool.
        /// </summary>
        public int PreCutToolID
        {
            get { return myPreCutToolID; }
            set { myPreCutToolID = value; }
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

        private IList<int> myRuboutObjectIDs;
        /// <summary>
        /// Specifies the ID list with pocketing objects
        /// </summary>
        public IList<int> RuboutObjectIDs
        {
            // Like SourceObjectIDs, this is null until assigned, so readers must check for null.
            get { return myRuboutObjectIDs; }
            set { myRuboutObjectIDs = value; }
        }

        private int myRuboutStyle;
        /// <summary>
        /// Specifies the Rubout Style.
        /// Default value: Offset Spiral
        /// </summary>
        public int RuboutStyle
        {
            get { return myRuboutStyle; }
            // A plain int code. Which values are valid is not checked here.
            set { myRuboutStyle = value; }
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

        private bool myIsIndependentZLevels;
        /// <summary>
        /// Specifies whether the Z-Levels have to be set independend by the algorithm (true) or the
        /// existing already defined Z-Level should be preserved
        /// </summary>
        public bool IsIndependentZLevels
        {
            get { return myIsIndependentZLevels; }
            set { myIsIndependentZLevels = value; }
        }

        private bool myIsRemoveSpikes;
        /// <summary>
        /// Specifies whether the unused Spikes have to be removed (default: true).
        /// </summary>
        public bool IsRemoveSpikes
        {
            get { return myIsRemoveSpikes; }
            set { myIsRemoveSpikes = value; }
        }

        private bool myIsEnforceInsulation;
        /// <summary>
        /// Specifies whether the enforce the Insulation Trace has to be used (default: false).
        /// </summary>
        public bool IsEnforceInsulation
        {
            get { return myIsEnforceInsulation; }
            set { myIsEnforceInsulation = value; }
        }

        private bool myIsInnerInsulation;
        /// <summary>
        /// Specifies whether the InnerInsulation has to be used for Planks (default: false).
        /// </summary>
        public bool IsInnerInsulation
        {
            get { return myIsInnerInsulation; }
            set { myIsInnerInsulation = value; }
        }

        private bool myIsOptimizedInsulation;
        /// <summary>
        /// Specifies whether the optimized InnerInsulation should be used in General milling (default: true).
        /// </summary>
        public bool IsOptimizedInsulation
        {
            get { return myIsOptimizedInsulation; }
            set { myIsOptimizedInsulation = value; }
        }

        private bool myIsRfApplication;
        /// <summary>
        /// Specifies whether the optimized InnerInsulation is combined with RFInsulation algorithm (antenna tuning).
        /// </summary>
        public bool IsRfApplication
        {
            get { return myIsRfApplication; }
            set { myIsRfApplication = value; }
        }

        private double myMaxJoinablePinLength;
        /// <summary>
        /// Specifies the maximum length of short pin elements joined by RFIsolation run (antenna tuning).
        /// </summary>
        public double MaxJoinablePinLength
        {
            get { return myMaxJoinablePinLength; }
            // MaxJoinablePinLength and MaxCuttingLinkLength are stored without range checks, so
            // zero or negative values are kept as given.
            set { myMaxJoinablePinLength = value; }
        }

        private double myMaxCuttingLinkLength;
        /// <summary>
        /// Specifies the maximum length two independent contours are cutted apart by RFIsolation run (antenna tuning).
        /// </summary>
        public double MaxCuttingLinkLength
        {
            get { return myMaxCuttingLinkLength; }
            set { myMaxCuttingLinkLength = value; }
        }

        private bool myIsRemoveExisting;
        /// <summary>
        /// Specifies whether existing traces are removed.
        /// </summary>
        public bool IsRemoveExisting
        {
            get { return myIsRemoveExisting; }
            set { myIsRemoveExisting = value; }
        }

        private double myDefaultSpikeWidth;
        /// <summary>
        /// Specifies the default spike width for unused Spikes
        /// </summary>
        public double DefaultSpikeWidth
        {
            get { return myDefaultSpikeWidth; }
            set { myDefaultSpikeWidth = value; }
        }

        private double myDefaultSpikeAngle;
        /// <summary>
        /// Specifies the default spike angle for unused Spikes
        /// </summary>
        public double DefaultSpikeAngle
        {
            get { return myDefaultSpikeAngle; }
            set { myDefaultSpikeAngle = value; }
        }

        private double myCopperThickness;
        /// <summary>
        /// Specifies the thickness of copper layer
        /// Only for laser machine.
        /// </summary>
        public double CopperThickness
        {
            get { return myCopperThickness; }
            set { myCopperThickness = value; }
        }
        private int myOverlapNbLaserTracks;
        /// <summary>
        /// Specifies the number of tracks which are use for overlaping the isolation trace (positive values overlap the inner side).
        /// The default value is 0 (no overlaping)
        /// Only for laser machine.
        /// </summary>
        public int OverlapNbLaserTracks
        {
            get { return myOverlapNbLaserTracks; }
            // Example: 2 adds two overlapping tracks on the inner side, and 0 adds none. The value
            // is stored without range checks.
            set { myOverlapNbLaserTracks = value; }
        }

        /// <summary>
        /// Standard Constructor for InsulationParameter
        /// </summary>
        public InsulationParameter() { }

        #region Values the Pritalio insulation dialog hands in
        public int InsulateMode { get; set; }
        public bool DoIsolationToolPath { get; set; }
        public int RS232ToolID { get; set; }
        public int ApproachPosition { get; set; }
        public bool RepetitionExecute { get; set; }
        public bool DoCleanGridWidthCorrection { get; set; }
        public bool VariableClearance { get; set; }
        public int PadsChannels { get; set; }
        public double MinimumTrackDistance { get; set; }
        public double OverlapFactor { get; set; }
        public bool SmoothContours { get; set; }
        public double MinimumSegmentLength { get; set; }
        public double MinimumArcRadius { get; set; }
        public int MaximumIterations { get; set; }
        #endregion
    }//class InsulationParameter
}
