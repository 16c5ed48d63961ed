/*
 * Defines a settings bag for a drilling run and a drilling algo, built on ContourRoutingAlgo, that
 * turns the message list myResults left by a run into grouped reports. Each report method scans
 * myResults once and picks messages by a fixed code (100, 101 or 102). It groups the object IDs
 * those messages carry in a dictionary and returns the groups as a new list. A null or empty
 * myResults, or the absence of any matching message, yields an empty list, never null.
 */
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Every property reads and writes its backing field with no check, and the list properties
    /// keep the caller's list instance, so later edits to that list are seen here.
    /// </summary>
    public class DrillingParameter
    {
        #region members

        private int myAlgoType;
        private IList<int> mySourceObjectIDs;
        private IList<ToolDiameterInfo> myBaseTools;
        private IList<ToolDiameterInfo> myDrillingTools;
        private int myPhaseID;
        private bool myUseStartDrill;
        private int myMarkToolID;
        private int myMarkPhaseID;
        private double myTolerance;
        private bool myIsRemoveExisting;

        #endregion

        #region public methods

        /// <summary>
        /// Returns AlgoType
        /// </summary>
        public int AlgoType
        {
            get { return myAlgoType; }
            set { myAlgoType = value; }
        }

        /// <summary>
        /// Returns SourceObjectIDs
        /// </summary>
        public IList<int> SourceObjectIDs
        {
            get { return mySourceObjectIDs; }
            set { mySourceObjectIDs = value; }
        }

        /// <summary>
        /// Base tools for the algo.
        /// </summary>
        public IList<ToolDiameterInfo> BaseTools
        {
            get { return myBaseTools; }
            set { myBaseTools = value; }
        }

        /// <summary>
        /// Drilling tools for the algo.
        /// </summary>
        public IList<ToolDiameterInfo> DrillingTools
        {
            get { return myDrillingTools; }
            set { myDrillingTools = value; }
        }

        /// <summary>
        /// Phase ID
        /// </summary>
         public int PhaseID
        {
            get { return myPhaseID; }
            set { myPhaseID = value; }
        }

        public bool UseStartDrill
        {
            get { return myUseStartDrill; }
            set { myUseStartDrill = value; }
        }

        /// <summary>
        /// Tool ID used to create a mark drill paths.
        /// </summary>
        public int MarkToolID
        {
            get { return myMarkToolID; }
            set { myMarkToolID = value; }
        }

        /// <summary>
        /// Phase ID used to create a mark drill paths.
        /// </summary>
        public int MarkPhaseID
        {
            get { return myMarkPhaseID; }
            set { myMarkPhaseID = value; }
        }

        /// <summary>
        /// Tolerance for the center detection of circles.
        /// </summary>
        public double Tolerance
        {
            get { return myTolerance; }
            set { myTolerance = value; }
        }

        /// <summary>
        /// Remove existing content of the phase before creating a new set of path objects.
        /// </summary>
        public bool IsRemoveExisting
        {
            get { return myIsRemoveExisting; }
            set { myIsRemoveExisting = value; }
        }

        #endregion
    }


    /// <summary>
    /// Drilling CAM algo.
    /// </summary>
    public class DrillingAlgo : ContourRoutingAlgo
    {
        #region members

        /// <summary>
        /// Three public static int values, 0, 1 and 2, shared by all instances.
        /// </summary>
        public static int USER = 0;
        public static int DRILLS = 1;
        public static int FIDUCIALS = 2;

        #endregion


        #region constructors + destructors

        public DrillingAlgo(OccDocument doc) :
            base(doc)
        {
        }

        #endregion


        #region public methods

        /// <summary>
        /// Returns the list of missing circular tools from the latest operation.
        /// </summary>
        public IList<ObjectsBySizeInfo> GetMissingCircleToolInfo()
        {
            // Keys are the double sizes from Value3 and are compared exactly, so 0.8 and 0.8000001
            // form two separate groups.
            Dictionary<double, ObjectsBySizeInfo> myObjectsBySize = null;

            myObjectsBySize = new Dictionary<double, ObjectsBySizeInfo>();
            if ((null != myResults) && (myResults.Count > 0))
            {
                foreach (ContourRoutingAlgo.AlgoMessage aMsg in myResults)
                {
                    // Code 100 messages carry the object ID in Value2 and its size in Value3, and
                    // a message whose Value2 is BaseModel.InvalidID is dropped. For example, (100,
                    // Value2 7, Value3 0.8), (100, 9, 0.8) and (100, 4, 1.2) give two entries:
                    // size 0.8 with objects 7 and 9, and size 1.2 with object 4.
                    if (100 == aMsg.Code)
                    {
                        if (BaseModel.InvalidID != aMsg.Value2)
                        {
                            if (!myObjectsBySize.ContainsKey(aMsg.Value3))
                            {
                                myObjectsBySize.Add(aMsg.Value3, new ObjectsBySizeInfo(aMsg.Value3));
                            }
                            myObjectsBySize[aMsg.Value3].AddObject(aMsg.Value2);
                        }
                    }
                }
            }

            List<ObjectsBySizeInfo> aList = new List<ObjectsBySizeInfo>();
            if (myObjectsBySize.Count > 0)
            {
                aList.AddRange(myObjectsBySize.Values);
            }
            return aList;
        }

        /// <summary>
        /// Returns the list of missing free tools from the latest operation.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetMissingFreeToolInfo()
        {
            // Groups are keyed by the ID in Value1, and each group is labelled with that ID's
            // object name rather than the ID itself.
            Dictionary<int, ObjectsByLayersInfo> myObjectsByLayer = null;

            myObjectsByLayer = new Dictionary<int, ObjectsByLayersInfo>();
            if ((null != myResults) && (myResults.Count > 0))
            {
                foreach (ContourRoutingAlgo.AlgoMessage aMsg in myResults)
                {
                    if (101 == aMsg.Code)
                    {
                        // Both Value1, the grouping ID, and Value2, the object ID, must be valid;
                        // a message with either one equal to BaseModel.InvalidID is ignored.
                        if ((BaseModel.InvalidID != aMsg.Value1) && (BaseModel.InvalidID != aMsg.Value2))
                        {
                            if (!myObjectsByLayer.ContainsKey(aMsg.Value1))
                            {
                                // The name is looked up only when a key is first seen. If it is
                                // null or empty the message is skipped without creating a group,
                                // and the next message with the same Value1 queries the name
                                // again.
                                string myLayerName = Document.GetObjectName(aMsg.Value1);
                                if (string.IsNullOrEmpty(myLayerName))
                                    continue;

                                myObjectsByLayer.Add(aMsg.Value1, new ObjectsByLayersInfo(myLayerName));
                            }
                            myObjectsByLayer[aMsg.Value1].AddObject(aMsg.Value2);
                        }
                    }
                }
            }

            List<ObjectsByLayersInfo> aList = new List<ObjectsByLayersInfo>();
            if (myObjectsByLayer.Count > 0)
            {
                aList.AddRange(myObjectsByLayer.Values);
            }
            return aList;
        }

        /// <summary>
        /// Returns the list of additional part inside objects.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetPartObjectsInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> myObjectsByLayer = null;

            myObjectsByLayer = new Dictionary<int, ObjectsByLayersInfo>();
            if ((null != myResults) && (myResults.Count > 0))
            {
                foreach (ContourRoutingAlgo.AlgoMessage aMsg in myResults)
                {
                    // Same grouping as GetMissingFreeToolInfo but for code 102 messages; the two
                    // methods differ only in the code they select.
                    if (102 == aMsg.Code)
                    {
                        if ((BaseModel.InvalidID != aMsg.Value1) && (BaseModel.InvalidID != aMsg.Value2))
                        {
                            if (!myObjectsByLayer.ContainsKey(aMsg.Value1))
                            {
                                string myLayerName = Document.GetObjectName(aMsg.Value1);
                                if ( string.IsNullOrEmpty(myLayerName) )
                                    continue;

                                myObjectsByLayer.Add( aMsg.Value1, new ObjectsByLayersInfo(myLayerName));
                            }
                            myObjectsByLayer[aMsg.Value1].AddObject(aMsg.Value2);
                        }
                    }
                }
            }

            List<ObjectsByLayersInfo> aList = new List<ObjectsByLayersInfo>();
            if (myObjectsByLayer.Count > 0)
            {
                aList.AddRange(myObjectsByLayer.Values);
            }
            return aList;
        }
        #endregion
    }
}
