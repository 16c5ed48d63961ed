using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.OCC.Common;
using EventArgs = System.EventArgs;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using GALDELIO.CPro2DBase.OCC.Algo;


namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// 2D operation with geometry as base
	/// </summary>
	public partial class OperationGeomBase : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		/// <summary>
		/// The phase, tool and kind of one toolpath that the created geometry gets.
		/// </summary>
		protected class ToolpathParams
		{
			public int PhaseID;
			public ToolClass Tool;
			public ToolpathType Type;
		}

		private IList<ToolpathEntry> myToolpaths;
		private List<int> myCreatedGeomIDs;
		private int myCreatedLayerID;
		private int myCurrentLayerID;
		private ViewUpdateMode mySavedMode;
		private enViewMode myInitialViewMode;
		private int myLineWidth;
		protected bool myFirstClick;
		protected GeomBuildModel myModel;
		protected ApertureListModel myApertureListModel;
		protected ToolpathModelExt myToolpathModel;
		protected LayerModel myLayerModel;
		protected IList<int> myTempObjList;
		protected IList<ApertureType> myApertureFilter;
		protected KeyEventHandler myKeyDownHandler;
		protected bool myMainFrameKeyPreview;
		protected EventHandler<ClickEventArgs> myPointClickedHandler;
		protected EventHandler<ClickEventArgs> myPointMovedHandler;

		public System.Drawing.Color BuildColor;
		public System.Drawing.Color ObjectColor;
		public CreationType CreationMode;
		public CreationObjectType ObjectTypeToCreate;

		/// <summary>
		/// presets of the next start, shared by all geometry operations
		/// </summary>
		public static BaseDescriptorObject ObjectLayer;
		public static IList<BaseDescriptorObject> SourceLayers;
		public static IList<ToolClass> ListTools;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="theOperationID">the operation id</param>
		public OperationGeomBase(int theOperationID)
			: base(theOperationID)
		{
			OccDocument anOccDoc = UILogicController.Document as OccDocument;

			myCreatedLayerID = -1;
			myCurrentLayerID = -1;
			LineWidth = 1;
			myModel = new GeomBuildModel(anOccDoc);
			myApertureListModel = new ApertureListModel(anOccDoc, string.Empty);
			myToolpathModel = new ToolpathModelExt(anOccDoc);
			myLayerModel = new LayerModel(anOccDoc);
			myToolpaths = new List<ToolpathEntry>();
			myCreatedGeomIDs = new List<int>();
			myTempObjList = new List<int>();
			myFirstClick = true;
			UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(OnDocumentSet);
			myKeyDownHandler = new KeyEventHandler(onKeyDown);
			myPointClickedHandler = new EventHandler<ClickEventArgs>(onPointClick);
			myPointMovedHandler = new EventHandler<ClickEventArgs>(onPointMoved);
			BuildColor = System.Drawing.Color.LightGreen;
			ObjectColor = System.Drawing.Color.LightYellow;
			CreationMode = CreationType.Multiple;
			ObjectTypeToCreate = CreationObjectType.Geometry;
		}

		/// <summary>
		/// thickness of geometry
		/// </summary>
		public int LineWidth
		{
			get
			{
				return myLineWidth;
			}

			set
			{
				// Values of zero or below are stored as 1, so the stored width is never below 1.
				// For example, setting -3 stores 1.
				myLineWidth = value > 0 ? value : 1;
			}
		}

		/// <summary>
		/// raised, when objects are created
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

		/// <summary>
		/// raised, when objects are modified
		/// </summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
		
		/// <summary>
		/// event method when the document is set -> layer model and 
		/// toolpath model have to know the document as well
		/// </summary>
		/// <param name="theSender">the sender of the event</param>
		/// <param name="theArgs">the event arguments</param>
		private void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
		{
			// A null argument or a document that is not an OccDocument leaves this null, and null
			// is passed to all four models, which detaches them from the previous document.
			OccDocument	anOccDoc = null;

			if (theArgs != null)
			{
				anOccDoc = theArgs.Document as OccDocument;
			}

			myModel.Document = anOccDoc;
			myApertureListModel.Document = anOccDoc;
			myToolpathModel.Document = anOccDoc;
			myLayerModel.Document = anOccDoc;
		}

		/// <summary>
		/// Checks, whether a layer exists.
		/// </summary>
		/// <returns>true - if all necessary entities exist</returns>
		public override bool IsReadyToStart()
		{
			if (ObjectLayer != null)
			{
				// An ID of -1 means the layer is not created yet. The operation can only start
				// then if the controller has a current layer to fall back on.
				if (ObjectLayer.ID == -1)
				{
					if (UILogicController.Instance.GetCurrentObject(ObjectType.Layer) == -1)
					{
						MessageBox.Show(UILogicController.MainFrame, TranslationController.tr("Core.UI.Common.strAttentionMustBeLayerForFunction", this), TranslationController.tr("Core.UI.Common.strAttention", this), MessageBoxButtons.OK, MessageBoxIcon.Hand);

						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// returns the toolpath type of the toolpath with the given id
		/// </summary>
		protected ToolpathType GetToolpathType(int theObjectID)
		{
			// Main is returned both for a toolpath of type Main and for an ID that is not in
			// myToolpaths, so callers cannot tell the two cases apart.
			ToolpathType	aType = ToolpathType.Main;

			foreach (ToolpathEntry aToolpathEntry in myToolpaths)
			{
				if (theObjectID == aToolpathEntry.ID)
				{
					aType = aToolpathEntry.Type;
					break;
				}
			}

			return aType;
		}

		/// <summary>
		/// returns true, if the operation can be replaced by another one.
		/// </summary>
		/// <param name="theOtherOperationID2DBase">the requesting operation type</param>
		/// <returns>true, if replacing is possible</returns>
		public override bool CanBeReplaced(int theOtherOperationID2DBase)
		{
			// The int is cast to OperationID2DBase without a range check. Any value not listed
			// below is passed on to the base class.
			OperationID2DBase	anID2DBase= (OperationID2DBase)theOtherOperationID2DBase;

			switch (anID2DBase)
			{
				case OperationID2DBase.CreateOpenPath:
				case OperationID2DBase.CreateClosedPath:
				case OperationID2DBase.CreatePolygon:
				case OperationID2DBase.CreateRectangle:
				case OperationID2DBase.CreateCircle:
				case OperationID2DBase.CreateCirclePath:
				case OperationID2DBase.CreateFlash:
				case OperationID2DBase.DefineText:
				case OperationID2DBase.CreateFiducial:
				case OperationID2DBase.CreateRubout:
				case OperationID2DBase.CreateDrillHole:
				case OperationID2DBase.CreateMillingCurve:
				case OperationID2DBase.SetTopography:
				case OperationID2DBase.CreateCopperPouring:
				case OperationID2DBase.CreatePolygonWithCutouts:
					return true;
			}

			return base.CanBeReplaced(theOtherOperationID2DBase);
		}

		/// <summary>
		/// the main object creation; this method should be overridden by the concrete operation. 
		/// </summary>
		/// <param name="theLayerID">the layer id</param>
		/// <returns>the object id</returns>
		protected virtual int createObject(int theLayerID)
		{
			return -1;
		}
		
		/// <summary>
		/// starts the creation and their UI stuff
		/// </summary>
		protected virtual void startObjectCreation()
		{
			FormCreateGeomBase	aFormCreateGeom;

			// This is reset before the null check, so the next click counts as the first one even
			// when no form exists.
			myFirstClick = true;

			if (OperationView == null)
			{
				return;
			}

			aFormCreateGeom = OperationView as FormCreateGeomBase;
			// InitDefault is called before the visibility test, so a form that is already shown is
			// reset to its defaults but its lists are not refilled.
			aFormCreateGeom.InitDefault();

			if (aFormCreateGeom.Visible)
			{
				return;
			}

			if (ObjectTypeToCreate == CreationObjectType.Geometry)
			{
				// Only the list that belongs to the current creation type is cleared. IDs of the
				// other type remain from earlier runs.
				myCreatedGeomIDs.Clear();
				initGeometryForm();
			}
			else
			{
				myToolpaths.Clear();
				initToolpathForm();
			}

			// The lists are filled before the form is shown, so it never appears with empty
			// comboboxes.
			aFormCreateGeom.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// install usefull eventhandler for this operation
		/// </summary>
		protected virtual void installEventsHandlers()
		{
			FormCreateGeomBase	aForm;

			aForm = OperationView as FormCreateGeomBase;
			if (aForm != null)
			{
				// The phase matters only for toolpath creation, because there the layer list is
				// filtered by phase. See onPhaseChanged.
				aForm.PhaseChanged += new EventHandler(onPhaseChanged);
			}
		}

		/// <summary>
		/// initialises the FormCreateGeom (combobox for apertures, the diameter label and the aperture id)
		/// </summary>
		private void initGeometryForm()
		{
			FormCreateGeomBase							aForm;
			IList<ApertureListDescriptorObject>	anApertureDesList;
			int											anApertureToSelect;

			aForm = OperationView as FormCreateGeomBase;

			// Layers are set first because the geometry branch of setLayers uses SourceLayers or
			// ObjectLayer, not the aperture.
			setLayers();

			// get all apertures according to the aperture filter (app, circle, square, ...)
			anApertureDesList = myModel.GetApertures(myApertureFilter);

			// determine the aperture to select
			anApertureToSelect = UILogicController.Instance.GetCurrentObject(ObjectType.Aperture);

			// if there isn't any aperture -> select the first one
			if (anApertureToSelect == -1)
			{
				if (anApertureDesList.Count > 0)
				{
					// If the list is empty the value stays -1, and -1 is still assigned to both
					// aperture properties below.
					anApertureToSelect = anApertureDesList[0].ID;
				}
			}

			// initialise the aperture combobox
			aForm.InitApertures(anApertureDesList.ToArray());

			// select the aperture in the aperture combobox
			aForm.ApertureID = anApertureToSelect;

			// the path aperture is initialised with the same value
			aForm.PathApertureID = anApertureToSelect;
		}

		/// <summary>
		/// initialises the FormCreateGeom for toolpath creation (phase, layer and tool combobox)
		/// </summary>
		private void initToolpathForm()
		{
			// The phases must be set before the layers, because setLayersForToolpath reads
			// aForm.PhaseID to filter the layers.
			setPhases();
			setLayers();
			setTools();
		}

		/// <summary>
		/// initialises the FormCreateGeom for toolpath creation (phase combobox)
		/// </summary>
		private void setPhases()
		{
			FormCreateGeomBase				aForm;
			IList<BaseDescriptorObject>	aPhaseList;
			int							aPhaseToSelect;

			aForm = OperationView as FormCreateGeomBase;

			aPhaseList = OperationUtilities.GetDocumentSortedPhases(true, true);

			// initialise the phase combobox
			aForm.InitPhases(aPhaseList.ToArray());

			// determine the phase to select
			aPhaseToSelect = UILogicController.Instance.GetCurrentObject(ObjectType.Phase);

			// if there isn't any phase -> select the first one
			if (aPhaseToSelect == -1)
			{
				if (aPhaseList.Count > 0)
				{
					// If the list is empty, -1 is kept and assigned to PhaseID.
					// setLayersForToolpath then offers only the new-layer entry.
					aPhaseToSelect = aPhaseList[0].ID;
				}
			}

			// select the phase in the phase combobox
			aForm.PhaseID = aPhaseToSelect;
		}

		/// <summary>
		/// initialise the source layer control
		/// </summary>
		private void setLayers()
		{
			if (ObjectTypeToCreate == CreationObjectType.Geometry)
			{
				setLayersForGeometry();
			}
			else
			{
				setLayersForToolpath();
			}
		}

		/// <summary>
		/// initialise the tools
		/// </summary>
		private void setTools()
		{
			List<ToolClass>	aToolList;
			FormCreateGeomBase	aForm;
			ToolClass	aSelectedTool;

			aForm = OperationView as FormCreateGeomBase;

			// The selection is read before InitTools replaces the list, and it is restored
			// afterwards, so the user's choice survives a refill.
			aSelectedTool = aForm.Tool;

			if (ListTools != null)
			{
				aToolList = new List<ToolClass>();

				foreach (ToolClass aToolClass in ListTools)
				{
					// Auxiliary tools are left out only when ListTools is set. The library
					// fallback in the else branch is not filtered.
					if (!aToolClass.Type.Equals(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.auxiliary))
					{
						aToolList.Add(aToolClass);
					}

				}
				aForm.InitTools(aToolList.ToArray());
			}
			else
			{
				aForm.InitTools(OperationTools.LibraryTools.ToArray());
			}

			// The previous tool is assigned back even if it is null or no longer in the new list.
			aForm.Tool = aSelectedTool;
		}

		/// <summary>
		/// set the layers of the source layer control and select the current layer
		/// </summary>
		private void setLayersForGeometry()
		{
			FormCreateGeomBase				aForm;
			IList<BaseDescriptorObject>	aLayerList;
			BaseDescriptorObject			aLayerToSelect;
			int							aCurrLayerId;

			aForm = OperationView as FormCreateGeomBase;

			aLayerList = SourceLayers;
			// An empty or null SourceLayers falls back to all document layers. The false argument
			// is passed through as it stands.
			if (aLayerList == null || aLayerList.Count == 0)
			{
				aLayerList = OperationUtilities.GetDocumentSortedLayers(false);
			}

			aLayerToSelect = ObjectLayer;

			// A layer with ID -1 is a placeholder. It is replaced by the controller's current
			// layer only if one exists; otherwise the placeholder itself stays selected.
			if (ObjectLayer == null || ObjectLayer.ID == -1)
			{
				// determine the layer to select
				aCurrLayerId = UILogicController.Instance.GetCurrentObject(ObjectType.Layer);

				if (aCurrLayerId != -1)
				{
					aLayerToSelect = new BaseDescriptorObject(aCurrLayerId, UILogicController.Document.GetObjectName(aCurrLayerId));
				}
			}

			if (aLayerList != null)
			{
				// initialise the layer combobox
				aForm.InitLayers(aLayerList.ToArray());
			}

			if (aLayerToSelect != null)
			{
				// Contains depends on how BaseDescriptorObject defines equality. A layer that is
				// not in the list is added so that it can still be selected.
				if (aLayerList == null || !aLayerList.Contains(aLayerToSelect))
				{
					aForm.AddLayer(aLayerToSelect);
				}

				// select the layer to select
				aForm.LayerID = aLayerToSelect.ID;
			}
		}

		/// <summary>
		/// initialises the layers for toolpath creation
		/// </summary>
		private void setLayersForToolpath()
		{
			FormCreateGeomBase				aForm;
			IList<BaseDescriptorObject>	aLayerList;
			BaseDescriptorObject			aLayerToSelect;
			IList<BaseDescriptorObject>	aCheckList;
			int							aPhaseID;
			
			aForm = OperationView as FormCreateGeomBase;

			aLayerList = OperationUtilities.GetDocumentSortedLayers(false);

			aCheckList = new List<BaseDescriptorObject>();

			if (aLayerList != null)
			{
				// With no phase selected, no document layers are offered.
				if (aForm.PhaseID != -1)
				{
					aPhaseID = aForm.PhaseID;

					foreach (BaseDescriptorObject aLayer in aLayerList)
					{
						// Only layers whose phase matches the selected phase are kept, so the list
						// changes whenever the phase changes.
						if (aPhaseID != myLayerModel.GetPhaseID(aLayer.ID))
						{
							continue;
						}

						aCheckList.Add(aLayer);
					}
				}
			}

			// ID -1 stands for "new layer". It is always offered and always preselected, so
			// toolpath creation defaults to a new layer.
			aLayerToSelect = new BaseDescriptorObject(-1, TranslationController.tr("CPro2DBase.UI.locked.2DModules.strNewLayer", this));

			// This guard only has an effect if BaseDescriptorObject equality treats a document
			// layer as equal to this -1 entry.
			if (!aCheckList.Contains(aLayerToSelect))
			{
				aCheckList.Add(aLayerToSelect);
			}

			aForm.InitLayers(aCheckList.ToArray());

			aForm.LayerID = aLayerToSelect.ID;
		}

		/// <summary>
		/// hook method for concrete operation for ends the object creation 
		/// </summary>
		/// <remarks>
		/// it calls either <see cref="endGeometryObjectCreation()"/> or <see cref="endToolpathObjectCreation()"/>
		/// </remarks>
		protected virtual void endObjectCreation()
		{
			bool	aRes;

			if (ObjectTypeToCreate == CreationObjectType.Geometry)
			{
				aRes = endGeometryObjectCreation();
			}
			else
			{
				aRes = endToolpathObjectCreation();
			}

			// On failure the form stays open and no commit happens, so the user can correct the
			// input and apply again.
			if (aRes)
			{
				if (CreationMode == CreationType.Multiple)
				{
					// In continuous mode the creation is restarted instead of committed, and the
					// operation stays active for the next object.
					startObjectCreation();
				}
				else
				{
					Commit();
				}
			}
		}

		/// <summary>
		/// finish the geometry object creation as general as possible: collect the ids of all created objects - see hook method <see cref="createObject(int)"/>
		/// </summary>
		/// <returns>true - if no error occurrs</returns>
		/// <remarks>
		/// calls <see cref="createObject(int)"/> hook methods
		/// </remarks>
		protected virtual bool endGeometryObjectCreation()
		{
			int				aLayerID;
			int				anObjectID;
			IList<int>		aList;
			IDocument		aDocument;
			IMessageController	aMessageController;
			string			aText;

			// The value -1 is kept when there is no view. It is passed to createObject unchanged.
			aLayerID = -1;
			if (OperationView != null)
			{
				aLayerID = (OperationView as FormCreateGeomBase).LayerID;
			}

			anObjectID = -1;

			aList = new List<int>();

			openTransaction();

			try
			{
				// A layer ID of -2 selects the multi-layer case: one object is created on each ID
				// of the ObjectLayer container. In that case ObjectLayer must be a
				// BaseDescriptorContainerObject, or the cast yields null and the loop throws.
				if (aLayerID != -2)
				{
					anObjectID = createObject(aLayerID);
					if (anObjectID != -1)
					{
						aList.Add(anObjectID);
					}
				}
				else
				{
					foreach (int itemID in (ObjectLayer as BaseDescriptorContainerObject).IDs)
					{
						// Failures on single layers are skipped. Success below is judged only by
						// the object ID from the last layer tried.
						anObjectID = createObject(itemID);

						if (anObjectID == -1)
						{
							continue;
						}

						aList.Add(anObjectID);
					}
				}
			}
			catch (Exception error)
			{
				// After an exception the transaction is aborted here and the creation ends as
				// failed.
				abortTransaction();

				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("CPro2DBase.UI.locked.2DModules.strErrorInOperation", this), error);

				return false;
			}

			aMessageController = UILogicController.MessageController;

			// In the multi-layer case a failure on the last layer rejects the whole run, even if
			// earlier layers produced objects.
			if (anObjectID == -1)
			{
				abortTransaction();

				if (myModel.ErrorMessage != null)
				{
					aMessageController.AddMessage(MSG_TYPE.MSG_BAD, myModel.ErrorMessage);
				}
				else
				{
					aMessageController.AddMessage(MSG_TYPE.MSG_BAD, string.Format("{0}: {1}", OperationUtilities.CurrentOperationName, TranslationController.tr("CPro2DBase.UI.locked.2DModules.strNoObjectCreated", this)));
				}

				return false;
			}

			// Temporaries are cleared, events are raised and the IDs are recorded before the
			// commit, while the transaction is still open.
			clearTemporaries();

			raiseNewObjectCreated(aList);

			myCreatedGeomIDs.AddRange(aList);

			aDocument = UILogicController.Document;

			// The message names only the last object and the layer from the form. With -2, that
			// layer name refers to the placeholder ID.
			aText = TranslationController.format("CPro2DBase.UI.locked.2DModules.strGeometryCreated", this, new object[] { getObjectName(anObjectID), aDocument.GetObjectName(anObjectID), aDocument.GetObjectName(aLayerID) });

			aMessageController.AddMessage(MSG_TYPE.MSG_GOOD, aText, anObjectID);

			commitTransaction();

			return true;
		}

		/// <summary>
		/// this hook method collects all params for toolpath creation
		/// when the specialised operation converts the geom to toolpath it overrides this method as well
		/// 
		/// <see cref="ToolpathParams"/>
		/// </summary>
		/// <returns>a list of all toolpathes to create</returns>
		protected virtual IList<ToolpathParams> getToolpathParams()
		{
			FormCreateGeomBase	aForm;
			ToolpathParams	anEntry;
			IList<ToolpathParams> aList;

			aForm = OperationView as FormCreateGeomBase;

			anEntry = new ToolpathParams();

			anEntry.PhaseID = aForm.PhaseID;
			anEntry.Tool = aForm.Tool;
			// The base class asks for exactly one Main toolpath for the selected phase and tool.
			// Operations that need auxiliary paths override this method.
			anEntry.Type = ToolpathType.Main;

			aList = new List<ToolpathParams>();

			aList.Add(anEntry);

			return aList;
		}

		/// <summary>
		/// this methods creates all necessary toolpathes after geometry creation
		/// the parameters passes the hook methods <see cref="getToolpathParams()"/> and the toolid
		/// </summary>
		/// <param name="theOperName">the current operation</param>
		/// <param name="theLayerID">the source layer id</param>
		/// <returns>true, if the toolpath has been generated successfully</returns>
		private bool createToolpaths(string theOperName, int theLayerID)
		{
			GALDELIO.Core.OCC.Common.ToolModel aToolModel = new ToolModel(UILogicController.Document as OccDocument);
			IList<ToolpathParams> aToolpathParamsList = getToolpathParams();
			IDocument aDocument;
			bool bAllOk;
			bool bAppended;
			int anID;
			int aToolID;
			string aToolName;
			string aSeparator;

			// check the parameters of all toolpathes
			foreach (ToolpathParams aToolpathParams in aToolpathParamsList)
			{
				// All entries are validated before anything is created, so a single invalid entry
				// stops the method before any toolpath is created. Only Main and Auxiliary types
				// are accepted.
				if (aToolpathParams.PhaseID == -1
					|| !GALDELIO.Core.ToolLibrary.ToolClass.IsValid(aToolpathParams.Tool)
					|| (aToolpathParams.Type != ToolpathType.Auxiliary && aToolpathParams.Type != ToolpathType.Main))
				{
					// The message key used here is the "started" text, and the operation name
					// fills its argument.
					UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_BAD, TranslationController.format("CPro2DBase.UI.locked.2DModules.strToolpathCreationStarted", this, new object[] { theOperName }));

					return false;
				}
			}

			aDocument = UILogicController.Document;

			bAllOk = false;

			foreach (ToolpathParams aToolpathParams in aToolpathParamsList)
			{
				// The flag is reset for each entry, so the return value reflects the last entry.
				// Any failure returns false at once.
				bAllOk = false;
				bAppended = false;
				aToolID = -1;

				anID = findToolpathBy(aToolpathParams.PhaseID, aToolpathParams.Tool, aToolpathParams.Type);

				// An existing toolpath is only extended while the layer is the same as the one it
				// was created for. Changing the layer always creates a new toolpath.
				if (anID != -1 && myCurrentLayerID == theLayerID)
				{
					// add the toolpath to the existing one
					bAllOk = appendToToolpath(anID);
					bAppended = true;
				}
				else
				{
					// A tool is reused when its class and default diameter match. Otherwise the
					// tool is created in the document.
					aToolID = aToolModel.FindTool(aToolpathParams.Tool.ClassID, aToolpathParams.Tool.DefaultParameterSet.Diameter);

					if (aToolID == -1)
					{
						aToolID = aToolModel.CreateTool(aToolpathParams.Tool);
					}

					// create the toolpath
					anID = createToolpathObject(aToolpathParams.PhaseID, aToolID);

					if (anID != -1)
					{
						// New toolpaths are recorded so that later applies in the same session can
						// find them with findToolpathBy.
						myToolpaths.Add(new ToolpathEntry(anID, aToolpathParams.PhaseID, aToolpathParams.Tool, aToolpathParams.Type));

						bAllOk = true;
					}
				}

				if (!bAllOk)
				{
					return false;
				}

				if (!bAppended)
				{
					// name the new toolpath by the layer and the tool
					aToolName = aDocument.GetObjectName(aToolID);
					aSeparator = "_";

					// The current layer is updated only when a new toolpath is created, so
					// appending never changes it.
					myCurrentLayerID = theLayerID;

					if (myCurrentLayerID != -1)
					{
						aSeparator = aDocument.GetObjectName(myCurrentLayerID) + "_";
					}

					// The name is formed as object name, then layer name, then "_", then tool
					// name. Without a layer it is object name, "_", tool name, for example
					// "<unknown>_Drill".
					aDocument.SetObjectName(anID, getObjectName(anID) + aSeparator + aToolName);
				}
			}

			return bAllOk;
		}

		/// <summary>
		/// ends the toolpath object creation as in more generic as possible way: toolpathes must be created, their ids must be collected 
		/// </summary>
		/// <returns>true, if no error occurred</returns>
		/// <remarks>
		/// uses private method <see cref="createToolpaths"/> which calls the hook methods
		/// </remarks>
		protected virtual bool endToolpathObjectCreation()
		{
			string				anOpName;
			FormCreateGeomBase	aForm;
			GALDELIO.Core.IContracts.IDocument aUIDocument;
			IMessageController	aMessageController;
			bool				isOkay;
			int					aLayerID;
			int					aNewGeomID;
			string				aText;
			IList<int>			aCreatedList;
			IList<int>			aModifiedList;
			IList<int>			aToolpathList;

			anOpName = OperationUtilities.CurrentOperationName;
			aForm = OperationView as FormCreateGeomBase;
			aUIDocument = UILogicController.Document;
			aMessageController = UILogicController.MessageController;
			isOkay = false;

			openTransaction();

			try
			{
				aLayerID = aForm.LayerID;

				// create the toolpathes before the geometry 
				isOkay = createToolpaths(anOpName, aLayerID);

				// With layer -1 ("new layer") no geometry is created here, and success depends
				// only on the toolpaths.
				if (isOkay && aLayerID != -1)
				{
					// now create the geometry
					aNewGeomID = createObject(aLayerID);

					isOkay = !(aNewGeomID == -1);

					if (isOkay)
					{
						myCreatedGeomIDs.Add(aNewGeomID);
					}

					// The message is added even when creation failed. In that case it refers to ID
					// -1 and is followed by the failure message below.
					aText = string.Format(TranslationController.tr("CPro2DBase.UI.locked.2DModules.strGeometryAndToolpathCreationStarted", this), getObjectName(aNewGeomID), aUIDocument.GetObjectName(aNewGeomID), aUIDocument.GetObjectName(aLayerID));

					aMessageController.AddMessage(MSG_TYPE.MSG_GOOD, aText, aNewGeomID);
				}
			}
			catch (Exception error)
			{
				abortTransaction();

				aMessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.format("CPro2DBase.UI.locked.2DModules.strError", this, new object[] { anOpName }), error);

				return false;
			}

			if (!isOkay)
			{
				abortTransaction();

				if (myModel.ErrorMessage == null)
				{
					aMessageController.AddMessage(MSG_TYPE.MSG_BAD, TranslationController.format("CPro2DBase.UI.locked.2DModules.strToolpathCreationFailed", this, new object[] { anOpName }));
				}
				else
				{
					// The model's error message is used as a format string, with the operation
					// name as {0}.
					aMessageController.AddMessage(MSG_TYPE.MSG_BAD, string.Format(myModel.ErrorMessage, anOpName));
				}

				return false;
			}

			clearTemporaries();

			// The document's added and modified lists are read after the commit, so they hold
			// everything this transaction produced, including tools and geometry.
			commitTransaction();

			aCreatedList = aUIDocument.AddedObjects();
			aModifiedList = aUIDocument.ModifiedObjects();

			raiseNewObjectCreated(aCreatedList);

			if (ObjectsModified != null && aModifiedList != null && aModifiedList.Count > 0)
			{
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Primitives, aModifiedList));
			}

			// collect the created and modified toolpathes
			aToolpathList = new List<int>();

			if (aCreatedList.Count > 0)
			{
				foreach (int anID in aCreatedList)
				{
					if (aUIDocument.GetObjectType(anID) == ObjectType.Toolpath)
					{
						aToolpathList.Add(anID);
					}
				}
			}

			// If ModifiedObjects returns null this line throws, although the event guard above
			// allows null.
			if (aModifiedList.Count > 0)
			{
				foreach (int anID in aModifiedList)
				{
					if (aUIDocument.GetObjectType(anID) == ObjectType.Toolpath)
					{
						aToolpathList.Add(anID);
					}
				}
			}

			// -1 is passed because the message covers several toolpaths, not a single object.
			aText = string.Format(TranslationController.tr("CPro2DBase.UI.locked.2DModules.strToolpathCreated", this), getObjectName(-1));

			aMessageController.AddMessage(MSG_TYPE.MSG_GOOD, aText, aToolpathList);

			OperationUtilities.GetView2D().UpdateView();

			return true;
		}

		/// <summary>
		/// find the toolpath by phase id, tool and toolpath type
		/// </summary>
		/// <param name="thePhaseID">phase id</param>
		/// <param name="theTool">the tool</param>
		/// <param name="theType">toolpath type</param>
		/// <returns>toolpath id</returns>
		private int findToolpathBy(int thePhaseID, GALDELIO.Core.ToolLibrary.ToolClass theTool, ToolpathType theType)
		{
			int		anID = -1;

			foreach (ToolpathEntry aToolpathEntry in myToolpaths)
			{
				if (aToolpathEntry.PhaseID == thePhaseID)
				{
					// The stored tool is compared with Equals. IsEqualParams on ToolpathEntry is
					// not used here. The first match wins.
					if (aToolpathEntry.Tool.Equals(theTool))
					{
						if (aToolpathEntry.Type.Equals(theType))
						{
							anID = aToolpathEntry.ID;
						}
					}
				}

				if (anID >= 0)
				{
					break;
				}
			}

			return anID;
		}

		/// <summary>
		/// hook mehtod for specialized OperationGeom classes. It returns a boolean, if the toolpath can be appended to an existing one.
		/// </summary>
		/// <param name="theToolpathID">toolpath id</param>
		/// <returns>true, if toolpath can be appended</returns>
		protected virtual bool appendToToolpath(int theToolpathID)
		{
			return false;
		}

		/// <summary>
		/// the hook method for a new toolpath has to be created. 
		/// </summary>
		/// <remarks>this method should be overridden by the different subclasses</remarks>
		/// <param name="thePhaseID">the phase id</param>
		/// <param name="theToolID">the tool id</param>
		/// <returns>returns the new toolpath id</returns>
		protected virtual int createToolpathObject(int thePhaseID, int theToolID)
		{
			return -1;
		}

		/// <summary>
		/// raise an ObjectsCreated event with a list of the created objects 
		/// </summary>
		/// <param name="theCreatedIds">the created objects</param>
		protected void raiseNewObjectCreated(IList<int> theCreatedIds)
		{
			if (NewObjectsCreated != null)
			{
				NewObjectsCreated(this, new ObjectCollectionEventArgs(theCreatedIds));
			}
		}

		/// <summary>
		/// erases the temporaries infos from the primitives displayer
		/// </summary>
		protected void eraseTemporaries()
		{
			ViewController	aViewCt;

			aViewCt = OperationUtilities.GetView2D();

			if (myTempObjList.Count > 0)
			{
				foreach (int anInt in myTempObjList)
				{
					aViewCt.DisplayerPrimitives.EraseTemporary(anInt);
				}

				aViewCt.DisplayerPrimitives.UpdateTemporaryContext();
			}
		}

		/// <summary>
		/// clear all temporaries; it removes them from displayer and frees the stack
		/// </summary>
		/// <remarks>needed for redisplay</remarks>
		protected void clearTemporaries()
		{
			ViewController	aViewCt;

			aViewCt = OperationUtilities.GetView2D();

			if (myTempObjList.Count > 0)
			{
				foreach (int anInt in myTempObjList)
				{
					aViewCt.DisplayerPrimitives.RemoveTemporary(anInt);
				}

				aViewCt.DisplayerPrimitives.UpdateTemporaryContext();

				myTempObjList.Clear();
			}
		}

		/// <summary>
		/// set the current anchor point, which associated to the created object
		/// </summary>
		/// <param name="thePoint">the anchor point</param>
		protected void setAnchorPoint(Point2D thePoint)
		{
			OperationAnchorPointProvider anAnchorPointProvider;
			FormCreateGeomBase	aForm;

			anAnchorPointProvider = getAnchorPointProvider();
			if (anAnchorPointProvider != null)
			{
				anAnchorPointProvider.SetAnchorPoint(thePoint.X, thePoint.Y);
			}

			aForm = OperationView as FormCreateGeomBase;
			if (aForm != null)
			{
				aForm.AnchorPoint = thePoint;
			}
		}

		/// <summary>
		/// get the anchorpoint provider operation which is installed at the operation stack
		/// </summary>
		/// <returns>the operation or null, if it doesn't exist</returns>
		private OperationAnchorPointProvider getAnchorPointProvider()
		{
			IOperationController	anOperation;

			// The anchor-point provider is looked up by its operation ID on the operation
			// stack. If it is not found, null is returned.
			anOperation = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.AnchorPointProvider);

			return anOperation as OperationAnchorPointProvider;
		}

		/// <summary>
		/// start the operation
		/// </summary>
		protected override void startOperation()
		{
			ViewWindow	aView;

			startObjectCreation();

			resumeOperation();

			// The view mode is saved after resumeOperation and restored in stopOperation. The view
			// is then forced to Plan for 2D input.
			aView = (UILogicController.MainFrame.GetView(ViewType.Primitives) as TabWindow).View;
			myInitialViewMode = aView.GetViewPort().ViewMode;
			aView.ChangeViewMode(enViewMode.Plan);
		}

		/// <summary>
		/// stop the operation
		/// </summary>
		protected override void stopOperation()
		{
			ViewWindow	aView;

			// Temporaries are removed before suspendOperation, so its eraseTemporaries finds
			// nothing left to erase.
			clearTemporaries();

			suspendOperation();

			if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry)
			{
				// The summary message is shown only once, at stop, for the whole toolpath session.
				// The counters are then reset so that the next start begins empty.
				if (myCreatedGeomIDs.Count > 0)
				{
					raiseGoodMessageForToolpath();

					myCreatedGeomIDs.Clear();

					myCreatedLayerID = -1;
				}
			}

			aView = (UILogicController.MainFrame.GetView(ViewType.Primitives) as TabWindow).View;

			aView.ChangeViewMode(myInitialViewMode);
		}

		/// <summary>
		/// raises the good message for toolpath
		/// </summary>
		private void raiseGoodMessageForToolpath()
		{
			string	aText;
			string	anOpName;

			aText = string.Empty;

			anOpName = OperationUtilities.CurrentOperationName;

			if (myCreatedLayerID == -1)
			{
				aText = TranslationController.format("CPro2DBase.UI.locked.2DModules.strMessageFromGeometryToolpath", this, new object[] { anOpName, myCreatedGeomIDs.Count, myToolpaths.Count });
			}
			else
			{
				aText = TranslationController.format("CPro2DBase.UI.locked.2DModules.strMessageFromGeometryToolpathWithNewLayer", this, new object[] { anOpName, myCreatedGeomIDs.Count, myToolpaths.Count, UILogicController.Document.GetObjectName(myCreatedLayerID) });
			}

			UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_GOOD, aText);
		}

		/// <summary>
		/// Resume an already activ operation.
		/// </summary>
		protected override void resumeOperation()
		{
			ViewController	aViewCt;
			FormCreateGeomBase	aForm;
			OperationAnchorPointProvider anAnchorPointProvider;

			aViewCt = OperationUtilities.GetView2D();

			if (aViewCt != null)
			{
				aViewCt.ActivateExternalPointClickedHandler(true);

				// Each resume adds the handlers and suspendOperation removes them. Calls must stay
				// paired, or the handlers fire more than once.
				aViewCt.PointClicked += myPointClickedHandler;
				aViewCt.PointMoved += myPointMovedHandler;

				// The displayer is switched to manual updates while the operation runs. The saved
				// mode is restored in suspendOperation.
				mySavedMode = aViewCt.DisplayerPrimitives.UpdateMode;
				aViewCt.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Manual;
			}

			aForm = OperationView as FormCreateGeomBase;
			if (aForm != null)
			{
				aForm.AnchorPoint = OperationAnchorPointProvider.GetAnchorPoint();
			}

			// register display handler of anchorpoint
			anAnchorPointProvider = getAnchorPointProvider();
			if (anAnchorPointProvider != null)
			{
				anAnchorPointProvider.ObjectAnchorPointChanged += new EventHandler<AnchorPointEventArgs>(onAnchorPointChanged);
			}

			if (aForm != null)
			{
				if (!aForm.Visible)
				{
					aForm.ShowView(UILogicController.MainFrame);
				}
			}

			// KeyPreview is forced on so that the main frame sees Escape before its child
			// controls. The original value is restored on suspend.
			myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
			UILogicController.MainFrame.KeyPreview = true;
			UILogicController.MainFrame.KeyDown += myKeyDownHandler;
		}

		/// <summary>
		/// Suspend the operation.
		/// </summary>
		protected override void suspendOperation()
		{
			ViewController	aViewCt;
			OperationAnchorPointProvider	anAnchorPointProvider;
			FormCreateGeomBase	aForm;

			aViewCt = OperationUtilities.GetView2D();

			if (aViewCt != null)
			{
				aViewCt.ActivateExternalPointClickedHandler(false);

				aViewCt.PointClicked -= myPointClickedHandler;
				aViewCt.PointMoved -= myPointMovedHandler;

				aViewCt.DisplayerPrimitives.UpdateMode = mySavedMode;
			}

			anAnchorPointProvider = getAnchorPointProvider();
			if (anAnchorPointProvider != null)
			{
				// Removing a new delegate works because delegates for the same instance and method
				// compare equal.
				anAnchorPointProvider.ObjectAnchorPointChanged -= new EventHandler<AnchorPointEventArgs>(onAnchorPointChanged);
			}

			eraseTemporaries();

			aForm = OperationView as FormCreateGeomBase;

			if (aForm != null)
			{
				if (aForm.Visible)
				{
					aForm.HideView();
				}
			}

			// myCreatedGeomIDs is never null here, so this branch always runs, even with an empty
			// list, and the toolpath branch below is never reached.
			if (myCreatedGeomIDs != null)
			{
				UILogicController.SelectionController.SetSelected(myCreatedGeomIDs);
			}
			else if (myToolpaths.Count > 0)
			{
				IList<int>	aToolpathIDList;

				aToolpathIDList = new List<int>(myToolpaths.Count);

				foreach (ToolpathEntry aToolpathEntry in myToolpaths)
				{
					aToolpathIDList.Add(aToolpathEntry.ID);
				}

				UILogicController.SelectionController.SetSelected(aToolpathIDList);
			}
			else
			{
				UILogicController.SelectionController.ClearSelected();
			}

			UILogicController.MainFrame.KeyDown -= myKeyDownHandler;

			UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;
		}

		/// <summary>
		/// event method for anchorpoint changed
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the event arguments</param>
		private void onAnchorPointChanged(object sender, AnchorPointEventArgs e)
		{
			FormCreateGeomBase	aForm;

			aForm = OperationView as FormCreateGeomBase;

			if (aForm != null)
			{
				aForm.AnchorPoint = OperationAnchorPointProvider.GetAnchorPoint();
			}
		}

		/// <summary>
		/// registered key down method to abort the operation when escape is pressed
		/// </summary>
		/// <param name="theSender">the sender</param>
		/// <param name="theArgs">key arguments</param>
		private void onKeyDown(object theSender, KeyEventArgs theArgs)
		{
			if (theArgs.KeyCode == Keys.Escape)
			{
				// Escape aborts the whole operation, not just the current object.
				Abort();

				theArgs.Handled = true;
			}
		}

		/// <summary>
		/// hook method correpsonding to view's PointClickedHandler
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="args">the event arguments</param>
		protected virtual void onPointClick(object sender, ClickEventArgs args)
		{
		}

		/// <summary>
		/// hook method correpsonding to view's PointMovedHandler
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="args">the event arguments</param>
		protected virtual void onPointMoved(object sender, ClickEventArgs args)
		{
		}

		/// <summary>
		/// the apply method of view2dbase. It calls the endObejctCreation; in case of success it registrates next creation
		/// </summary>
		/// <param name="theSender">the sender</param>
		/// <param name="theArgs">the event arguments</param>
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			endObjectCreation();
		}

		/// <summary>
		/// the event method for phase changed
		/// </summary>
		/// <param name="theSender">the sender</param>
		/// <param name="theArgs">the event arguments</param>
		private void onPhaseChanged(object theSender, EventArgs theArgs)
		{
			// The layer list depends on the phase only for toolpath creation, so it is refilled
			// only in that mode.
			if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry)
			{
				setLayersForToolpath();
			}
		}

		/// <summary>
		/// get the object name of the object with the given id
		/// </summary>
		/// <remarks>should be overwritten by the specialized operations</remarks>
		/// <param name="theObjectID">the object id</param>
		/// <returns>"&lt;unknown>"</returns>
		protected virtual string getObjectName(int theObjectID)
		{
			return "<unknown>";
		}

		/// <summary>
		/// a created toolpath with its phase, tool and type
		/// </summary>
		public partial class ToolpathEntry
		{
			public int ID;
			public int PhaseID;
			public ToolClass Tool;
			public ToolpathType Type;

			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="theID">the toolpath id</param>
			/// <param name="thePhaseID">the phase id</param>
			/// <param name="theTool">the tool</param>
			/// <param name="theType">the toolpath type</param>
			public ToolpathEntry(int theID, int thePhaseID, ToolClass theTool, ToolpathType theType)
			{
				ID = theID;
				PhaseID = thePhaseID;
				Tool = theTool;
				Type = theType;
			}

			/// <summary>
			/// checks, whether phase, tool parameters and type are equal
			/// </summary>
			/// <param name="theToolpathToCheck">the toolpath entry to compare with</param>
			/// <returns>true, if the parameters are equal</returns>
			public bool IsEqualParams(ToolpathEntry theToolpathToCheck)
			{
				// Tools are compared by their parameters, not by identity, unlike findToolpathBy,
				// which uses Equals.
				if (PhaseID != theToolpathToCheck.PhaseID)
				{
					return false;
				}

				if (!Tool.IsEqualParameters(theToolpathToCheck.Tool))
				{
					return false;
				}

				return Type.Equals(theToolpathToCheck.Type);
			}
		}
	}
}
