using System;
using System.Collections.Generic;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Algo for the Insulation run. Evaluates the warning, error and info messages of the run.
    /// </summary>
    public class InsulationAlgo : ContourRoutingAlgo
    {
		/// <summary>
		/// Constructor of the InsulationAlgo
		/// </summary>
		/// <param name="doc">occ document object for this algo</param>
        public InsulationAlgo(OccDocument doc) : base(doc)
        {
        }

        /// <summary>
        /// Return the Objects where the Insulation was not placed correctly.
        /// </summary>
        /// <param name="theInvalid">Invalid objects (insul has error).</param>
        /// <param name="theIgnored">Iognore objects (not possible to insulate).</param>
        /// <param name="theEmptyLayers">Layers that hold all ignored or invalid objects.</param>
        /// <returns>If there are messages with the filter parameter True else False.</returns>
        public bool GetLastRuboutError(out IList<String> theInvalid, out IList<String> theIgnored, out IList<String> theEmptyLayers)
        {
            // Collects object names from the last run's messages: code 200 goes to invalid, 201 to
            // empty layers and 202 to ignored.
            string objName = null;
            IEnumerator<AlgoMessage> it = null;
            objName = null;

            // The lists are created before any check, so callers always get three non-null lists.
            // They are empty when there are no results.
            theInvalid = new List<String>();
            theIgnored = new List<String>();
            theEmptyLayers = new List<String>();

            bool foundMessages = false;
            if (myResults != null && myResults.Count > 0)
            {
                it = myResults.GetEnumerator();
                try
                {
                    while (it.MoveNext())
                    {
                        AlgoMessage curr = it.Current;
                        if (curr.Code == 200 ||
                            curr.Code == 201 ||
                            curr.Code == 202)
                        {
                            // Set for any matching code, even when no name is found. A true return
                            // can therefore come with all three lists empty.
                            foundMessages = true;
                            objName = string.Empty;
                            // A Value1 of -1 names no object. Names that resolve to empty are
                            // skipped rather than added as blanks.
                            if (curr.Value1 != -1)
                            {
                                objName = Document.GetObjectName(curr.Value1);
                            }

                            if (!string.IsNullOrEmpty(objName))
                            {
                                switch (curr.Code)
                                {
                                    case 200:
                                        theInvalid.Add(objName);
                                        break;
                                    case 201:
                                        theEmptyLayers.Add(objName);
                                        break;
                                    case 202:
                                        theIgnored.Add(objName);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The enumerator is disposed even if GetObjectName throws.
                    if (it != null)
                        it.Dispose();
                }
            }
            return foundMessages;
        }

        /// <summary>
        /// Get zero width insulation contour information.
        /// </summary>
        /// <returns></returns>
        public IList<ObjectsByLayersInfo> GetZeroWidthObjectsInfo()
        {
            // Groups code 203 messages by Value1, whose name is taken as the layer name, and adds
            // each Value2 to that layer's ObjectsByLayersInfo. Messages with -1 in either value
            // are skipped.
            Dictionary<int, ObjectsByLayersInfo> objInfos = null;
            IEnumerator<AlgoMessage> it = null;
            List<ObjectsByLayersInfo> objInfoList = null;
            string layerName = null;

            objInfoList = null;
            objInfos = new Dictionary<int, ObjectsByLayersInfo>();

            if (myResults != null && myResults.Count > 0)
            {
                it = myResults.GetEnumerator();
                try
                {
                    while (it.MoveNext())
                    {
                        AlgoMessage curr = it.Current;
                        if (curr.Code == 203 && curr.Value1 != -1 && curr.Value2 != -1)
                        {
                            if (!objInfos.ContainsKey(curr.Value1))
                            {
                                layerName = Document.GetObjectName(curr.Value1);
                                // An unnamed layer is not cached. Its name is looked up again for
                                // each later message, and all of its objects are dropped.
                                if (string.IsNullOrEmpty(layerName))
                                    continue;
                                objInfos.Add(curr.Value1, new ObjectsByLayersInfo(layerName));

                            }
                            objInfos[curr.Value1].AddObject(curr.Value2);

                        }
                    }
                }
                finally
                {
                    if (it != null)
                        it.Dispose();
                }
            }

            // Always returns a list, empty when nothing matched. Entries follow Dictionary
            // enumeration order, which is not guaranteed to match message order.
            objInfoList = new List<ObjectsByLayersInfo>();
            if (objInfos.Count > 0)
                objInfoList.AddRange(objInfos.Values);

            return objInfoList;
        }

        /// <summary>
        /// Runs the insulation of the source objects: the algorithm object that holds the new
        /// toolpath group is created in the document; the kernel computes its toolpaths.
        /// </summary>
        /// <param name="theGroupID">receives the ID of the new toolpath group.</param>
        /// <param name="theParameters">the insulation parameters.</param>
        /// <param name="theEvaluation">the toolpath evaluation parameters, or null.</param>
        /// <param name="theErasedObjectIDs">receives the objects the run replaced (none here).</param>
        public AlgoResult PerformInsulation(ref int theGroupID, InsulationParameter theParameters, ToolpathEvaluationParameter theEvaluation, out IList<int> theErasedObjectIDs)
        {
            ClearResults();
            theErasedObjectIDs = new List<int>();
            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                saveStatus((int)DataModel_IAlgo.Status.eNoPolygons);
                return AlgoResult.PreconditionFailure;
            }
            theGroupID = Document.CreateObject(ObjectType.ToolpathGroup, "Insulation");
            if (theGroupID != BaseModel.InvalidID)
            {
                setValue(Document.Native.GetObject(theGroupID), "ToolpathGroup", (int)ToolpathGroup.Insulation);
            }
            saveStatus((int)DataModel_IAlgo.Status.eOK);
            return theGroupID == BaseModel.InvalidID ? AlgoResult.DataModelFailure : AlgoResult.OK;
        }

    }//class InsulationAlgo   
}
