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
        int myAlgoType;

        IList<int> mySourceObjectIDs;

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

    public class DrillingAlgo : ContourRoutingAlgo
    {
        /// <summary>
        /// Fields, not constants, so they can be reassigned at run time.
        /// </summary>
        public static int USER = 0;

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
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.WRONG_CIRCLE &&
                        anAlgoMsg.Value2 != -1)
                    {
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

            return aList;
        }
    }
}
