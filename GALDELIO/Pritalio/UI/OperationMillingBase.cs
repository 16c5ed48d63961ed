/*
 * Shared base for milling operations: it turns a source descriptor into object IDs, runs against a
 * contour-routing algorithm model, and reports what that model produced. The source descriptor is
 * either an object ID or a sentinel meaning all layers, layers of one technology, or the current
 * CAD selection. Tool, layer and toolpath models are built on the current document and are
 * rebound, along with the algorithm model, whenever the controller sets a new document. After a
 * run, displayNewObjects stops the timer, raises NewObjectsCreated and posts a translated message.
 * GenerateReport turns the algorithm model's last per-layer results into report messages.
 * AlgoModel is not assigned here, yet onDocumentSet, displayNewObjects and getObjectsOfGroup use
 * it, so a derived class has to set it first.
 */
namespace GALDELIO.Pritalio.UI
{
    #region Imported Indexers

    #region GALDELIO.Pritalio.OCC.Algo

    using GALDELIO.Pritalio.OCC.Algo;

    #endregion

    #region GALDELIO.Core.OCC.Common

    using GALDELIO.Core.OCC.Common;

    #endregion

    #region System.Collections.Generic

    using System.Collections.Generic;

    #endregion

    #region System.Linq

    using System.Linq;

    #endregion

    #region GALDELIO.Core.ToolLibrary

    using GALDELIO.Core.ToolLibrary;

    #endregion

    #region GALDELIO.Core.Utility

    using GALDELIO.Core.Utility;

    #endregion

    #region GALDELIO.Core.UI

    using GALDELIO.Core.UI;

    #endregion

    #region GALDELIO.Core.IContracts

    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;

    #endregion

    #region System.Text

    using System.Text;

    #endregion

    #region System

    using System;

    #endregion

    #region GALDELIO.Core.Utility.EventArgs

    using GALDELIO.Core.Utility.EventArgs;

    #endregion

    #region GALDELIO.Core.Utility.Profiler

    using GALDELIO.Core.Utility.Profiler;

    #endregion

    #endregion

    internal abstract class OperationMillingBase : OperationTransaction, IObjectsCreator
    {
        #region Constants

        /// <summary>
        /// Negative sentinel IDs that a source descriptor can carry in place of a real object ID.
        /// getSourceObjects treats any ID of zero or more as a real object and has branches only
        /// for All, Technical and Selection. Any other negative value that is not
        /// BaseModel.InvalidID matches no branch and yields an empty list there.
        /// </summary>
        protected const int All = -102;
        protected const int Selection = -103;
        protected const int None = -104;
        protected const int Technical = -105;
        protected const int New = -106;
        protected const int Predefined = -107;

        #endregion

        #region Members

        /// <summary>
        /// Left null by the constructor; derived classes supply it through AlgoModel, and the
        /// toolpath lookups in this class read results from it.
        /// </summary>
        private ContourRoutingAlgo myAlgoModel;
        private ToolModel myToolModel;
        private LayerModel myLayerModel;
        private ToolpathModelExt myToolpathModel;

        /// <summary>
        /// Filled by derived classes; GenerateReport splits it on '\n' so that each line becomes
        /// one line of the failure message.
        /// </summary>
        protected string myErrorMessage;

        /// <summary>
        /// Exposed as the live list through ResultToolpathIDs, so callers see later changes made by
        /// derived classes.
        /// </summary>
        protected List<int> myResultToolpaths;

        #endregion

        #region Construction

        public OperationMillingBase(int theOperationID)
            : base(theOperationID)
        {
            // The cast gives null when the current document is not an OccDocument, and the models
            // are then built on null.
            var myDocument = UILogicController.Document as OccDocument;
            myToolModel = new ToolModel(myDocument);
            myLayerModel = new LayerModel(myDocument);
            myToolpathModel = new ToolpathModelExt(myDocument);
            myResultToolpaths = new List<int>();
            // Keeps the four models following the active document; see onDocumentSet.
            UILogicController.Instance.DocumentSet += onDocumentSet;
        }

        #endregion

        #region Properties

        protected ContourRoutingAlgo AlgoModel
        {
            get { return myAlgoModel; }
            set { myAlgoModel = value; }
        }

        protected ToolModel ToolModel
        {
            get { return myToolModel; }
            set { myToolModel = value; }
        }

        protected LayerModel LayerModel
        {
            get { return myLayerModel; }
            set { myLayerModel = value; }
        }

        #endregion

        /// <summary>
        /// A null event argument, or a document that is not an OccDocument, leaves every model with
        /// a null document rather than the previous one. The algorithm model is updated first, so
        /// it must already exist when this handler runs.
        /// </summary>
        protected virtual void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            OccDocument myDocument = null;
            if (theArgs != null)
            {
                myDocument = theArgs.Document as OccDocument;
            }
            myAlgoModel.Document = myDocument;
            myLayerModel.Document = myDocument;
            myToolModel.Document = myDocument;
            myToolpathModel.Document = myDocument;
        }

        /// <summary>
        /// Registers or updates the tool through ToolModel.UpdateTool and wraps the returned ID
        /// with the tool's diameter range. Returns null when the tool fails ToolClass.IsValid or
        /// when the update gives BaseModel.InvalidID, so callers must check the result for null.
        /// </summary>
        protected ToolDiameterInfo getToolDiameterInfo(ToolClass theTool)
        {
            ToolDiameterInfo retval = null;
            if (ToolClass.IsValid(theTool) == true)
            {
                var myToolID = ToolModel.UpdateTool(theTool, true);
                if (myToolID != BaseModel.InvalidID)
                {
                    retval = new ToolDiameterInfo(myToolID);
                    retval.DiameterMin = theTool.DiameterMin;
                    retval.DiameterMax = theTool.DiameterMax;
                }
            }
            return retval;
        }

        /// <summary>
        /// Null, or anything that is not a BaseDescriptorObject, maps to BaseModel.InvalidID, so
        /// getSourceObjects can treat both the same way.
        /// </summary>
        protected int getObjectID(object theObj)
        {
            if (theObj == null || !(theObj is BaseDescriptorObject))
            {
                return BaseModel.InvalidID;
            }
            return (theObj as BaseDescriptorObject).ID;
        }

        /// <summary>
        /// Resolves a source descriptor to object IDs. A real ID of zero or more is returned alone.
        /// All gives every layer, and Technical gives the layers whose technology equals
        /// theTechDescriptor; for example, descriptor -105 with theTechDescriptor 3 returns every
        /// layer for which GetTechnology gives 3. Selection collects the CAD-view selection.
        /// </summary>
        protected virtual IList<int> getSourceObjects(IDocument theDoc, object theSource, int theTechDescriptor)
        {
            var myResult = new List<int>();
            var mySource = getObjectID(theSource);
            if (mySource == BaseModel.InvalidID)
            {
                // An invalid or non-descriptor source gives an empty list, which the caller takes
                // as nothing to generate.
                return myResult; // No generation.
            }
            if (mySource >= 0)
            {
                myResult.Add(mySource);
            }
            else if (mySource == All)
            {
                myResult.AddRange(getLayersWithDescriptor(theDoc, LayerModel.TD_UNKNOWN));
            }
            else if (mySource == Technical)
            {
                myResult.AddRange(getLayersWithDescriptor(theDoc, theTechDescriptor));
            }
            else if (mySource == Selection)
            {
                // The selection comes back grouped by object type; only the groups that
                // isSourceObjectType accepts are copied, and IDs are not deduplicated across
                // groups.
                var mySelection = UILogicController.SelectionController.SelectedByTypes(ViewType.TV_CAD);
                if (mySelection != null && mySelection.Count > 0)
                {
                    foreach (var myPair in mySelection)
                    {
                        if (isSourceObjectType(myPair.Key))
                        {
                            myResult.AddRange(myPair.Value);
                        }
                    }
                }
            }
            return myResult;
        }

        /// <summary>
        /// Contours, layers, nets and points count as valid inputs; derived classes can override
        /// this to narrow or widen what a selection contributes.
        /// </summary>
        protected virtual bool isSourceObjectType(ObjectType t)
        {
            return t == ObjectType.OT_CONTOUR || t == ObjectType.OT_LAYER || t == ObjectType.OT_NET || t == ObjectType.OT_POINT;
        }

        /// <summary>
        /// Passing LayerModel.TD_UNKNOWN acts as a wildcard and returns every layer without asking
        /// the layer model for a technology.
        /// </summary>
        protected IList<int> getLayersWithDescriptor(IDocument theDoc, int theTechDescr)
        {
            var myRet = new List<int>();
            var myLayers = theDoc.GetObjects(ObjectType.OT_LAYER);

            foreach (var i in myLayers)
            {
                if (theTechDescr == LayerModel.TD_UNKNOWN || // Return all layers
                    theTechDescr == myLayerModel.GetTechnology(i)) // Return layers by tech descriptor.
                {
                    myRet.Add(i);
                }
            }
            return myRet;
        }

        protected void raiseNewObjectsCreated(IEnumerable<int> theNewObjectsIDs)
        {
            if (NewObjectsCreated != null)
            {
                NewObjectsCreated(this, new ObjectCollectionEventArgs(theNewObjectsIDs));
            }
        }

        /// <summary>
        /// Same as the three-argument overload with no ignored objects, so no ignored-count note is
        /// added to the message.
        /// </summary>
        protected void displayNewObjects(int theAlgoID, Profiler theTimer)
        {
            displayNewObjects(theAlgoID, theTimer, null);
        }

        /// <summary>
        /// Stops the running measurement on theTimer, so the caller must have started it before the
        /// algorithm ran. The reported time also includes fetching the toolpaths.
        /// </summary>
        protected void displayNewObjects(int theAlgoID, Profiler theTimer, IList<int> theIgnoredIDs)
        {
            var list = myAlgoModel.GetToolpaths(theAlgoID);
            var microSecsElapsed = theTimer.StopMeasurement();
            var sMicroSecsElapsed = Profiler.ConvertTicksToString(microSecsElapsed);

            var myAllResults = new List<int>();
            // The event payload always starts with the algorithm object ID, even when no toolpath
            // was produced, so listeners receive the algorithm itself in every case.
            myAllResults.Add(theAlgoID);
            var mySuccess = false;
            if (list != null && list.Count > 0)
            {
                mySuccess = true;
                myAllResults.AddRange(list);
            }
            raiseNewObjectsCreated(myAllResults);
            var myAlgoName = UILogicController.Document.GetObjectName(theAlgoID);
            var myIgnored = string.Empty;
            if (theIgnoredIDs != null && theIgnoredIDs.Count > 0)
            {
                // Builds the ignored-count note once so it can be placed in either the success
                // message or the warning.
                myIgnored = String.Format(
                    TranslationController.tr("MSG_IGNORED_OBJECTS", this),
                    theIgnoredIDs.Count);
            }
            if (mySuccess)
            {
                // Format slots in order: algorithm name, toolpath count, elapsed time, and the
                // ignored note, which may be an empty string.
                var message = String.Format(
                    TranslationController.tr("MSG_ALGORITHM_SUCCESS", this),
                    myAlgoName,
                    list.Count,
                    sMicroSecsElapsed,
                    myIgnored);
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_SUCCESS, message, list);
            }
            else
            {
                // With no toolpaths, a warning that mentions ignored objects is chosen when some
                // were skipped; otherwise the warning advises checking the parameters.
                if (theIgnoredIDs != null && theIgnoredIDs.Count > 0)
                {
                    var myMessage = String.Format(
                        TranslationController.tr("MSG_ALGORITHM_DID_NOT_GENERATE_ANY_TOOLPATH", "OperationMillingBase"),
                        myAlgoName,
                        myIgnored);
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, myMessage, theAlgoID);
                }
                else
                {
                    var myMessage = String.Format(
                        TranslationController.tr("MSG_ALGORITHM_DID_NOT_GENERATE_ANY_TOOLPATH_CHECK_THE_PARAMETERS",
                            "OperationMillingBase"), myAlgoName);
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_WARNING, myMessage, theAlgoID);
                }
            }
        }

        /// <summary>
        /// Returns layer descriptors ordered by z-order. The key is z-order times 10, bumped by one
        /// until it is free. For example, two layers with z-order 2 get keys 20 and 21, so equal
        /// z-orders keep their enumeration order. Returns an empty list when the document has no
        /// layers.
        /// </summary>
        protected IList<BaseDescriptorObject> getDocumentSortedLayers()
        {
            IDocument doc = UILogicController.Document;
            SortedList<int, BaseDescriptorObject> sorted = new SortedList<int, BaseDescriptorObject>();
            IList<int> layers = doc.GetObjects(ObjectType.OT_LAYER);
            if (layers != null && layers.Count > 0)
            {
                int key = -1;
                foreach (int lyrID in layers)
                {
                    key = myLayerModel.GetZOrder(lyrID)*10;
                    while (sorted.ContainsKey(key))
                    {
                        ++key;
                    }
                    sorted.Add(key,
                        new BaseDescriptorObject(lyrID,
                            string.Format(TranslationController.tr("IT_LAYER_NAME", "OperationMillingBase"),
                                doc.GetObjectName(lyrID))));
                }
            }
            return sorted.Values;
        }

        public override bool IsValid(int theOtherOperationID)
        {
            // Only operation ID 20 is accepted as a valid counterpart.
            return theOtherOperationID == 20;
        }

        /// <summary>
        /// Collects, for each algorithm toolpath object in the requested group, the toolpaths it
        /// generated followed by its own ID. The result therefore lists children before their
        /// parent algorithm object.
        /// </summary>
        protected List<int> getObjectsOfGroup(ToolpathGroup theAlgoType)
        {
            List<int> myResult = new List<int>();
            IList<int> TPIDs = myToolpathModel.Document.GetObjects(ObjectType.OT_ALGO_TP);
            if (TPIDs != null && TPIDs.Count > 0)
            {
                foreach (int tpID in TPIDs)
                {
                    if (myToolpathModel.DetectAlgoGroup(tpID) == theAlgoType)
                    {
                        // get list of objects created by this algorithm
                        IList<int> objIDs = myAlgoModel.GetToolpaths(tpID);
                        if (objIDs != null)
                        {
                            myResult.AddRange(objIDs);
                        }

                        // then add the toolpath itself
                        myResult.Add(tpID);
                    }
                }
            }
            return myResult;
        }

        /// <summary>
        /// Report messages are added only when GetLastResults succeeds and theResult is SUCCESS.
        /// With geometry grouped by layers, each non-empty category (processed, empty, ignored)
        /// adds its own message with the layer names listed. With selection-based geometry, only
        /// the first non-empty category in that order adds a single fixed line. Any non-SUCCESS
        /// result adds one failure message.
        /// </summary>
        public virtual IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
        {
            List<FormReport.Message> myResult = new List<FormReport.Message>();
            IList<string> mySuccessLayers = null;
            IList<string> myEmptyLayers = null;
            IList<string> myIgnoredLayers = null;
            bool geomByLayers = true;
            bool res = getProcessedLayers(theAlgoType, out mySuccessLayers, out myEmptyLayers, out myIgnoredLayers, out geomByLayers);
            if (res == true && theResult == AlgoResult.SUCCESS)
            {
                if (geomByLayers == true)
                {
                    if (mySuccessLayers != null && mySuccessLayers.Count > 0)
                    {
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, getMultiLineMessage(
                            TranslationController.tr("MSG_SUCCESS_LAYER", this),
                            mySuccessLayers)));
                    }
                    if (myEmptyLayers != null && myEmptyLayers.Count > 0)
                    {
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, getMultiLineMessage(
                            TranslationController.tr("MSG_EMPTY_LAYER", this), myEmptyLayers)));
                    }
                    if (myIgnoredLayers != null && myIgnoredLayers.Count > 0)
                    {
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, getMultiLineMessage(
                            TranslationController.tr("MSG_LAYER_IGNORED", this),
                            myIgnoredLayers)));
                    }
                }
                else
                {
                    if (mySuccessLayers != null && mySuccessLayers.Count > 0)
                    {
                        // Selection-based results have no per-layer names worth listing, so one
                        // summary line stands for the whole category.
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, new string[] {
                            TranslationController.tr("MSG_SUCCESS_SELECTION", "OperationMillingBase")}));
                    }
                    else if (myEmptyLayers != null && myEmptyLayers.Count > 0)
                    {
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, new string[] {
                            TranslationController.tr("MSG_EMPTY_SELECTION", "OperationMillingBase")}));
                    }
                    else if (myIgnoredLayers != null && myIgnoredLayers.Count > 0)
                    {
                        myResult.Add(new FormReport.Message(MSG_TYPE.MT_SUCCESS, theGroupName, new string[] {
                            TranslationController.tr("MSG_SELECTION_IGNORED", "OperationMillingBase")}));
                    }
                }
            }
            if (theResult != AlgoResult.SUCCESS)
            {
                string[] msg = null;
                // A stored error message takes precedence over the generic translated failure
                // text.
                if (!string.IsNullOrEmpty(ErrorMessage))
                {
                    msg = ErrorMessage.Split(new char[] { '\n' });
                }
                else
                {
                    msg = new string[] { TranslationController.tr("MSG_FAILED", "OperationMillingBase") };
                }
                myResult.Add(new FormReport.Message(MSG_TYPE.MT_FAILURE, theGroupName, msg));
            }
            return myResult;
        }

        /// <summary>
        /// Indents each item on its own line, inserts the block into the header at {0}, and splits
        /// the result back into lines. For example, items "A" and "B" with header "Layers:{0}" give
        /// "Layers:" followed by the indented "A" and "B" lines. The split on '\r' and '\n' with
        /// empty entries removed drops the blank lines left by AppendLine. Returns null when there
        /// are no items.
        /// </summary>
        protected string[] getMultiLineMessage(string theHeader, IList<string> theItems)
        {
            string[] myResult = null;
            if (theItems != null && theItems.Count > 0)
            {
                StringBuilder myLines = new StringBuilder();
                foreach (string s in theItems)
                {
                    myLines.AppendLine(FormReport.Message.Indent + s);
                }
                string forReport = string.Format(theHeader, myLines);
                myResult = forReport.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return myResult;
        }

        protected virtual bool getProcessedLayers(
            ToolpathGroup theAlgoType,
            out IList<string> theSuccessLayers, out IList<string> theEmptyLayers, out IList<string> theIgnoredLayers, out bool theGeomByLayers)
        {
            // GetLastResults takes its out parameters in the order success, ignored, empty, which
            // differs from this method's order; the arguments are mapped by name, so each list
            // lands in the matching parameter.
            return AlgoModel.GetLastResults(out theSuccessLayers, out theIgnoredLayers, out theEmptyLayers, out theGeomByLayers);
        }

        #region IObjectCreator Members

        /// <summary>
        /// Raised by displayNewObjects with the algorithm ID followed by its generated toolpath
        /// IDs.
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        public string ErrorMessage
        {
            get { return myErrorMessage; }
        }

        public List<int> ResultToolpathIDs
        {
            get { return myResultToolpaths; }
        }

        #endregion
    }
}
