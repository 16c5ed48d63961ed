/*
 * Holds the settings of a drilling run, the run itself, and the reports on its messages.
 * DrillingParameter is a plain holder. PerformDrilling clears earlier results, checks that sources
 * are given, picks a toolpath group kind from AlgoType through the static USER, DRILLS and
 * FIDUCIALS fields, and creates that group object in the document. AssignDrillTool then works on
 * such a group by its ID, linking a tool to it and returning the group's toolpaths. The three
 * Get...Info methods read the messages in myResults and group their objects by size or by named
 * owner, so they report whatever messages are there at call time.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// AlgoType is a plain int; DrillingAlgo declares USER, DRILLS and FIDUCIALS as its values.
    /// </summary>
    public class DrillingParameter
    {
        /// <summary>
        /// Compared against DrillingAlgo's static fields without any range check; any value other
        /// than DRILLS or FIDUCIALS leads to user drilling.
        /// </summary>
        int myAlgoType;

        IList<int> mySourceObjectIDs;

        /// <summary>
        /// BaseTools and DrillingTools are separate lists, each stored by reference as the setter
        /// receives it, so later changes by the caller show through.
        /// </summary>
        IList<ToolDiameterInfo> myBaseTools;

        IList<ToolDiameterInfo> myDrillingTools;

        int myPhaseID;

        bool myUseStartDrill;

        int myMarkToolID;

        int myMarkPhaseID;

        double myTolerance;

        bool myIsRemoveExisting;

        public int AlgoType
        {
            get
            {
                return myAlgoType;
            }
            set
            {
                myAlgoType = value;
            }
        }

        public IList<int> SourceObjectIDs
        {
            get
            {
                return mySourceObjectIDs;
            }
            set
            {
                mySourceObjectIDs = value;
            }
        }

        public IList<ToolDiameterInfo> BaseTools
        {
            get
            {
                return myBaseTools;
            }
            set
            {
                myBaseTools = value;
            }
        }

        public IList<ToolDiameterInfo> DrillingTools
        {
            get
            {
                return myDrillingTools;
            }
            set
            {
                myDrillingTools = value;
            }
        }

        public int PhaseID
        {
            get
            {
                return myPhaseID;
            }
            set
            {
                myPhaseID = value;
            }
        }

        public bool UseStartDrill
        {
            get
            {
                return myUseStartDrill;
            }
            set
            {
                myUseStartDrill = value;
            }
        }

        public int MarkToolID
        {
            get
            {
                return myMarkToolID;
            }
            set
            {
                myMarkToolID = value;
            }
        }

        public int MarkPhaseID
        {
            get
            {
                return myMarkPhaseID;
            }
            set
            {
                myMarkPhaseID = value;
            }
        }

        public double Tolerance
        {
            get
            {
                return myTolerance;
            }
            set
            {
                myTolerance = value;
            }
        }

        public bool IsRemoveExisting
        {
            get
            {
                return myIsRemoveExisting;
            }
            set
            {
                myIsRemoveExisting = value;
            }
        }
    }

    /// <summary>
    /// Adds drilling, tool assignment and three reports to ContourRoutingAlgo. Document, myResults
    /// and the saveStatus, setValue, setLink and getObject helpers used below are not defined in
    /// this class and come from its bases.
    /// </summary>
    public class DrillingAlgo : ContourRoutingAlgo
    {
        /// <summary>
        /// Fields, not constants, so they can be reassigned at run time.
        /// </summary>
        public static int USER = 0;

        /// <summary>
        /// USER, DRILLS and FIDUCIALS are read each time PerformDrilling runs, so reassigning one
        /// changes the mapping for every later run of every instance.
        /// </summary>
        public static int DRILLS = 1;

        public static int FIDUCIALS = 2;

        public DrillingAlgo(OccDocument doc)
            :
            base(doc)
        {
        }

        /// <summary>
        /// Groups WRONG_CIRCLE messages by size in Value3 with the objects from Value2; Value1 is
        /// not checked here.
        /// </summary>
        public IList<ObjectsBySizeInfo> GetMissingCircleToolInfo()
        {
            Dictionary<double, ObjectsBySizeInfo> aResult = null;
            List<ObjectsBySizeInfo> aList = null;

            aResult = new Dictionary<double, ObjectsBySizeInfo>();
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    // Only messages that name an object (Value2 not -1) are kept. No name lookup
                    // happens, so an unnamed owner cannot drop a message here, as it does in
                    // GetMissingFreeToolInfo.
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.WRONG_CIRCLE &&
                        anAlgoMsg.Value2 != -1)
                    {
                        // For example, messages (size 0.8, object 3) and (size 0.8, object 5) give
                        // one 0.8 group holding 3 and 5.
                        if (!aResult.ContainsKey(anAlgoMsg.Value3))
                        {
                            aResult.Add(anAlgoMsg.Value3,
                                new ObjectsBySizeInfo(anAlgoMsg.Value3));
                        }

                        aResult[anAlgoMsg.Value3].AddObject(anAlgoMsg.Value2);
                    }
                }
            }

            aList = new List<ObjectsBySizeInfo>();
            if (aResult.Count > 0)
            {
                aList.AddRange(aResult.Values);
            }

            return aList;
        }

        /// <summary>
        /// Groups NON_CIRCLE_NO_TOOL messages by the owner in Value1; owners without a name are
        /// dropped.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetMissingFreeToolInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> aResult = null;
            List<ObjectsByLayersInfo> aList = null;
            String aName = null;

            aResult = new Dictionary<int, ObjectsByLayersInfo>();
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.NON_CIRCLE_NO_TOOL &&
                        anAlgoMsg.Value1 != -1 && anAlgoMsg.Value2 != -1)
                    {
                        if (!aResult.ContainsKey(anAlgoMsg.Value1))
                        {
                            // The name is asked for only when an owner first appears. An owner
                            // whose name is null or empty is never stored, so each of its messages
                            // repeats the lookup and is dropped.
                            aName = Document.GetObjectName(anAlgoMsg.Value1);
                            if (String.IsNullOrEmpty(aName))
                            {
                                continue;
                            }
                            aResult.Add(anAlgoMsg.Value1,
                                new ObjectsByLayersInfo(aName));
                        }

                        // For example, a named owner 12 gives one entry for messages (12, 4) and
                        // (12, 9), holding objects 4 and 9 under that name.
                        aResult[anAlgoMsg.Value1].AddObject(anAlgoMsg.Value2);
                    }
                }
            }

            aList = new List<ObjectsByLayersInfo>();
            if (aResult.Count > 0)
            {
                aList.AddRange(aResult.Values);
            }

            return aList;
        }

        /// <summary>
        /// Groups MACHINE_PART messages by the owner in Value1, with the same -1 and empty-name
        /// filtering.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetPartObjectsInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> aResult = null;
            List<ObjectsByLayersInfo> aList = null;
            String aName = null;

            aResult = new Dictionary<int, ObjectsByLayersInfo>();
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.MACHINE_PART &&
                        anAlgoMsg.Value1 != -1 && anAlgoMsg.Value2 != -1)
                    {
                        // Same filtering as GetMissingFreeToolInfo apart from the MACHINE_PART
                        // code; keep the two in step when changing either.
                        if (!aResult.ContainsKey(anAlgoMsg.Value1))
                        {
                            aName = Document.GetObjectName(anAlgoMsg.Value1);
                            if (String.IsNullOrEmpty(aName))
                            {
                                continue;
                            }
                            aResult.Add(anAlgoMsg.Value1,
                                new ObjectsByLayersInfo(aName));
                        }

                        aResult[anAlgoMsg.Value1].AddObject(anAlgoMsg.Value2);
                    }
                }
            }

            aList = new List<ObjectsByLayersInfo>();
            if (aResult.Count > 0)
            {
                aList.AddRange(aResult.Values);
            }

            // A new list with new group objects is built on each call, so callers can change it
            // without affecting later calls.
            return aList;
        }

        /// <summary>
        /// Runs the drilling of the source objects: the algorithm object that holds the new toolpath
        /// group (drills, fiducials or user drilling by the parameters' algorithm type) is created in
        /// the document; the kernel computes its toolpaths.
        /// </summary>
        /// <param name="theGroupID">receives the ID of the new toolpath group.</param>
        /// <param name="theParameters">the drilling parameters.</param>
        /// <param name="theRefreshObjectIDs">receives the objects to show anew (none here).</param>
        /// <param name="theObsoleteObjectIDs">receives the objects the run replaced (none here).</param>
        public AlgoResult PerformDrilling(ref int theGroupID, DrillingParameter theParameters, out IList<int> theRefreshObjectIDs, out IList<int> theObsoleteObjectIDs)
        {
            // Called before the checks, so it runs on every call, the failing ones included.
            ClearResults();
            theRefreshObjectIDs = new List<int>();
            theObsoleteObjectIDs = new List<int>();
            // A null or empty source list saves eNoPolygons and returns before any object is made;
            // theGroupID keeps the value the caller passed in.
            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                saveStatus((int)DataModel_IAlgo.Status.eNoPolygons);
                return AlgoResult.PreconditionFailure;
            }
            // Traced: AlgoType 1 gives Drills, 2 gives Fiducials, and 0 or any other value, such
            // as 7, gives UserDrilling, using the static fields' values at call time.
            ToolpathGroup group = theParameters.AlgoType == DRILLS ? ToolpathGroup.Drills : theParameters.AlgoType == FIDUCIALS ? ToolpathGroup.Fiducials : ToolpathGroup.UserDrilling;
            // The group kind's enum name becomes the object name, for example "Drills". The
            // caller's theGroupID is overwritten here even if creation fails.
            theGroupID = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.ToolpathGroup, group.ToString());
            if (theGroupID == BaseModel.InvalidID)
            {
                // Returns without calling saveStatus, so no status is recorded for this failure,
                // and theGroupID holds InvalidID.
                return AlgoResult.DataModelFailure;
            }
            // The kind is also stored as its int value under "ToolpathGroup", so it can be read
            // back without parsing the object name.
            setValue(Document.Native.GetObject(theGroupID), "ToolpathGroup", (int)group);
            // eOK is saved only once the group exists and carries its kind.
            saveStatus((int)DataModel_IAlgo.Status.eOK);
            return AlgoResult.OK;
        }

        /// <summary>
        /// Assigns a drill tool (and its start drill) to drill holes of a drilling run; the kernel
        /// renews the toolpaths of the run.
        /// </summary>
        /// <param name="theAddedToolpaths">receives the toolpaths the change added (none here).</param>
        /// <param name="theModifiedToolpaths">receives the toolpaths of the run.</param>
        public AlgoResult AssignDrillTool(int theGroupID, IList<int> theCircleObjectIDs, int theToolID, int theStartDrillToolID, out IList<int> theAddedToolpaths, out IList<int> theModifiedToolpaths)
        {
            theAddedToolpaths = new List<int>();
            theModifiedToolpaths = new List<int>();
            // The group is fetched with the ToolpathGroup type expected. A null result or an
            // InvalidID tool fails before any link is set, leaving both out lists empty.
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject group = getObject(theGroupID, GALDELIO.Core.IContracts.ObjectType.ToolpathGroup);
            if (group == null || theToolID == BaseModel.InvalidID)
            {
                return AlgoResult.PreconditionFailure;
            }
            setLink(group, LinkTool, theToolID);
            // The empty list made above is replaced by the list GetToolpaths returns for the
            // group, read after the link is set.
            theModifiedToolpaths = GetToolpaths(theGroupID);
            return AlgoResult.OK;
        }
    }
}
