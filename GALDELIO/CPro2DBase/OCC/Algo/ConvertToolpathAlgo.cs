/*
 * Holds the settings of a toolpath conversion, and offers the conversion plus three reports on the
 * messages in myResults. ToolpathConversionParameter is a plain holder passed to
 * PerformConversion, which returns AlgorithmFailure with two empty lists and adds no messages. The
 * three Get...Info methods only read myResults, and Document for owner names, so they report
 * whatever messages that list holds when they are called. Each one keeps a single error code and
 * groups its objects by a size double or by an owner ID resolved to a name. None of them changes
 * myResults, so they can be called in any order and more than once.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Settings for a toolpath conversion; the setters store the lists as given, without copying.
    /// </summary>
    public class ToolpathConversionParameter
    {
        IList<int> mySourceObjectIDs;

        IList<ToolDiameterInfo> myTools;

        int myPhaseID;

        bool myUseStartDrill;

        double myTolerance;

        bool myIsRemoveExisting;

        /// <summary>
        /// Typed by the TypeOfConversion enum, while DrillingParameter keeps its algorithm type as
        /// a plain int.
        /// </summary>
        TypeOfConversion myAlgoType;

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

        public IList<ToolDiameterInfo> Tools
        {
            get
            {
                return myTools;
            }
            set
            {
                myTools = value;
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

        public TypeOfConversion AlgoType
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
    }

    /// <summary>
    /// The constructor only hands the document to ContourRoutingAlgo; myResults and Document, which
    /// the reports read, are reached through that base.
    /// </summary>
    public class ConvertToolpathAlgo : ContourRoutingAlgo
    {
        public ConvertToolpathAlgo(OccDocument doc)
            :
            base(doc)
        {
        }

        #region Conversion the convert-to-toolpath operation starts
        /// <summary>
        /// Converts the parameters' sources into toolpaths. The conversion is the kernel's; the stand-in
        /// kernel computes no toolpaths, so nothing is converted and the call reports failure.
        /// </summary>
        public GALDELIO.Core.OCC.Common.AlgoResult PerformConversion(ref int theAlgoID, ToolpathConversionParameter theParameters,
            out IList<int> theResultObjects, out IList<int> theConvertedObjects)
        {
            // The out lists are made fresh so callers always get empty, non-null lists. theAlgoID
            // and theParameters are not touched, and myResults is not cleared, so messages already
            // there stay readable through the reports.
            theResultObjects = new List<int>();
            theConvertedObjects = new List<int>();
            return GALDELIO.Core.OCC.Common.AlgoResult.AlgorithmFailure;
        }
        #endregion

        /// <summary>
        /// Groups DRILL_TOOL_NOT_FOUND messages by size in Value3, each group listing the object
        /// IDs from Value2. For example, messages (2.0, 5), (2.0, 7) and (3.0, 9) give two groups:
        /// 2.0 with 5 and 7, 3.0 with 9. Returns an empty list, never null.
        /// </summary>
        public IList<ObjectsBySizeInfo> GetMissingToolInfo()
        {
            Dictionary<double, ObjectsBySizeInfo> aResult = null;
            List<ObjectsBySizeInfo> aList = null;

            // Holds one entry per distinct Value3. The order of the final list follows the
            // dictionary's enumeration, which .NET does not promise to match the order in which
            // the sizes first appeared.
            aResult = new Dictionary<double, ObjectsBySizeInfo>();
            // A null or empty myResults skips the loop and gives an empty list rather than null.
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    // Only the code is tested. Unlike the owner-grouped reports there is no -1
                    // check, so a message with Value2 of -1 adds -1 to its size group.
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.DRILL_TOOL_NOT_FOUND)
                    {
                        // Keys are doubles, so sizes that differ only by rounding end up in
                        // separate groups.
                        if (!aResult.ContainsKey(anAlgoMsg.Value3))
                        {
                            aResult.Add(anAlgoMsg.Value3,
                                new ObjectsBySizeInfo(anAlgoMsg.Value3));
                        }

                        // Reached for both a new and an existing group, so the first message of a
                        // size is added too, not only the later ones.
                        aResult[anAlgoMsg.Value3].AddObject(anAlgoMsg.Value2);
                    }
                }
            }

            aList = new List<ObjectsBySizeInfo>();
            // The guard only skips an empty AddRange; the returned list is the same either way.
            if (aResult.Count > 0)
            {
                aList.AddRange(aResult.Values);
            }

            return aList;
        }

        /// <summary>
        /// Groups DRILL_MINOR_OBJECT messages by the owner in Value1, skipping messages where
        /// either ID is -1.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetMinorObjectsInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> aResult = null;
            List<ObjectsByLayersInfo> aList = null;
            String aName = null;

            aResult = new Dictionary<int, ObjectsByLayersInfo>();
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    // Messages with either ID at -1 are dropped before any name lookup; for
                    // example (Value1 -1, Value2 7) and (Value1 4, Value2 -1) both add nothing.
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.DRILL_MINOR_OBJECT &&
                        anAlgoMsg.Value1 != -1 && anAlgoMsg.Value2 != -1)
                    {
                        if (!aResult.ContainsKey(anAlgoMsg.Value1))
                        {
                            // Document is asked for the name only the first time an owner appears;
                            // later messages of that owner go straight to the stored entry.
                            aName = Document.GetObjectName(anAlgoMsg.Value1);
                            if (String.IsNullOrEmpty(aName))
                            {
                                // Owners without a name are skipped, so their objects never reach
                                // the result.
                                continue;
                            }
                            aResult.Add(anAlgoMsg.Value1,
                                new ObjectsByLayersInfo(aName));
                        }

                        // For example, messages (4, 7) and (4, 8), with owner 4 named, give one
                        // entry with objects 7 and 8. Groups are keyed by owner ID, so two owners
                        // with the same name stay separate.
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
        /// Same grouping as GetMinorObjectsInfo, for DRILL_LARGE_OBJECT messages.
        /// </summary>
        public IList<ObjectsByLayersInfo> GetLargeObjectsInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> aResult = null;
            List<ObjectsByLayersInfo> aList = null;
            String aName = null;

            // Any change to the -1 filter or the name lookup here has to be mirrored in
            // GetMinorObjectsInfo to keep both reports alike.
            aResult = new Dictionary<int, ObjectsByLayersInfo>();
            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage anAlgoMsg in myResults)
                {
                    if (anAlgoMsg.Code ==
                        (int)ConversionError.ErrorCode.DRILL_LARGE_OBJECT &&
                        anAlgoMsg.Value1 != -1 && anAlgoMsg.Value2 != -1)
                    {
                        if (!aResult.ContainsKey(anAlgoMsg.Value1))
                        {
                            // aName is reused across iterations but is always set right before it
                            // is read, so a name left from an earlier owner never reaches a new
                            // entry.
                            aName = Document.GetObjectName(anAlgoMsg.Value1);
                            if (String.IsNullOrEmpty(aName))
                            {
                                // Skipped without caching, so the name is looked up again for
                                // every message of this owner.
                                continue;
                            }
                            aResult.Add(anAlgoMsg.Value1,
                                new ObjectsByLayersInfo(aName));
                        }

                        aResult[anAlgoMsg.Value1].AddObject(anAlgoMsg.Value2);
                    }
                }
            }

            // A fresh list of fresh group objects is returned on each call, so callers may change
            // it without touching later results.
            aList = new List<ObjectsByLayersInfo>();
            if (aResult.Count > 0)
            {
                aList.AddRange(aResult.Values);
            }

            return aList;
        }
    }
}
