/*
 * Runs a spacing and width check over pads and tracks, and writes what it finds to a result layer,
 * driven by the FormDesignRuleCheck view. The form's combo boxes pick the source objects, an
 * optional additional source for inter-object spacing, and the result layer. A source can be a
 * single object ID or, through the selection entry, the IDs that SelectionChanged gathers into the
 * two lists. onViewApply checks the inputs, runs DesignRuleCheckModel inside a transaction, and
 * commits only when the model reports results. It then shows the new objects and rebuilds the
 * combo lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using EventArgs = System.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
	
	/// <summary>
	/// Check spacing and widthes.  
	/// </summary>
	internal partial class OperationDesignRuleCheck : OperationTransaction, IObjectsCreator
	{		
		/// <summary>
		/// Sentinel IDs for combo entries that are not real objects or layers: nothing chosen,
		/// create a new result layer, and use the current selection. Real object and layer IDs are
		/// positive.
		/// </summary>
		private const int ID_NONE = -1;
		private const int ID_LAYER_NEW = -3;
		private const int ID_SELECTION = -4;

		/// <summary>
		/// filterSelected takes only these types from the viewer selection, in this order.
		/// </summary>
		private readonly ObjectType[] myTypes = new ObjectType[] { ObjectType.Pad, ObjectType.Track };
		private readonly LayerModel myLayerModel;
		private readonly DesignRuleCheckModel myRuleCheckModel;
		/// <summary>
		/// These lists hold object IDs when the matching combo is set to the selection entry.
		/// onViewApply replaces their contents with a single ID when a positive ID is chosen.
		/// </summary>
		private readonly List<int> mySourceObjectList = new List<int>();
		private readonly List<int> myAdditionalSourceObjectList = new List<int>();

		/// <summary>
		/// The view is created first, because the next line attaches the handler to it. Both models
		/// start on the current document and are rebound whenever DocumentSet fires.
		/// </summary>
		public OperationDesignRuleCheck()
			: base((int)OperationID2DBase.DesignRuleCheck)
		{
			OperationView = new FormDesignRuleCheck();
			(OperationView as FormDesignRuleCheck).SelectionSourceObjectChanged += onCurrentSoureSelectionChanged;
			OccDocument aDocument = UILogicController.Document as OccDocument;
			myLayerModel = new LayerModel(aDocument);
			myRuleCheckModel = new DesignRuleCheckModel(aDocument);
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		public event EventHandler<Core.IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated;
		
		/// <summary>
		/// Null args, or a document that is not an OccDocument, leaves both models with no
		/// document.
		/// </summary>
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{			
			OccDocument aDoc = null;			
			if (args != null) 
			{
				aDoc = args.Document as OccDocument;
			} 
			myLayerModel.Document = aDoc;
			myRuleCheckModel.Document = aDoc;
		}
						
		#region Interface from OperationController
		
		/// <summary>
		/// The combos are filled before SelectionChanged reads the form's chosen IDs, so a
		/// selection made before the operation started is captured.
		/// </summary>
		protected override void startOperation()
		{
			mySourceObjectList.Clear();
			myAdditionalSourceObjectList.Clear();
			
			fillObjects();	
			SelectionChanged();	
			OperationView.ShowView(UILogicController.MainFrame);
		}
		
		protected override void stopOperation()
		{
			mySourceObjectList.Clear();
			myAdditionalSourceObjectList.Clear();			
			// Clearing the viewer selection here undoes the highlight that
			// onCurrentSoureSelectionChanged may have set.
			UILogicController.SelectionController.ClearSelected();
		}
		
		/// <summary>
		/// Each validation failure posts a message and returns before any transaction is opened.
		/// </summary>
		protected override void onViewApply(object sender, EventArgs e)
		{
			if (UILogicController.ExtendedAPI)
				return;

			FormDesignRuleCheck aFormRuleCheck = OperationView as FormDesignRuleCheck;
			IDocument aDocument = UILogicController.Document;
			IMessageController messageController = UILogicController.MessageController;
			
			int aSourceID;
			int anAdditionalSourceID;
			double aMinSpacing;
			
			int aLayerResultID = ID_NONE;
			string aProtocolMsg = null;
			bool hasResultLayers = false;
			
			IList<int> newObjectsCreated  = null, oldObjectsRemoved = null;

			if ((null == aFormRuleCheck) || (null == aDocument))
			{
				messageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr("NoDocument", "OperationDesignRuleCheck"));
				return;
			}

			aSourceID = aFormRuleCheck.SourceObjectID;
			if (aSourceID == ID_NONE)
			{
				messageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("CheckSpecifySource", "OperationDesignRuleCheck"));	
				return;					
			}

			// A positive ID means one explicit object. Any other value other than ID_NONE relies
			// on the list that SelectionChanged filled, which must not be empty.
			if (aSourceID > 0)
			{
				mySourceObjectList.Clear();
				mySourceObjectList.Add(aSourceID);
			}
			else if (mySourceObjectList.Count < 1)
			{
				messageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("CheckEmptySourceSelection", "OperationDesignRuleCheck"));	
				return;
			}

			// The additional source applies only to inter-object spacing. Otherwise its list is
			// emptied, so the model gets an empty second list.
			if (aFormRuleCheck.IsInterMinSpacing)
			{
				anAdditionalSourceID = aFormRuleCheck.AdditionalSourceObjectID;
				if (anAdditionalSourceID > 0)
				{
					myAdditionalSourceObjectList.Clear();
					myAdditionalSourceObjectList.Add(anAdditionalSourceID);
				}
				else if ((anAdditionalSourceID < 0) && (myAdditionalSourceObjectList.Count < 1))
				{
					messageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("CheckSpecifyAdditionalSource", "OperationDesignRuleCheck"));	
					return;												
				}
			}
			else
			{
				myAdditionalSourceObjectList.Clear();
			}
		
			// For the new-layer entry, this creates the layer before the transaction is opened
			// below.
			aLayerResultID = getResultLayer(aFormRuleCheck.LayerResultID, "DesignRuleCheck");
			if (aLayerResultID == ID_NONE)
			{
				messageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("CheckSpecifyResultLayer", "OperationDesignRuleCheck"));
				return;
			}

			aMinSpacing = (double)aFormRuleCheck.Width;

			// A transaction left open is aborted first, so that the check's changes form a single
			// transaction.
			if (hasOpenTransaction())
			{
				abortTransaction();
			}
			openTransaction();

			IProgressable progress = UILogicController.Progressable;
			// Two steps, set to the first, so the progress shows as half done while the check
			// runs.
			progress.Reset("CheckRunning", 2);
			progress.SetValue(1);
			try
			{
				aFormRuleCheck.IsRunning(true);
				hasResultLayers =
					myRuleCheckModel.DesignRuleCheck(mySourceObjectList, myAdditionalSourceObjectList, aLayerResultID, aMinSpacing,
					out newObjectsCreated, out oldObjectsRemoved);
				// This line is skipped when the check throws; the catch path resets the running
				// state in that case.
				aFormRuleCheck.IsRunning(false);
				aProtocolMsg = myRuleCheckModel.ErrorMessage;
			}
			catch (Exception ex)
			{
				messageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("RuleCheckFailed", "OperationDesignRuleCheck"), ex);
				hasResultLayers = false;
				aFormRuleCheck.IsRunning(false);
			}
			
			progress.Reset();
				
			// Committing needs the model to report result layers. Otherwise the changes are rolled
			// back, and only the model's protocol message, if any, is shown.
			if (  hasResultLayers)
			{
				commitTransaction();
				displayNewObjects(new int[] { aLayerResultID }, newObjectsCreated, oldObjectsRemoved);
				fillObjects();
			}
			else
			{
				abortTransaction();
				if (null != aProtocolMsg)
				{
					messageController.AddMessage(MSG_TYPE.MSG_INFO, aProtocolMsg);
				}
			}			
		}
		
		/// <summary>
		/// Reports how many objects the check created, erases the removed objects from the display,
		/// and raises NewObjectsCreated. The event carries the result layer IDs followed by the
		/// created object IDs.
		/// </summary>
		protected void displayNewObjects(IEnumerable<int> theNewLayerIDs, IList<int> theNewObjCreated, IList<int> theRemovedObj)
		{
			if (UILogicController.ExtendedAPI)
				return;

			List<int> aChangedObjs = new List<int>(theNewLayerIDs);
			if ((null != theNewObjCreated) && (theNewObjCreated.Count > 0))
			{
				string aMessage = TranslationController.format("OperationDesignRuleCheck", "FormatCheckOrError", new object[] {theNewObjCreated.Count});
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_SUCCESS,	aMessage, theNewObjCreated);

				aChangedObjs.AddRange(theNewObjCreated);
			}
			else
			{
				string aMessage = TranslationController.tr("CheckError", "OperationDesignRuleCheck");
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_SUCCESS, aMessage);			
			}
			
			if ((null != theRemovedObj) && (theRemovedObj.Count > 0))
			{
				UILogicController.DisplayController.EraseObjects(theRemovedObj);
			}
			
			if (null != NewObjectsCreated)
				NewObjectsCreated(this, new ObjectCollectionEventArgs(aChangedObjs));
			
		}
		#endregion

		#region OperationController Implementation
		
		/// <summary>
		/// Acts only while one of the source combos is on the selection entry. The target is the
		/// additional list when inter-spacing is on and its field is active, and the main list
		/// otherwise. The target is replaced wholesale by the filtered selection.
		/// </summary>
		public override void SelectionChanged()
		{
			if (UILogicController.ExtendedAPI)
				return;

			IList<int> aSelectedIdxs = filterSelected();
			IList<int> aTargetIdxs = null;
			FormDesignRuleCheck aFormRuleCheck = OperationView as FormDesignRuleCheck;
			
			if ((aFormRuleCheck.SourceObjectID != ID_SELECTION) && (aFormRuleCheck.AdditionalSourceObjectID != ID_SELECTION))
				return;

			aTargetIdxs = mySourceObjectList;
			if (aFormRuleCheck.IsInterMinSpacing && aFormRuleCheck.IsAdditionalSourceChecked)
			{
				aTargetIdxs = myAdditionalSourceObjectList;
			}

			aTargetIdxs.Clear();
			foreach (int aObjIndex in aSelectedIdxs) {
			    aTargetIdxs.Add(aObjIndex);
			}
		}
		
		/// <summary>
		/// Highlights the stored list of the field that is now active, so the viewer shows what
		/// that field holds. With inter-spacing off, the viewer selection is cleared instead.
		/// </summary>
		void onCurrentSoureSelectionChanged(object sender, EventArgs e)
		{				
			FormDesignRuleCheck aFormRuleCheck = OperationView as FormDesignRuleCheck;
			if (aFormRuleCheck.IsInterMinSpacing)
			{					
				if (aFormRuleCheck.IsAdditionalSourceChecked)
				{
					if (aFormRuleCheck.AdditionalSourceObjectID == ID_SELECTION)
					{
						UILogicController.SelectionController.SetSelected(myAdditionalSourceObjectList);								
					}
				}
				else if (aFormRuleCheck.SourceObjectID == ID_SELECTION)
				{
					UILogicController.SelectionController.SetSelected(mySourceObjectList);																
				}
			}
			else
			{
				UILogicController.SelectionController.ClearSelected();
			}
		}
		
		/// <summary>
		/// Example: a selection of 2 pads, 3 tracks and 4 objects of another type gives 5 IDs, pads
		/// first. An empty or null selection gives an empty list.
		/// </summary>
		private IList<int> filterSelected() 
		{
		
			List<int> anChoosenIdxs = new List<int>();
			
			IDictionary<ObjectType, IList<int>> aSelectedByTypes = UILogicController.SelectionController.SelectedByTypes();
			if (null != aSelectedByTypes && (aSelectedByTypes.Count > 0))
			{
				foreach (ObjectType aType in myTypes)
				{
					if (aSelectedByTypes.ContainsKey(aType))
					{
						anChoosenIdxs.AddRange(aSelectedByTypes[aType]);
					}
				}
			}
			
			return anChoosenIdxs;
			
		}
		
		#endregion		
		
		#region explorer fills
		/// <summary>
		/// Builds the two combo lists. Each one has its special entry at index 0, followed by the
		/// sorted document layers copied from index 1.
		/// </summary>
		private void fillObjects()
		{
			FormDesignRuleCheck aFormRuleCheck = OperationView as FormDesignRuleCheck;
			if (UILogicController.ExtendedAPI)
			{
				return;
			}

			IList<BaseDescriptorObject> aSortedLayers = OperationUtilities.GetDocumentSortedLayers(true);
			BaseDescriptorObject [] init = new BaseDescriptorObject[aSortedLayers.Count + 1];
			init[0] = new BaseDescriptorObject(ID_LAYER_NEW, TranslationController.tr("LayerNew", "OperationDesignRuleCheck"));			
			
			aSortedLayers.CopyTo(init, 1);
			aFormRuleCheck.InitLayerResult(init);
			
			init = new BaseDescriptorObject[aSortedLayers.Count + 1];
			
			init[0] = new BaseDescriptorObject(ID_SELECTION, TranslationController.tr("SelectionArea", "OperationDesignRuleCheck"));	
			aSortedLayers.CopyTo(init, 1);
			aFormRuleCheck.InitSourceObjects(init);
			
		}
		
		#endregion
		
		
		#region Helpers
		/// <summary>
		/// Example: theID equal to ID_LAYER_NEW creates a layer with the given name, draws it in
		/// thin-line mode and announces it through NewObjectsCreated. Any other ID is returned
		/// unchanged, including ID_NONE, which the caller rejects.
		/// </summary>
		protected int getResultLayer(int theID, string theNewLayerName)
		{
			int aResultLayerID = theID;
						
			if(aResultLayerID == ID_LAYER_NEW)
			{
				aResultLayerID = myLayerModel.CreateNewLayer(theNewLayerName);
				
				myLayerModel.SetVisuMode(aResultLayerID, LayerModel.VM_THINLINE); 
				
				if (null != NewObjectsCreated)
				{
					NewObjectsCreated(this, new Core.IContracts.EventArgs.ObjectCollectionEventArgs(new int[] { aResultLayerID }));
				}
			}
			
			return aResultLayerID;
		}
		
		#endregion

	}
}
