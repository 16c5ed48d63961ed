/*
 * Drives the dispensing operation. It fills the dispensing dialog with dispensing tools, source
 * choices and stored pad parameters. On apply it builds a DispenseParameter from the dialog and
 * runs DispensingAlgo inside a document transaction. startOperation calls initDialog before
 * showing the view. onViewApply optionally deletes the earlier Dispense toolpath group and runs
 * the algorithm, then either commits and displays the result, or aborts and redisplays what it
 * collected for deletion. After a successful apply the pad parameters go to preferences and
 * initDialog runs again, so the dialog reflects the current layers and stored values.
 */
#region Using directives

using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;

#endregion

namespace GALDELIO.Pritalio.UI
{
	internal sealed partial class OperationDispense : OperationMillingBase
	{
		#region ... constants

		private const int MN_GEOM_DISPENSE = 1066;
		/// <summary>
		/// Preference key read by initDialog for the tolerance shown in the dialog.
		/// </summary>
		private const int PR_TOPO_TOLERANCE = 48;
		// the source choices as the base's getSourceObjects reads them (layers of the technology, all layers, the selection)
		private const int SOLDER_PASTE = -5;
		private const int SELECTION_ALL_LAYERS = -2;
		private const int SELECTION_CURRENT = -4;

		#endregion

		#region ... Construction

		public OperationDispense()
			: base(MN_GEOM_DISPENSE)
		{			
			// AlgoModel must hold a DispensingAlgo: dispensingAlgo() casts it back with as, and
			// onViewApply also reads its ErrorMessage.
			AlgoModel = new DispensingAlgo(UILogicController.Document as OccDocument);
			OperationView = new FormDispensing();
		}
		
		#endregion
		
		#region ... Implementation
		
		private DispensingAlgo dispensingAlgo()
		{
			// Returns null if AlgoModel holds anything other than a DispensingAlgo.
			return AlgoModel as DispensingAlgo;
		}
		
		#endregion
		
		#region ... Overrides

		/// <summary>
		/// Starts the operation.
		/// </summary>
		protected override void startOperation()
		{
			// The dialog is filled before it is shown, so the first display already has tools,
			// sources and pad parameters.
			initDialog();
			
			OperationView.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// Inits the dialog.
		/// </summary>
		private void initDialog()
		{
			FormDispensing dialog = OperationView as FormDispensing;
			PreferencesController p = UILogicController.PreferencesController;

			// Tolerance is read from preferences on every call, and the two flags are reset to
			// removing existing dispense paths and no smoothing.
			dialog.Tolerance = p.GetDoubleValue(null, PR_TOPO_TOLERANCE);
			dialog.IsRemoveExisting = true;
			dialog.IsSmooth = false;

			IList<ToolClass> tools = new List<ToolClass>();

			// Only library tools of the dispensing tool type are offered; ToolModel turns them
			// into descriptor objects for the dialog.
			foreach (ToolClass t in OperationTools.LibraryTools)
			{
				if (t.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.DispensingTool)
				{
					tools.Add(t);
				}
			}

			IList<GALDELIO.Core.OCC.Common.ToolDescriptorObject> padTools = ToolModel.Tools(tools);
			GALDELIO.Core.OCC.Common.ToolDescriptorObject[] toolObjectList = null;

			// If no tool descriptors result, InitToolObjects receives null rather than an empty
			// array.
			if (padTools != null && padTools.Count > 0)
			{
				toolObjectList = new GALDELIO.Core.OCC.Common.ToolDescriptorObject[padTools.Count];
				padTools.CopyTo(toolObjectList, 0);
			}

			dialog.InitToolObjects(toolObjectList);

			IList<GALDELIO.Core.OCC.Common.BaseDescriptorObject> sourceObjects = new List<GALDELIO.Core.OCC.Common.BaseDescriptorObject>();

			foreach (int id in UILogicController.Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.Layer))
			{
				sourceObjects.Add(new GALDELIO.Core.OCC.Common.BaseDescriptorObject(id, TranslationController.tr("IT_PREFIX_LAYER", this)
					 + " \"" + UILogicController.Document.GetObjectName(id) + "\""));
			}

			// Three fixed entries with negative IDs fill slots 0 to 2 and the layers follow from
			// slot 3, so two layers give an array of five entries; onViewApply hands the chosen ID
			// to getSourceObjects, which resolves these negative IDs.
			GALDELIO.Core.OCC.Common.BaseDescriptorObject[] sourceObjectList = new GALDELIO.Core.OCC.Common.BaseDescriptorObject[sourceObjects.Count + 3];
			sourceObjectList[0] = new GALDELIO.Core.OCC.Common.BaseDescriptorObject(SOLDER_PASTE, TranslationController.tr("IT_DISPENSING_LAYER", this));
			sourceObjectList[1] = new GALDELIO.Core.OCC.Common.BaseDescriptorObject(SELECTION_ALL_LAYERS, TranslationController.tr("IT_ALL_LAYERS", this));
			sourceObjectList[2] = new GALDELIO.Core.OCC.Common.BaseDescriptorObject(
											SELECTION_CURRENT, TranslationController.tr("IT_CURRENT_SELECTION", this));
			sourceObjects.CopyTo(sourceObjectList, 3);
			// The dialog takes the Utility descriptor type, so each Common descriptor is copied
			// over by ID and name.
			dialog.InitSourceObjects(Array.ConvertAll(sourceObjectList, o => new GALDELIO.Core.Utility.BaseDescriptorObject(o.ID, o.Name)));
			dialog.ReadPadParameters(UILogicController.PreferencesController);
		}

		/// <summary>
		/// Called when [view apply].
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			FormDispensing dlg = OperationView as FormDispensing;
			IDocument document = UILogicController.Document;
			IMessageController out_msg = UILogicController.MessageController;

			if (null == dlg || null == document)
			{
				out_msg.AddMessage(MSG_TYPE.ERR_MESSAGE,
					TranslationController.tr("MSG_FAILED_TO_START_CONTOUR_ROUTING_ALGORITHM", this));

				return;
			}
			
			DispenseParameter pars = new DispenseParameter();
			// The chosen source ID is resolved to object IDs, with the solder paste technology
			// descriptor used for the technology-layer choice.
			pars.SourceObjectIDs = getSourceObjects(document, dlg.SourceObjectID, LayerModel.TD_SOLDER_PASTE);
			
			// With nothing to dispense the operation warns and aborts before any transaction is
			// opened here.
			if (pars.SourceObjectIDs == null || pars.SourceObjectIDs.Count == 0)
			{
				out_msg.AddMessage(MSG_TYPE.WARNING,
					TranslationController.tr("MSG_DISPENSING_PARAMETERS_CHECK_NO_SOURCE_OBJECTS", this));

				abortTransaction();
				
				return;
			}

			pars.Parameters = dlg.GetPadParameters();
			pars.Tolerance = dlg.Tolerance;
			pars.Strategy = dlg.FillingStrategy;

			pars.IsInside = dlg.IsInside;
			pars.IsRemoveExisting = dlg.IsRemoveExisting;
			pars.IsSmooth = dlg.IsSmooth;

			string errMessage = null;
			AlgoResult result = AlgoResult.AlgorithmFailure;
			
			Profiler profiler;
			ProfilingController.Instance.CreateProfilerByName("Dispensing", out profiler);
			profiler.StartMeasurement();

			// A transaction still open from an earlier apply is aborted first, so this run works
			// in a transaction of its own.
			if (hasOpenTransaction())
			{
				abortTransaction();
			}

			openTransaction();

			int newObjectID = BaseModel.InvalidID;
			IList<int> errorObjects = null;
			IList<int> cleanUpObjects = null;

			try
			{
				// Delete if the flag is set.
				if (pars.IsRemoveExisting)
				{
					// Earlier Dispense group objects are deleted inside the new transaction,
					// together with the new result; if deletion fails the transaction is aborted
					// and nothing is dispensed.
					cleanUpObjects = getObjectsOfGroup(ToolpathGroup.Dispense);

					if (!deleteObjectsOfGroup(cleanUpObjects))
					{
						abortTransaction();
						return;
					}
				}

				// PerformDispensing writes the new object's ID into newObjectID and returns the
				// objects it reports as errors in errorObjects.
				result = dispensingAlgo().PerformDispensing(ref newObjectID, pars, out errorObjects);
				errMessage = AlgoModel.ErrorMessage;
			}
			catch (Exception e)
			{
				// An exception becomes InternalError; errMessage stays null, so only the exception
				// message is reported.
				result = AlgoResult.InternalError;

				UILogicController.MessageController.AddMessage(MSG_TYPE.ERR_MESSAGE,
					TranslationController.tr("MSG_DISPENSING_FAILED_EXCEPTION_IN_THE_ALGORITHM", this), e);
			}
			
			// The progress display is reset on both the success and the failure path.
			UILogicController.Progressable.Reset();

			if (AlgoResult.Success == result)
			{
				// Objects reported as errors are erased from the display, but the result is still
				// displayed and committed.
				if (errorObjects != null && errorObjects.Count > 0)
				{
					UILogicController.DisplayController.EraseObjects(errorObjects);
				}
				
				displayNewObjects(newObjectID, profiler);
				commitTransaction();

				dlg.SavePadParameters(UILogicController.PreferencesController);
				// The dialog is rebuilt after saving, so the stored pad parameters and the current
				// layer list are read back into it.
				initDialog();
			}
			else
			{
				if (!String.IsNullOrEmpty(errMessage))
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERR_MESSAGE, errMessage);
				}

				abortTransaction();

				// If earlier dispense objects were collected for deletion, they are passed to
				// DisplayNewObjects after the abort so they are drawn again.
				if (cleanUpObjects != null)
				{
					Dictionary<int, ObjectType> objectTypeMap;
					Dictionary<ObjectType, IList<int>> objectType2Ids;

					ObjectsUtilities.SortObjectsByType(UILogicController.Document, cleanUpObjects, out objectTypeMap, out objectType2Ids);
					UILogicController.InstanceRP.DisplayNewObjects(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(cleanUpObjects));
				}
			}
		}
		
		/// <summary>
		/// Determines whether the specified object type is source object type.
		/// </summary>
		/// <param name="t">The object type.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object type is source object type; otherwise, <c>false</c>.
		/// </returns>
		protected override bool isSourceObjectType(ObjectType t)
		{
			// Only flashes and layers count as source objects for this operation.
			return t == ObjectType.Flash || t == ObjectType.Layer;
		}

		#endregion
	}
}
