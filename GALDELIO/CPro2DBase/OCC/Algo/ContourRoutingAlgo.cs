/*
 * Holds the inputs of a contour routing run and the result side of the algorithm object that
 * performs it. ContourRoutingParameter is a plain settings bag. ContourRoutingAlgo keeps a list of
 * AlgoMessage entries and sorts those with codes 100, 101 and 102 into success, empty and ignored
 * name lists in GetLastResults. saveStatus turns a numeric status into a translated error or
 * warning text. The list is created once in the constructor, and in this class only ClearResults
 * empties it.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.InteropServices;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    #region Structs and Enums

    /// <summary>
    /// Every property just reads or writes its backing field with no checks, so unset values keep
    /// the language defaults: zero, false, null, and the zero value of BreakOutTabPosition.
    /// </summary>
    public class ContourRoutingParameter
    {
        /// <summary>
        /// Starts as null; the setter stores the list the caller passes in, and it also accepts
        /// null.
        /// </summary>
        private IList<int> mySourceObjectIDs;
        public IList<int> SourceObjectIDs
        {
            get { return mySourceObjectIDs; }
            set { mySourceObjectIDs = value; }
        }

        private int myPhaseID;
        public int PhaseID
        {
            get { return myPhaseID; }
            set { myPhaseID = value; }
        }

        private bool myIsInside;
        public bool IsInside
        {
            // The U1 attributes make this bool cross an unmanaged boundary as a single byte;
            // IsRemoveExisting uses the same pair.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return myIsInside; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { myIsInside = value; }
        }

        private int myToolID;
        public int ToolID
        {
            get { return myToolID; }
            set { myToolID = value; }
        }

        private int myDrillToolID;
        public int DrillToolID
        {
            get { return myDrillToolID; }
            set { myDrillToolID = value; }
        }

        private int myBurrRemovalToolID;
        public int BurrRemovalToolID
        {
            get { return myBurrRemovalToolID; }
            set { myBurrRemovalToolID = value; }
        }

        private BreakOutTabPosition myTabPosition;
        public BreakOutTabPosition TabPosition
        {
            get { return myTabPosition; }
            set { myTabPosition = value; }
        }

        private double myGapWidth;
        public double GapWidth
        {
            get { return myGapWidth; }
            set { myGapWidth = value; }
        }

        private double myDistance;
        public double Distance
        {
            get { return myDistance; }
            set { myDistance = value; }
        }

        private double myTolerance;
        public double Tolerance
        {
            get { return myTolerance; }
            set { myTolerance = value; }
        }

        private double myCurveCombineTolerance;
        public double CurveCombineTolerance
        {
            get { return myCurveCombineTolerance; }
            set { myCurveCombineTolerance = value; }
        }

        private bool myIsRemoveExisting;
        public bool IsRemoveExisting
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return myIsRemoveExisting; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { myIsRemoveExisting = value; }
        }

        private double myMaxRemainingSize;
        public double MaxRemainingSize
        {
            get { return myMaxRemainingSize; }
            set { myMaxRemainingSize = value; }
        }
    }

    #endregion

    public partial class ContourRoutingAlgo : AlgoModel
    {
        #region Constructor

        /// <summary>
        /// If creating the message list throws, good stays false and the finally block calls
        /// Dispose(true) before the exception leaves the constructor; on success the finally block
        /// does nothing.
        /// </summary>
        public ContourRoutingAlgo(OccDocument doc)
            : base(doc)
        {
            bool good = false;
            try
            {
                myResults = new List<AlgoMessage>();
                good = true;
            }
            finally
            {
                if (!good)
                    Dispose( true);
            }
        }
        #endregion

		#region Result Processing
        /// <summary>
        /// Empties the message list and resets only the warning text; myErrorMessage is left as it
        /// is, and only saveStatus with eOK clears it.
        /// </summary>
        public virtual void ClearResults()
        {
            myResults.Clear();
            myWarningMessage = string.Empty;
        }

        /// <summary>
        /// Each call returns three new lists, so they are never null. The return value tells
        /// whether any message with code 100, 101 or 102 exists; other codes are skipped. Example:
        /// messages (100, 7), (101, -1) and (5, 3) put the name of object 7 in the success list,
        /// put the translated current-selection label in the empty list, set theGeomByLayers to
        /// false, and return true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetLastResults(out IList<string> theSuccessLayers, out IList<string> theIgnoredLayers, out IList<string> theEmptyLayers, out bool theGeomByLayers)
        {
            string layerName = null;
            theSuccessLayers = new List<string>();
            theIgnoredLayers = new List<string>();
            theEmptyLayers = new List<string>();

            // Starts true and becomes false as soon as any counted message has Value1 equal to -1.
            theGeomByLayers = true;    // at least result are handled lika that
            bool messageReceived = false;

            if( myResults != null && myResults.Count > 0)
            {
                foreach( AlgoMessage message in myResults)
                {
                    if ( message.Code == 100 
                         || message.Code == 101 
                         || message.Code == 102)
                    {
                        // This is set before the name lookup, so a message whose name comes back
                        // null or empty still makes the method return true while adding nothing to
                        // any list.
                        messageReceived = true;

                        layerName = string.Empty;
                        // A Value1 of -1 is reported under the translated MSG_CURRENT_SELECTION
                        // label rather than an object name.
                        if( message.Value1 == -1)
                        {
                            theGeomByLayers = false;
                            layerName = TranslationController.tr("MSG_CURRENT_SELECTION", this);
                        }
                        else
                        {
                            // Any other Value1 is looked up as an object ID; two messages with the
                            // same ID and code add the same name twice.
                            layerName = Document.GetObjectName( message.Value1);
                        }

                        if( !string.IsNullOrEmpty( layerName))
                        {
                            switch( message.Code)
                            {
                            case 100:
                                theSuccessLayers.Add( layerName);
                                break;
                            case 101:
                                theEmptyLayers.Add( layerName);
                                break;
                            case 102:
                                theIgnoredLayers.Add( layerName);
                                break;
                            }
                        }
                    }
                }
            }

            return messageReceived;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Casting an int to the enum never throws, so any value without a named case, including
        /// one outside the enum, ends in the unknown-error text. eNoPolygons writes only the
        /// warning, eOK clears only the error, and the other named cases set the error text.
        /// </summary>
        protected void saveStatus(int theStatus)
        {
            DataModel_IAlgo.Status status = (DataModel_IAlgo.Status)theStatus;
            switch (status)
            {
                case DataModel_IAlgo.Status.eOK:
                    myErrorMessage = "";
                    break;
                case DataModel_IAlgo.Status.eNoPolygons:
                    myWarningMessage = TranslationController.tr("MSG_NO_SOURCE_OBJECTS", this);
                    break;
                case DataModel_IAlgo.Status.eInvalidInputParameters:
                    myErrorMessage = TranslationController.tr("MSG_INVALID_INPUT_PARAMETERS", this);
                    break;
                case DataModel_IAlgo.Status.eNavigationProblem:
                    myErrorMessage = TranslationController.tr("MSG_ALGORITHM_FAILED", this);
                    break;
                case DataModel_IAlgo.Status.eAlgorithmError:
                    myErrorMessage = TranslationController.tr("MSG_INTERNAL_ERROR", this);
                    break;
                default:
                    myErrorMessage = TranslationController.tr("MSG_UNKNOWN_ERROR", this);
                    break;
            }
        }

        /// <summary>
        /// A raw result record. GetLastResults reads Code and, for codes 100 to 102, Value1; Value2
        /// and Value3 are not read anywhere in this file.
        /// </summary>
        protected struct AlgoMessage
        {
            public AlgoMessage(int theCode, int theVal1, int theVal2, double theVal3)
            {
                Code = theCode;
                Value1 = theVal1;
                Value2 = theVal2;
                Value3 = theVal3;
            }

            public int Code;
            public int Value1;
            public int Value2;
            public double Value3;
        }

        /// <summary>
        /// Created in the constructor; GetLastResults still checks for null and for an empty list
        /// before looping.
        /// </summary>
        protected IList<AlgoMessage> myResults;

        #endregion
    }
}
