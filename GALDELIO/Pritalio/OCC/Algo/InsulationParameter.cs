/*
 * Carries the settings for one insulation run as a plain property bag. It holds source and rubout
 * object ID lists, a primary tool ID with a list of available tool IDs, primary and pad widths, a
 * rubout style code and a tolerance. It also holds flags for z-levels, spikes, enforced, inner and
 * optimized insulation and removing existing content, length limits for pins and cutting links,
 * and default spike width and angle. Every property reads and writes its field directly with no
 * validation, so ranges and units are left to the code that consumes the object.
 */
using System.Collections.Generic;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class InsulationParameter
    {
        #region public methods

        /// <summary>
        /// Returns SourceObjectIDs.
        /// </summary>
        public IList<int> SourceObjectIDs
        {
            // Holds the caller's list instance, so edits made to that list after assignment are
            // visible through this property.
            get { return mySourceObjectIDs; }
            set { mySourceObjectIDs = value; }
        }

        /// <summary>
        /// Returns PrimaryToolID.
        /// </summary>
        public int PrimaryToolID
        {
            // Not checked against AvailableToolIDs; the two are independent fields.
            get { return myPrimaryToolID; }
            set { myPrimaryToolID = value; }
        }

        /// <summary>
        /// Returns AvailableToolIDs.
        /// </summary>
        public IList<int> AvailableToolIDs
        {
            get { return myAvailableToolIDs; }
            set { myAvailableToolIDs = value; }
        }

        /// <summary>
        /// Returns PrimaryWidth.
        /// </summary>
        public double PrimaryWidth
        {
            get { return myPrimaryWidth; }
            set { myPrimaryWidth = value; }
        }

        /// <summary>
        /// Returns PadsWidth.
        /// </summary>
        public double PadsWidth
        {
            get { return myPadsWidth; }
            set { myPadsWidth = value; }
        }

        /// <summary>
        /// Returns RuboutObjectIDs.
        /// </summary>
        public IList<int> RuboutObjectIDs
        {
            // Kept by reference, the same way as SourceObjectIDs.
            get { return myRuboutObjectIDs; }
            set { myRuboutObjectIDs = value; }
        }

        /// <summary>
        /// Returns RuboutStyle.
        /// </summary>
        public int RuboutStyle
        {
            // Stored as a bare int code; no enum or range limits the accepted values.
            get { return myRuboutStyle; }
            set { myRuboutStyle = value; }
        }

        /// <summary>
        /// Returns Tolerance.
        /// </summary>
        public double Tolerance
        {
            // Stored unchanged, so 0 or a negative value is accepted here.
            get { return myTolerance; }
            set { myTolerance = value; }
        }

        /// <summary>
        /// Returns IsIndependentZLevels.
        /// </summary>
        public bool IsIndependentZLevels
        {
            get { return myIsIndependentZLevels; }
            set { myIsIndependentZLevels = value; }
        }

        /// <summary>
        /// Returns IsRemoveSpikes.
        /// </summary>
        public bool IsRemoveSpikes
        {
            // Independent of DefaultSpikeWidth and DefaultSpikeAngle here; setting one does not
            // change the others.
            get { return myIsRemoveSpikes; }
            set { myIsRemoveSpikes = value; }
        }

        /// <summary>
        /// Returns IsEnforceInsulation.
        /// </summary>
        public bool IsEnforceInsulation
        {
            get { return myIsEnforceInsulation; }
            set { myIsEnforceInsulation = value; }
        }

        /// <summary>
        /// Returns IsInnerInsulation.
        /// </summary>
        public bool IsInnerInsulation
        {
            get { return myIsInnerInsulation; }
            set { myIsInnerInsulation = value; }
        }

        /// <summary>
        /// Returns IsOptimizedInsulation.
        /// </summary>
        public bool IsOptimizedInsulation
        {
            get { return myIsOptimizedInsulation; }
            set { myIsOptimizedInsulation = value; }
        }

        /// <summary>
        /// Returns MaxJoinablePinLength.
        /// </summary>
        public double MaxJoinablePinLength
        {
            // Both length limits are unchecked doubles, so zero or negative values pass through
            // unchanged.
            get { return myMaxJoinablePinLength; }
            set { myMaxJoinablePinLength = value; }
        }

        /// <summary>
        /// Returns MaxCuttingLinkLength.
        /// </summary>
        public double MaxCuttingLinkLength
        {
            get { return myMaxCuttingLinkLength; }
            set { myMaxCuttingLinkLength = value; }
        }

        /// <summary>
        /// Returns IsRemoveExisting.
        /// </summary>
        public bool IsRemoveExisting
        {
            get { return myIsRemoveExisting; }
            set { myIsRemoveExisting = value; }
        }


        /// <summary>
        /// Returns DefaultSpikeWidth.
        /// </summary>
        public double DefaultSpikeWidth
        {
            get { return myDefaultSpikeWidth; }
            set { myDefaultSpikeWidth = value; }
        }

        /// <summary>
        /// Returns DefaultSpikeAngle.
        /// </summary>
        public double DefaultSpikeAngle
        {
            // Stored as given; nothing here fixes whether the angle is in degrees or radians.
            get { return myDefaultSpikeAngle; }
            set { myDefaultSpikeAngle = value; }
        }

        #endregion


        #region member variables

        /// <summary>
        /// With no constructor, the fields start at C# defaults: lists null, ints 0, doubles 0.0
        /// and bools false, so readers must handle null lists until they are set.
        /// </summary>
        IList<int> mySourceObjectIDs;
        int myPrimaryToolID;
        IList<int> myAvailableToolIDs;
        double myPrimaryWidth;
        double myPadsWidth;
        IList<int> myRuboutObjectIDs;
        int myRuboutStyle;
        double myTolerance;
        bool myIsIndependentZLevels;
        bool myIsRemoveSpikes;
        bool myIsEnforceInsulation;
        bool myIsInnerInsulation;
        bool myIsOptimizedInsulation;
        double myMaxJoinablePinLength;
        double myMaxCuttingLinkLength;
        bool myIsRemoveExisting;
        double myDefaultSpikeWidth;
        double myDefaultSpikeAngle;

        #endregion
    }
}
