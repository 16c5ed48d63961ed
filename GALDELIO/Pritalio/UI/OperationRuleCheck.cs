using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.CPro2DBase.OCC.Algo;
using EventArgs = System.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

	#endregion Using directives

	/// <summary>
	/// Operation for rule check
	/// </summary>
	internal class OperationRuleCheck : OperationTransaction, IObjectsCreator
	{

        #region IObjectsCreator Members

        /// <summary>
        /// Handler for newobjectscreated events
        /// </summary>
        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        #endregion
        #region Constants

        /// <summary>
        /// Default name for the result layer created when the "create new layer" entry (ID -100) is
        /// chosen.
        /// </summary>
        private const string PredefinedResLayerName = "DRC_Errors";

        #endregion

        #region Protected attributes

        protected LayerModel myLayerModel;

        protected DesignRuleCheckModel myRuleCheckModel;

        /// <summary>
        /// Primary objects to check; holds either one layer ID picked in the combobox or the
        /// filtered selection of pads and tracks.
        /// </summary>
        protected IList<Int32> mySourceObjectList;

        /// <summary>
        /// Secondary objects for the inter minimum spacing check; left empty when that check is
        /// off.
        /// </summary>
        protected IList<Int32> myAdditionalSourceObjectList;

		#region ObjectTypes to process
		/// <summary>
		/// Only pads and tracks are taken from the user selection; other selected types are dropped
		/// by filterSelected.
		/// </summary>
		private ObjectType[] myTypes;

		#endregion
		#endregion


		#region constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public OperationRuleCheck() :
			base((Int32) OperationID.RuleCheck)
        {
            myTypes = new ObjectType[] { ObjectType.Pad, ObjectType.Track };

            // The view must exist before the handler is attached, and both before startOperation
            // reads the form.
            OperationView = new FormDesignRuleCheck();
			(OperationView as FormDesignRuleCheck).SelectionSourceObjectChanged +=
				new EventHandler(onCurrentSoureSelectionChanged);

            OccDocument lDoc = UILogicController.Document as OccDocument;

            myLayerModel = new LayerModel(lDoc);
            myRuleCheckModel = new DesignRuleCheckModel(lDoc);

            mySourceObjectList = new List<Int32>();
            myAdditionalSourceObjectList = new List<Int32>();

            // Keeps both models pointed at the current document, since they are built once with
            // the document present at construction.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
		}
		#endregion


		#region event handlers
		/// <summary>
		/// Event handler for the CurrentDocument changed event
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="args">Event arguments</param>
		private void OnDocumentSet(Object sender, Core.Utility.EventArgs.DocumentEventArgs args)
		{
			OccDocument lDoc = null;
			if (args != null)
			{
				lDoc = args.Document as OccDocument;
			}

			// A null or non-OCC document is passed on as null, so the models never keep a document
			// that was replaced.
			myLayerModel.Document = lDoc;
			myRuleCheckModel.Document = lDoc;
		}

		#endregion

		#region Protected virtual methods
		/// <summary>
		/// Starts the operation
		/// </summary>
		protected override void startOperation()
		{
            // Lists from a previous run are dropped so a restart begins from the current selection
            // only.
            mySourceObjectList.Clear();
            myAdditionalSourceObjectList.Clear();

			fillObjects();

			// Seeds the source lists from whatever is selected when the operation opens.
			SelectionChanged();

			OperationView.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// Stop operation method.
		/// </summary>
		protected override void stopOperation()
		{
            mySourceObjectList.Clear();
            myAdditionalSourceObjectList.Clear();
			UILogicController.SelectionController.ClearSelected();
        }

		/// <summary>
		/// Start on view apply
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event arguments</param>
		protected override void onViewApply(Object sender, EventArgs e)
		{
            FormDesignRuleCheck lViewController = OperationView as FormDesignRuleCheck;
			IDocument lCurrentDoc = UILogicController.Document;
			IMessageController lMessageController = UILogicController.MessageController;

			if (lViewController == null || lCurrentDoc == null)
			{
				lMessageController.AddMessage(MSG_TYPE.ERROR,
					TranslationController.tr("MSG_FAILED_TO_START_RULE_CHECK_ALGORITHM", "OperationRuleCheck"));
				return;
			}

            // Manage the source objects
            Int32 lNewSeletedSourceID = OperationUtilities.GetObjectID(lViewController.SourceObject);
            // An ID greater than zero is a layer; a negative ID other than InvalidID is the
            // "selected objects" entry, which relies on the list filled by SelectionChanged.
            if (lNewSeletedSourceID == BaseModel.InvalidID) {
                // Mismatch or error abort
                lMessageController.AddMessage(MSG_TYPE.WARNING,
                			TranslationController.tr("MSG_RULE_CHECK_PARAMETERS_NO_SOURCE_OBJECTS_FOUND", "OperationRuleCheck"));
                return;
            } else if (lNewSeletedSourceID > 0) {
                // User has selected a layer
                mySourceObjectList.Clear();
                mySourceObjectList.Add(lNewSeletedSourceID);
            } else if (mySourceObjectList.Count < 1) {
                // Selected object / no selection abort
                lMessageController.AddMessage(MSG_TYPE.WARNING,
                			TranslationController.tr("MSG_RULE_CHECK_PARAMETERS_NO_SOURCE_OBJECTS_FOUND", "OperationRuleCheck"));
                return;
            }

            // Manage the secondary source objects
            if (!lViewController.IsInterMinSpacing) {
                myAdditionalSourceObjectList.Clear();
            } else {
                Int32 lNewSeletedAddSourceID = OperationUtilities.GetObjectID(lViewController.AdditionalSourceObject);
                // A zero ID falls through both branches and keeps the previous secondary list
                // unchanged.
                if (lNewSeletedAddSourceID > 0) {
                    // User has selected a layer
                    myAdditionalSourceObjectList.Clear();
                    myAdditionalSourceObjectList.Add(lNewSeletedAddSourceID);
                } else if (lNewSeletedAddSourceID < 0 && myAdditionalSourceObjectList.Count < 1) {
                    // Selected object / no selection abort
                    lMessageController.AddMessage(MSG_TYPE.WARNING,
                    			TranslationController.tr("MSG_RULE_CHECK_PARAMETERS_NO_SOURCE_OBJECTS_FOUND", "OperationRuleCheck"));
                    return;
                }
            }

            // Manage result layer
            Int32 lResultLayerID = getResultLayer(lViewController.LayerResult, PredefinedResLayerName);
            if (lResultLayerID == BaseModel.InvalidID) {
                // Algorithm parameter incorrect
                lMessageController.AddMessage(MSG_TYPE.WARNING,
                			TranslationController.tr("MSG_RULE_CHECK_PARAMETERS_CHECK_INVALID_LAYER_RESULT", "OperationRuleCheck"));
                return;
            }

			// Prepare parameter
			Double lWidth = lViewController.Width;

			// Aborts any open transaction
			if (hasOpenTransaction())
			{
				abortTransaction();
			}

			// Open transaction
			openTransaction();

			// Display some progress
			IProgressable lProgressController = UILogicController.Progressable;
			// Two progress steps; step one is set before the algorithm and the dialog is reset
			// afterwards.
			lProgressController.Reset("Start Rule Check", 2);

			lProgressController.SetValue(1);

			// Init parameters for the algorithm
			// out

			// error string
			String lAlgoErrorString = null;
			// success flag
			Boolean lOut = false;

			// New objects created
			IList<Int32> lNewObjectCreated = null;
			// Removed objects
			IList<Int32> lRemovedObjects = null;

            try
            {
                lViewController.IsRunning(true);
                // algorithm call
                lOut = myRuleCheckModel.DesignRuleCheck(
                    mySourceObjectList,	// List of source objects
                    myAdditionalSourceObjectList,	// List of secondary source objects
                    lResultLayerID, // result layer
                    lWidth, // width
                    out lNewObjectCreated, // New objects
                    out lRemovedObjects			// Removed objects
                    );
                // Not reached when the algorithm throws; the catch path resets the running state in
                // that case.
                lViewController.IsRunning(false);

				// Get Error string
				lAlgoErrorString = myRuleCheckModel.ErrorMessage;
			}
			catch (Exception lException)
			{
				// Exceptions are reported and treated as failure, so the transaction below is
				// aborted instead of committed.
				UILogicController.MessageController.AddMessage(MSG_TYPE.INFO,
					TranslationController.tr("MSG_EXCEPTION_IN_DESING_RULE_CHECK_ALGORITHM", "OperationRuleCheck"), lException);
				lOut = false;
				lViewController.IsRunning(false);
			}

			// Hide the progress dialog
			UILogicController.Progressable.Reset();

			// Successful algorithm ?
			if (lOut)
			{
				// Close transaction
				commitTransaction();

				displayNewObjects(new Int32[] { lResultLayerID },
                    lNewObjectCreated,
                    lRemovedObjects);
                // The layer lists are rebuilt because a new result layer may have been created.
                fillObjects();
			}
			else
			{
                // Abort transaction
                abortTransaction();

                // A failure without an algorithm message (for example after an exception) adds no
                // extra error entry.
                if (lAlgoErrorString != null) {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
                        lAlgoErrorString);
                }
            }
		}

		#endregion Protected virtual methods
		
		#region Protected methods

        /// <summary>
        /// Display a new layer (ID) and update selection list
        /// </summary>
        /// <param name="theNewLayerIDs">the new layer ids</param>
        /// <param name="theNewObjCreated">all newly created objects</param>
        /// <param name="theRemovedObj">removed objects</param>
        protected void displayNewObjects(IEnumerable<Int32> theNewLayerIDs,
                                            IList<Int32> theNewObjCreated,
                                            IList<Int32> theRemovedObj)
        {
            // The result layer IDs lead the list, so listeners get them even when no errors were
            // created.
            List<Int32> lAllNewObjects = new List<Int32>(theNewLayerIDs);
            // Inform UI about new selected objects
            if (theNewObjCreated != null && theNewObjCreated.Count > 0) {
                String lMsg = String.Format(
		            TranslationController.tr("MSG_ERRORS_FOUND_IN_ALGORITHM_RESULT", "OperationRuleCheck"),
		            theNewObjCreated.Count);
				UILogicController.MessageController.AddMessage(MSG_TYPE.LINK, lMsg, theNewObjCreated);
                lAllNewObjects.AddRange(theNewObjCreated);
            } else {
				String lMsg = TranslationController.tr("MSG_ALGORITHM_DETECTS_NO_ANY_ERRORS","OperationRuleCheck");
				UILogicController.MessageController.AddMessage(MSG_TYPE.LINK, lMsg);
            }
            
            // Remove all deleted objects, only once
            if (theRemovedObj != null && theRemovedObj.Count > 0) {
                // Removed objects are erased once here, not per layer.
                UILogicController.DisplayController.EraseObjects(theRemovedObj);
            }

            // Notify global document changes
            if (NewObjectsCreated != null)
            {
                NewObjectsCreated(this, new ObjectCollectionEventArgs(lAllNewObjects));
            }
		}

        /// <summary>
        /// Called when the selection changed
        /// </summary>
		public override void SelectionChanged()
		{
			IList<Int32> lFiltereds = filterSelected();

            FormDesignRuleCheck lForm = OperationView as FormDesignRuleCheck;
			IDocument lDocument = UILogicController.Document;

            // If the user has manual selected some objects
            if (OperationUtilities.GetObjectID(lForm.SourceObject) < BaseModel.InvalidID ||
                OperationUtilities.GetObjectID(lForm.AdditionalSourceObject) < BaseModel.InvalidID)
            {
                // Selected objects
                Boolean isAdditional = lForm.IsInterMinSpacing && lForm.IsAdditionalSourceChecked;
                if (isAdditional) {
                    myAdditionalSourceObjectList.Clear();
                } else {
                    mySourceObjectList.Clear();
                }
                foreach (Int32 lObj in lFiltereds) {
                    if (isAdditional) {
                        myAdditionalSourceObjectList.Add(lObj);
                    } else {
                        mySourceObjectList.Add(lObj);
                    }
                }
            }
		}


		#endregion Protected methods
		
		#region Private methods

        /// <summary>
        /// Fills all objects to choose
        /// </summary>
        private void fillObjects()
		{
			FormDesignRuleCheck lViewController = OperationView as FormDesignRuleCheck;

			// Get a list of all layers in a docuement
			IList<BaseDescriptorObject> lLayersList = OperationUtilities.GetDocumentSortedLayers(true);

			// Convert it to an array and insert a "create new layer" entry
			BaseDescriptorObject[] lNeLayerList = new BaseDescriptorObject[lLayersList.Count + 1];

			// -100 marks the synthetic first entry; getResultLayer treats any negative non-invalid
			// ID as a request for a new layer.
			lNeLayerList[0] = new BaseDescriptorObject(-100,
                			TranslationController.tr("IT_CREATE_NEW_LAYER", "OperationRuleCheck"));
			// Real layers start at index 1, behind the synthetic entry.
			lLayersList.CopyTo(lNeLayerList, 1);

			// Init the layer combobox
			lViewController.InitLayerResult(lNeLayerList);


			// Convert it to an array and insert a "selected objects" entry
			BaseDescriptorObject[] lSourceObjectList = new BaseDescriptorObject[lLayersList.Count + 1];

			// Same -100 marker, read as "use selected objects" by onViewApply and
			// SelectionChanged.
			lSourceObjectList[0] = new BaseDescriptorObject(-100,
                			TranslationController.tr("IT_SELECTED_OBJECTS", "OperationRuleCheck"));
			lLayersList.CopyTo(lSourceObjectList, 1);

			// Init the source object combobox
			lViewController.InitSourceObjects(lSourceObjectList);
		}
			
		/// <summary>
		/// Copy an object to a new created layer on demand
		/// </summary>
		/// <param name="theResLayerObject">result layer object</param>
		/// <param name="theNewLayerName">new layer name</param>
		/// <returns>Id of the new or the existing layer</returns>
		protected Int32 getResultLayer(Object theResLayerObject, String theNewLayerName)
		{
			// Get object id
			Int32 lSrcObjID = OperationUtilities.GetObjectID(theResLayerObject);
            if (lSrcObjID == BaseModel.InvalidID)
            {
                return BaseModel.InvalidID;
            }
            // Zero and positive IDs are taken as existing layers.
            if (lSrcObjID >= 0)
            {
                return lSrcObjID;
            }
            // Create new layer
            lSrcObjID = myLayerModel.CreateNewLayer(theNewLayerName);
            // The new layer is drawn in thin-line mode.
            myLayerModel.SetVisuMode(lSrcObjID, LayerModel.VM_THINLINE);
            if (NewObjectsCreated != null)
            {
                // Listeners learn of the new layer at once, before the check fills it.
                NewObjectsCreated(this, new ObjectCollectionEventArgs(new int[] { lSrcObjID }));
            }
            return lSrcObjID;
		}

		/// <summary>
		/// View controller changed the current object source - switch selection
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">argument</param>
		private void onCurrentSoureSelectionChanged(object sender, EventArgs e)
		{
			FormDesignRuleCheck lForm = OperationView as FormDesignRuleCheck;
			// Switching sources shows the stored selection of the now active list, but only when
			// that list is selection-based.
			if (lForm.IsInterMinSpacing) {
                if (!lForm.IsAdditionalSourceChecked
                    && OperationUtilities.GetObjectID(lForm.SourceObject) < BaseModel.InvalidID)
				{
					UILogicController.SelectionController.SetSelected(mySourceObjectList);
				}
                else if (lForm.IsAdditionalSourceChecked
                    && OperationUtilities.GetObjectID(lForm.AdditionalSourceObject) < BaseModel.InvalidID)
                {
					UILogicController.SelectionController.SetSelected(myAdditionalSourceObjectList);
                }
			} else {
				// With inter spacing off, any selection shown for the sources is cleared.
				UILogicController.SelectionController.ClearSelected();
			}
		}

		/// <summary>
		/// Filters the selected objects
		/// </summary>
		/// <returns>Selected objects list</returns>
		private IList<Int32> filterSelected()
		{
			List<Int32> theFilteredSelected = new List<Int32>();

			IDictionary<ObjectType, IList<Int32>> lSortedSelected = UILogicController.SelectionController.SelectedByTypes();

			if (lSortedSelected != null && lSortedSelected.Count > 0)
			{
				// Output is ordered by type, pads first then tracks, not by selection order.
				foreach (ObjectType lType in myTypes)
				{
					if (lSortedSelected.ContainsKey(lType))
					{
						theFilteredSelected.AddRange(lSortedSelected[lType]);
					}
				}
			}

			return theFilteredSelected;
		}
		#endregion Private methods
}
}
