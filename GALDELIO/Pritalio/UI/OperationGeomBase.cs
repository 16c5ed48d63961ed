/*
 * Drives interactive creation of geometry, or of geometry attached to a toolpath, from the 2D view
 * and a creation form. startOperation fills and shows the form, then resumeOperation hooks point
 * clicks, point moves and the Escape key. When the user applies the form, onViewApply leads to
 * endGeometryObjectCreation or endToolpathObjectCreation. Each runs inside a transaction and calls
 * the virtual createObject, createToolpathObject and appendToToolpath hooks that derived
 * operations override. After a success, Single mode commits the whole operation and Multiple mode
 * prepares the form for the next object. The static ObjectLayer, ObjectPhase, SourceLayers and
 * ListTools fields are shared by every instance; they can preset the form's choices and
 * stopOperation sets them back to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
   class OperationGeomBase : OperationTransaction, IObjectsCreator, IObjectsModifier
   {
      /// <summary>
      /// Remembers a toolpath created during this run, keyed by phase and tool, so that
      /// findToolpathBy can add later objects with the same phase and tool to it instead of making
      /// a new toolpath.
      /// </summary>
      public class ToolpathEntry
      {
         public int ID;
         public int PhaseID;
         public ToolClass Tool;

         public ToolpathEntry(int theID, int thePhaseID, ToolClass theTool)
         {
            ID = theID;
            PhaseID = thePhaseID;
            Tool = theTool;
         }

         /// <summary>
         /// Matches on phase and on the tool's parameters through ToolClass.IsEqualParameters,
         /// ignoring the toolpath ID.
         /// </summary>
         public bool IsEqualParams(ToolpathEntry theToolpathToCheck)
         {
            if (this.PhaseID == theToolpathToCheck.PhaseID && Tool.IsEqualParameters(theToolpathToCheck.Tool))
            {
               return true;
            }

            return false;
         }
      }

      /// <summary>
      /// Looks the provider up in the operation stack on every access and casts it, so a different
      /// operation registered under that ID makes the cast throw.
      /// </summary>
      protected OperationAnchorPointProvider AnchorPointProvider => (OperationAnchorPointProvider)UILogicController.OperationStack.GetOperation((int)OperationID.AnchorPointProvider);
      #region Fields
      /// <summary>
      /// Placeholder with ID -100 that is offered in the toolpath layer list while no layer named
      /// "Not assigned" exists; getDestinationLayer turns it into a real layer when it is chosen.
      /// </summary>
      private BaseDescriptorObject NotAssignedLayer;
      /// <summary>
      /// Toolpaths created since the form was last opened in toolpath mode; startObjectCreation
      /// clears it only when the form is hidden, so reuse works across objects made in Multiple
      /// mode.
      /// </summary>
      private IList<ToolpathEntry> myToolpaths;
      /// <summary>
      /// IDs of objects created since the form was last opened in geometry mode; they are reported
      /// through NewObjectsCreated, selected on suspend and counted in the toolpath summary.
      /// </summary>
      private IList<int> myCreatedGeomIDs;
      /// <summary>
      /// Set only when getDestinationLayer creates the "Not assigned" layer, and it decides which
      /// summary message raiseGoodMessageForToolpath shows.
      /// </summary>
      private int myCreatedLayerID;
      /// <summary>
      /// Display update mode saved by resumeOperation and put back by suspendOperation.
      /// </summary>
      private ViewUpdateMode mySavedMode;
      /// <summary>
      /// Set back to true at each startObjectCreation so that derived click handlers can tell the
      /// first point of a new object.
      /// </summary>
      protected bool myFirstClick;
      protected GeomBuildModel myModel;
      protected ApertureListModel myApertureListModel;
      protected ToolpathModelExt myToolpathModel;
      protected LayerModel myLayerModel;
      /// <summary>
      /// View mode that startOperation replaces with ShowAllLayers and stopOperation restores.
      /// </summary>
      private enViewMode myInitialViewMode;
      /// <summary>
      /// IDs of temporary display primitives: eraseTemporaries hides them but keeps the list, while
      /// clearTemporaries removes them and empties the list.
      /// </summary>
      protected IList<int> myTempObjList;
      protected IList<ApertureType> myApertureFilter;
      protected KeyEventHandler myKeyDownHandler;

      /// <summary>
      /// KeyPreview value of the main frame before resumeOperation forced it on, restored in
      /// suspendOperation.
      /// </summary>
      protected bool myMainFrameKeyPreview;

      protected EventHandler<ClickEventArgs> myPointClickedHandler;
      protected EventHandler<ClickEventArgs> myPointMovedHandler;

      public Color BuildColor;
      public Color ObjectColor;
      #endregion

      #region properties
      private int myLineWidth;
      public int LineWidth
      {
         get { return myLineWidth; }
         // Clamps to at least 1, so 0 or -3 stores 1.
         set { myLineWidth = value > 0 ? value : 1; }
      }

      public CreationType CreationMode;
      public CreationObjectType ObjectTypeToCreate;

      /// <summary>
      /// Static, so a value set for one operation instance is seen by all of them until
      /// stopOperation resets it; when its ID is MultyID, endGeometryObjectCreation casts it to a
      /// container of layer IDs.
      /// </summary>
      public static BaseDescriptorObject ObjectLayer;
      public static BaseDescriptorObject ObjectPhase;
      public static IList<BaseDescriptorObject> SourceLayers;
      public static IList<ToolClass> ListTools;
      #endregion

      #region events
      public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

      public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
      #endregion

      #region constructor/destructor

      /// <summary>
      /// Binds the four models to the current document and creates each handler delegate once, so
      /// that the same instances can later be both added and removed.
      /// </summary>
      public OperationGeomBase(int theOperationID)
          : base(theOperationID)
      {
         myCreatedLayerID = BaseModel.InvalidID;
         LineWidth = 1;
         myModel = new GeomBuildModel((OccDocument)(UILogicController.Document as OccDocument));
         myApertureListModel = new ApertureListModel((OccDocument)(UILogicController.Document as OccDocument), string.Empty);
         myToolpathModel = new ToolpathModelExt((OccDocument)(UILogicController.Document as OccDocument));
         myLayerModel = new LayerModel((OccDocument)(UILogicController.Document as OccDocument));
         myToolpaths = new List<ToolpathEntry>();
         NotAssignedLayer = new BaseDescriptorObject(-100, "Not assigned");
         myCreatedGeomIDs = new List<int>();
         OperationView = null;
         myTempObjList = new List<int>();
         myFirstClick = true;

         // Keeps the models on whatever document the application sets later, through
         // OnDocumentSet.
         UILogicController.Instance.DocumentSet += new EventHandler<DocumentEventArgs>(OnDocumentSet);
         myKeyDownHandler = new KeyEventHandler(onKeyDown);

         myPointClickedHandler = new EventHandler<ClickEventArgs>(OnPointClick);
         myPointMovedHandler = new EventHandler<ClickEventArgs>(OnPointMoved);

         BuildColor = Color.LightGreen;
         ObjectColor = Color.LightYellow;
         CreationMode = CreationType.Multiple;
         ObjectTypeToCreate = CreationObjectType.Geometry;
      }

      #endregion

      /// <summary>
      /// Null arguments, or a document that is not an OccDocument, leave all four models with a
      /// null document.
      /// </summary>
      private void OnDocumentSet(object sender, DocumentEventArgs args)
      {
         OccDocument d = null;
         if (args != null)
         {
            d = args.Document as OccDocument;
         }
         myModel.Document = d;
         myApertureListModel.Document = d;
         myToolpathModel.Document = d;
         myLayerModel.Document = d;
      }

      /// <summary>
      /// Determines whether all of the conditions for the generic starting of an operaiton are met.
      /// </summary>
      /// <returns>True if the operation can be started, else false.</returns>
      public override bool IsReadyToStart()
      {
         // Returns false only when ObjectLayer is set with an invalid ID and the application has
         // no current layer; in that case the user is told why before the start is refused.
         if ((ObjectLayer == null || ObjectLayer.ID != BaseModel.InvalidID)
                || UILogicController.Instance.GetCurrentObject(ObjectType.Layer) != BaseModel.InvalidID)
         {
            return true;
         }
         MessageBox.Show(UILogicController.MainFrame, TranslationController.tr("MSG_NO_CURRENT_LAYER", "OperationGeomBase"), TranslationController.tr("CAPTION_ERROR", this), MessageBoxButtons.OK, MessageBoxIcon.Error);
         return false;
      }

      /// <summary>
      /// Allows a direct switch to any of the listed creation operations; any other request is
      /// decided by the base class.
      /// </summary>
      public override bool CanBeReplaced(int theOtherOperationID)
      {
         OperationID otherId = (OperationID)theOtherOperationID;
         switch (otherId)
         {
            case OperationID.CreateOpenPath:
            case OperationID.CreateClosedPath:
            case OperationID.CreatePolygon:
            case OperationID.CreateRectangle:
            case OperationID.CreateCircle:
            case OperationID.CreateCirclePath:
            case OperationID.CreateFlash:
            case OperationID.DefineText:
            case OperationID.CreateFiducial:
            case OperationID.CreateRubout:
            case OperationID.CreateDrillHole:
            case OperationID.CreateMillingCurve:
            case OperationID.SetTopography:
            case OperationID.CreateCopperPouring:
            case OperationID.CreatePolygonWithCutouts:
               return true;
            default:
               return base.CanBeReplaced(theOtherOperationID);
         }
      }

      /// <summary>
      /// Hook for derived operations to build the object on the given layer and return its ID; the
      /// base returns InvalidID, which both end methods treat as failure.
      /// </summary>
      protected virtual int createObject(int theLayerID)
      {
         return BaseModel.InvalidID;
      }

      /// <summary>
      /// Called when the operation will start it's creation phase.
      /// </summary>
      protected virtual void startObjectCreation()
      {
         // When no form is attached, only the first-click flag is reset.
         myFirstClick = true;
         if (OperationView == null)
            return;
         FormCreateGeomBase myFormView = OperationView as FormCreateGeomBase;
         // Removing the handlers before adding them keeps them from piling up when
         // endObjectCreation calls this again in Multiple mode.
         uninstallEventsHandlers();
         myFormView.InitDefault();
         // Lists and per-run ID collections are refilled only while the form is hidden, so they
         // persist as long as it stays open between objects.
         if (!myFormView.Visible)
         {
            if (ObjectTypeToCreate == CreationObjectType.Geometry)
            {
               myCreatedGeomIDs.Clear();
               initGeometryForm();
            }
            else
            {
               myToolpaths.Clear();
               initToolpathForm();
            }
            myFormView.ShowView(UILogicController.MainFrame);
         }
         installEventsHandlers();
      }

      /// <summary>
      /// The phase-change handler is used only in toolpath mode, and uninstallEventsHandlers checks
      /// the same condition when removing it.
      /// </summary>
      protected void installEventsHandlers()
      {
         if (OperationView != null)
         {
            FormCreateGeomBase myFormView = OperationView as FormCreateGeomBase;
            myFormView.ObjectModified += OnObjectModified;
            myFormView.ModeValueChanged += OnModeValueChanged;
            if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry)
            {
               myFormView.CurrentPhaseChanged += onCurrentPhaseChanged;
            }
         }
      }

      protected void uninstallEventsHandlers()
      {
         if (OperationView != null)
         {
            FormCreateGeomBase myFormView = OperationView as FormCreateGeomBase;
            myFormView.ObjectModified -= OnObjectModified;
            myFormView.ModeValueChanged -= OnModeValueChanged;
            if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry)
            {
               myFormView.CurrentPhaseChanged -= onCurrentPhaseChanged;
            }
         }
      }

      /// <summary>
      /// Offers the apertures allowed by myApertureFilter and preselects the application's current
      /// aperture, or none if that aperture is not in the list.
      /// </summary>
      private void initGeometryForm()
      {
         var myFormView = OperationView as FormCreateGeomBase;
         // fill the layers
         setLayers();

         IList<ApertureListDescriptorObject> list = myModel.GetApertures(myApertureFilter);
         // get the current aperture
         int apertureID = UILogicController.Instance.GetCurrentObject(ObjectType.Aperture);
         ApertureListDescriptorObject currentAperture = null;
         // find the selected aperture in the list and save it for later
         foreach (ApertureListDescriptorObject apt in list)
         {
            if (apt.ID == apertureID)
            {
               currentAperture = apt;
               break;
            }
         }

         myFormView.CurveApertures = null;
         myFormView.Apertures = list.ToArray();
         myFormView.SelectedAperture = currentAperture;

         // For an empty list both flags become false and CurveApertures stays null; otherwise the
         // curve aperture defaults to the current aperture, or to the first in the list when there
         // is no current one.
         myFormView.IsApertureDefined = list.Count != 0;
         myFormView.EnableCurveAperture = list.Count != 0;
         if (myFormView.EnableCurveAperture)
         {
            myFormView.CurveApertures = list.ToArray();
            myFormView.SelectedCurveAperture = list.Count == 0 ? null : (currentAperture == null ? list[0] : currentAperture);
         }
      }

      private void initToolpathForm()
      {
         setPhases();
         setLayers();
         setTools();
      }

      /// <summary>
      /// Chooses the phase in order: the static ObjectPhase if its ID is valid, then the
      /// application's current phase, then the first phase in the list; the selection is null only
      /// when all three are missing.
      /// </summary>
      private void setPhases()
      {
         var myFormView = OperationView as FormCreateGeomBase;
         IList<BaseDescriptorObject> list = OperationUtilities.GetDocumentSortedPhases(true, true);
         myFormView.Phases = list.ToArray();
         BaseDescriptorObject current = ObjectPhase;
         if (ObjectPhase == null || ObjectPhase.ID == BaseModel.InvalidID)
         {
            int currephaseid = UILogicController.Instance.GetCurrentObject(ObjectType.Phase);
            if (currephaseid != BaseModel.InvalidID)
            {
               current = new BaseDescriptorObject(currephaseid, UILogicController.Document.GetObjectName(currephaseid));
            }
         }
         if (current == null && list.Count > 0)
         {
            current = list[0];
         }
         myFormView.SelectedPhase = current;
      }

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
      /// SourceLayers, when not empty, replaces the document's layer list; the selection follows
      /// the same order as setPhases except that it never falls back to the first layer.
      /// </summary>
      private void setLayersForGeometry()
      {
         var myFormView = OperationView as FormCreateGeomBase;
         IList<BaseDescriptorObject> list = SourceLayers;
         if (list == null || list.Count == 0)
         {
            list = OperationUtilities.GetDocumentSortedLayers(false);
         }
         BaseDescriptorObject current = ObjectLayer;
         if (ObjectLayer == null || ObjectLayer.ID == BaseModel.InvalidID)
         {
            int currlayerid = UILogicController.Instance.GetCurrentObject(ObjectType.Layer);
            if (currlayerid != BaseModel.InvalidID)
            {
               current = new BaseDescriptorObject(currlayerid, UILogicController.Document.GetObjectName(currlayerid));
            }
         }
         // When no list is available the form keeps the layers it already had, yet the selection
         // is still replaced.
         if (list != null)
            myFormView.Layers = list.ToArray();
         myFormView.SelectedLayer = current;
      }

      /// <summary>
      /// Offers only the layers whose phase equals the selected phase, plus a "Not assigned" entry
      /// that is always selected.
      /// </summary>
      private void setLayersForToolpath()
      {
         var myFormView = OperationView as FormCreateGeomBase;
         IList<BaseDescriptorObject> list = OperationUtilities.GetDocumentSortedLayers(false);
         IList<BaseDescriptorObject> result = new List<BaseDescriptorObject>();
         if (list != null && myFormView.SelectedPhase != null)
         {
            int phaseId = (myFormView.SelectedPhase as BaseDescriptorObject).ID;
            foreach (var item in list)
            {
               if (phaseId == myLayerModel.GetPhaseID(item.ID))
               {
                  result.Add(item);
               }
            }
         }

         // The entry is the real "Not assigned" layer when the document already has one, or
         // otherwise the -100 placeholder; Contains relies on BaseDescriptorObject equality to
         // avoid listing it twice.
         int nasId = myLayerModel.GetLayer(NotAssignedLayer.Name);
         BaseDescriptorObject nasObj = null;
         if (nasId == BaseModel.InvalidID)
         {
            nasObj = NotAssignedLayer;
         }
         else
         {
            nasObj = new BaseDescriptorObject(nasId, UILogicController.Document.GetObjectName(nasId));
         }

         if (!result.Contains(nasObj))
         {
            result.Add(nasObj);
         }
         myFormView.Layers = result.ToArray();
         myFormView.SelectedLayer = nasObj;
      }

      /// <summary>
      /// Reapplies the tool chosen before the refill, so the user's pick survives a refreshed tool
      /// list; ListTools, when set, replaces the library tools.
      /// </summary>
      private void setTools()
      {
         var myFormView = OperationView as FormCreateGeomBase;
         ToolClass currentTool = myFormView.SelectedTool;
         myFormView.Tools = ListTools != null ? ListTools.ToArray() : OperationTools.LibraryTools.ToArray();
         myFormView.SelectedTool = currentTool;
      }

      /// <summary>
      /// A failure leaves the form open so the user can correct the input and apply again.
      /// </summary>
      protected virtual void endObjectCreation()
      {
         bool succeed = true;
         if (ObjectTypeToCreate == CreationObjectType.Geometry)
         {
            succeed = endGeometryObjectCreation();
         }
         else
         {
            succeed = endToolpathObjectCreation();
         }

         if (succeed)
         {
            if (CreationMode == CreationType.Single)
            {   // finish the operation
               Commit();
            }
            else
            {   // prepare for next object creation
               startObjectCreation();
            }
         }
      }

      /// <summary>
      /// With a MultyID layer, one object is created per layer in the ObjectLayer container. For
      /// example, IDs {5, 8} call createObject(5) and then createObject(8), and success is judged
      /// on the ID returned for layer 8.
      /// </summary>
      protected virtual bool endGeometryObjectCreation()
      {
         int layerid = getDestinationLayer();
         int objid = BaseModel.InvalidID;
         openTransaction();
         try
         {
            if (layerid != BaseModel.MultyID)
            {
               objid = createObject(layerid);
               myCreatedGeomIDs.Add(objid);
            }
            else
            {
               foreach (int objLayerId in ((BaseDescriptorContainerObject)ObjectLayer).IDs)
               {
                  objid = createObject(objLayerId);
                  myCreatedGeomIDs.Add(objid);
               }
            }
         }
         catch (Exception exp)
         {
            // After an exception, the transaction is aborted here and the creation counts as
            // failed.
            abortTransaction();
            UILogicController.MessageController.AddMessage(MSG_TYPE.Critical,
               TranslationController.tr("MSG_EXCEPTION_CREATING_NEW_GEOMETRICAL_OBJECT",
                  this), exp);
            return false;
         }

         // myCreatedGeomIDs may also hold IDs from earlier objects made while the form stayed
         // open, and the event passes the whole list.
         IMessageController mc = UILogicController.MessageController;
         if (objid != BaseModel.InvalidID)
         {
            clearTemporaries();

            raiseNewObjectCreated(myCreatedGeomIDs);
            IDocument doc = UILogicController.Document;
            string message = string.Format(TranslationController.tr("MSG_GEOMETRY_IS_CREATED", this), getObjectName(), doc.GetObjectName(objid), doc.GetObjectName(layerid));
            mc.AddMessage(MSG_TYPE.Info, message, objid);

            commitTransaction();
         }
         else
         {
            // cleanup
            abortTransaction();

            // A reason recorded by the build model is preferred over the generic message.
            if (myModel.ErrorMessage != null)
            {
               mc.AddMessage(MSG_TYPE.Wrong, myModel.ErrorMessage);
            }
            else
            {
               mc.AddMessage(MSG_TYPE.Wrong, string.Format("{0}: {1}", OperationUtilities.CurrentOperationName, TranslationController.tr("MSG_NEW_GEOMETRICAL_OBJECT_COULD_NOT_BE_CREATED", this)));
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Checks the form input, then, in one transaction, either reuses a toolpath from this run or
      /// creates a tool and a new toolpath, and then creates the geometry. Any failure aborts the
      /// whole transaction.
      /// </summary>
      protected virtual bool endToolpathObjectCreation()
      {
         string opName = OperationUtilities.CurrentOperationName;
         var myFormView = OperationView as FormCreateGeomBase;
         var phase = myFormView.SelectedPhase as BaseDescriptorObject;
         var layer = myFormView.SelectedLayer as BaseDescriptorObject;
         ToolClass tool = myFormView.SelectedTool;

         if (phase == null || layer == null || !ToolClass.IsValid(tool))
         {
            UILogicController.MessageController.AddMessage(MSG_TYPE.Wrong, string.Format(TranslationController.tr("MSG_INVALID_PARAMETERS", this), opName));
            return false;
         }

         IDocument doc = UILogicController.Document;
         IMessageController mc = UILogicController.MessageController;

         ToolModel toolModel = new ToolModel(doc as OccDocument);

         bool opResult = false;
         bool assignedLayer = false;
         int newToolId = BaseModel.InvalidID;
         int toolpathId = BaseModel.InvalidID;
         openTransaction();
         try
         {
            // The destination layer is resolved inside the transaction because it may create the
            // "Not assigned" layer, which an abort then rolls back as well.
            int layerId = getDestinationLayer();
            // finding an existed toolpath with the same phase and tool
            toolpathId = findToolpathBy(phase.ID, tool);
            if (toolpathId != BaseModel.InvalidID)
            {
               // append the new geometry object to the existed toolpath 
               opResult = appendToToolpath(toolpathId);
               assignedLayer = true;
            }
            else
            {
               // create a new toolpath with the same phase and tool
               newToolId = toolModel.UpdateTool(tool, true);
               toolpathId = createToolpathObject(phase.ID, newToolId);
               if (toolpathId != BaseModel.InvalidID)
               {
                  myToolpaths.Add(new ToolpathEntry(toolpathId, phase.ID, tool));
                  opResult = true;
               }
            }
            if (opResult)
            {
               // Geometry is created only when a toolpath was found and extended or newly created;
               // its failure also fails the whole step.
               int objid = createObject(layerId);
               opResult = (objid != BaseModel.InvalidID);
               if (opResult)
               {
                  myCreatedGeomIDs.Add(objid);
               }
            }
         }
         catch (Exception exp)
         {
            abortTransaction();
            mc.AddMessage(MSG_TYPE.Critical, string.Format(TranslationController.tr("MSG_EXCEPTION_CREATING_NEW_TOOLPATH_OBJECT", this), opName), exp);
            return false;
         }

         if (!opResult)
         {
            abortTransaction();
            if (myModel.ErrorMessage != null)
            {
               // The build model's error message is used as a format string, with the operation
               // name as its first argument.
               mc.AddMessage(MSG_TYPE.Wrong, string.Format(myModel.ErrorMessage, opName));
            }
            else
            {
               mc.AddMessage(MSG_TYPE.Wrong, string.Format(TranslationController.tr("MSG_NEW_TOOLPATH_COULD_NOT_BE_CREATED", this), opName));
            }
            return false;
         }

         clearTemporaries();

         // Only a newly created toolpath is renamed, as the object name plus "NoSourceLayer_" plus
         // the tool name; for example "Object" and a tool named "T1" give
         // "ObjectNoSourceLayer_T1".
         if (!assignedLayer)
         {
            string toolName = doc.GetObjectName(newToolId);
            doc.SetObjectName(toolpathId, getObjectName() + "NoSourceLayer_" + toolName);
         }
         commitTransaction();

         // raise the created event
         IList<int> created = doc.AddedObjects();
         IList<int> modified = doc.ModifiedObjects();

         raiseNewObjectCreated(created);

         if (ObjectsModified != null && modified != null && modified.Count > 0)
         {
            ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.View2D, modified));
         }

         OperationUtilities.GetView2D().UpdateView();
         return true;
      }

      /// <summary>
      /// Returns InvalidID when there is no form or no selected layer. The -100 placeholder is
      /// mapped to the real "Not assigned" layer, which is created with true-width display if it is
      /// absent; its ID is stored in myCreatedLayerID.
      /// </summary>
      private int getDestinationLayer()
      {
         int layerid = BaseModel.InvalidID;
         if (OperationView != null)
         {
            FormCreateGeomBase myFormView = OperationView as FormCreateGeomBase;
            if (myFormView.SelectedLayer != null)
            {
               layerid = (myFormView.SelectedLayer as BaseDescriptorObject).ID;
               if (layerid == NotAssignedLayer.ID)
               {
                  layerid = myLayerModel.GetLayer(NotAssignedLayer.Name);
                  if (layerid == BaseModel.InvalidID)
                  {
                     layerid = myLayerModel.CreateNewLayer(NotAssignedLayer.Name);
                     myLayerModel.SetVisuMode(layerid, LayerModel.VM_TRUEWIDTH);
                     myCreatedLayerID = layerid;
                  }
               }
            }
         }
         return layerid;
      }

      /// <summary>
      /// Linear search returning the first entry with the same phase whose tool Equals the given
      /// one, or InvalidID when none matches.
      /// </summary>
      private int findToolpathBy(int thePhaseID, ToolClass theTool)
      {
         int result = BaseModel.InvalidID;
         foreach (ToolpathEntry entry in myToolpaths)
         {
            if (entry.PhaseID == thePhaseID && entry.Tool.Equals(theTool))
            {
               result = entry.ID;
               break;
            }
         }
         return result;
      }

      /// <summary>
      /// Hook for adding the new geometry to an existing toolpath; the base returns false, so reuse
      /// fails unless a derived class overrides it.
      /// </summary>
      protected virtual bool appendToToolpath(int theToolpathID)
      {
         return false;
      }

      /// <summary>
      /// Hook for creating a toolpath for a phase and tool; the base returns InvalidID, so toolpath
      /// creation fails unless a derived class overrides it.
      /// </summary>
      protected virtual int createToolpathObject(int thePhaseID, int theToolID)
      {
         return BaseModel.InvalidID;
      }

      protected void raiseNewObjectCreated(IList<int> theCreatedIds)
      {
         if (NewObjectsCreated != null)
         {
            NewObjectsCreated(this, new ObjectCollectionEventArgs(theCreatedIds));
         }
      }

      /// <summary>
      /// Hides the temporaries but keeps their IDs, so that a later clearTemporaries can still
      /// remove them.
      /// </summary>
      protected void eraseTemporaries()
      {
         var controller = OperationUtilities.GetView2D();
         if (myTempObjList.Count > 0)
         {
            foreach (int id in myTempObjList)
            {
               controller.DisplayerPrimitives.EraseTemporary(id);
            }
            controller.DisplayerPrimitives.UpdateTemporaryContext();
         }
      }

      /// <summary>
      /// Removes the temporaries for good and empties the list; the display context is refreshed
      /// only when there was something to remove.
      /// </summary>
      protected void clearTemporaries()
      {
         var controller = OperationUtilities.GetView2D();
         if (myTempObjList.Count > 0)
         {
            foreach (int id in myTempObjList)
            {
               controller.DisplayerPrimitives.RemoveTemporary(id);
            }
            controller.DisplayerPrimitives.UpdateTemporaryContext();
            myTempObjList.Clear();
         }
      }

      /// <summary>
      /// The form is prepared first and input handlers are hooked next; the 2D view's current mode
      /// is then saved and replaced by ShowAllLayers.
      /// </summary>
      protected override void startOperation()
      {
         startObjectCreation();
         resumeOperation();

         TabWindow mainView = (UILogicController.MainFrame.GetView(ViewType.View2D) as TabWindow);
         ViewWindow theView = mainView.View;

         // save the current viewmode and set it to showing all layers
         myInitialViewMode = theView.GetViewPort().ViewMode;
         theView.ChangeViewMode(enViewMode.ShowAllLayers);
      }

      /// <summary>
      /// The summary message appears only in toolpath mode when objects were made. Afterwards the
      /// mode goes back to Geometry and the per-run state is cleared, so the next start begins
      /// fresh.
      /// </summary>
      protected override void stopOperation()
      {
         clearTemporaries();
         suspendOperation();

         // raise final message if we created layer and geometry
         if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry
                 && myCreatedGeomIDs.Count > 0)
         {
            raiseGoodMessageForToolpath();
            ObjectTypeToCreate = CreationObjectType.Geometry;
            myCreatedGeomIDs.Clear();
            myCreatedLayerID = BaseModel.InvalidID;
         }

         TabWindow mainView = (UILogicController.MainFrame.GetView(ViewType.View2D) as TabWindow);
         ViewWindow theView = mainView.View;
         theView.ChangeViewMode(myInitialViewMode);

         // reset properties in static fields
         ObjectLayer = null;
         ObjectPhase = null;
         SourceLayers = null;
         ListTools = null;
      }

      private void raiseGoodMessageForToolpath()
      {
         IMessageController mc = UILogicController.MessageController;
         string message = string.Empty;
         string opName = OperationUtilities.CurrentOperationName;
         if (myCreatedLayerID != BaseModel.InvalidID)
         {
            message = TranslationController.tr("MSG_TOOLPATH_GEOMETRY_LAYER_CREATED", this);
            // Format arguments in order: operation name, number of geometry IDs, number of
            // toolpaths, and the name of the created layer.
            message = string.Format(message, new object[] {
            opName,
            myCreatedGeomIDs.Count,
            myToolpaths.Count,
            UILogicController.Document.GetObjectName(myCreatedLayerID)});
         }
         else
         {
            message = TranslationController.tr("MSG_TOOLPATH_GEOMETRY_CREATED", this);
            message = string.Format(message, opName,
                   myCreatedGeomIDs.Count,
                   myToolpaths.Count);
         }
         mc.AddMessage(MSG_TYPE.Info, message);
      }

      /// <summary>
      /// Turns off automatic display updates while points are being placed and forces KeyPreview
      /// on, so the main frame sees Escape before the focused control does.
      /// </summary>
      protected override void resumeOperation()
      {
         var controller = OperationUtilities.GetView2D();
         if (controller != null)
         {
            controller.ActivateExternalPointClickedHandler(true);
            controller.PointClicked += myPointClickedHandler;
            controller.PointMoved += myPointMovedHandler;
            mySavedMode = controller.DisplayerPrimitives.UpdateMode;
            controller.DisplayerPrimitives.UpdateMode = ViewUpdateMode.Off;
         }

         myMainFrameKeyPreview = UILogicController.MainFrame.KeyPreview;
         UILogicController.MainFrame.KeyPreview = true;
         UILogicController.MainFrame.KeyDown += myKeyDownHandler;
      }

      /// <summary>
      /// Undoes resumeOperation, hides temporaries and the form, then selects the objects this run
      /// created.
      /// </summary>
      protected override void suspendOperation()
      {
         var controller = OperationUtilities.GetView2D();
         if (controller != null)
         {
            controller.ActivateExternalPointClickedHandler(false);
            controller.PointClicked -= myPointClickedHandler;
            controller.PointMoved -= myPointMovedHandler;
            controller.DisplayerPrimitives.UpdateMode = mySavedMode;
         }
         eraseTemporaries();

         if (OperationView != null && (OperationView as FormCreateGeomBase).Visible)
         {
            (OperationView as FormCreateGeomBase).HideView();
         }
         if (myCreatedGeomIDs != null)
         {
            UILogicController.SelectionController.SetSelected(myCreatedGeomIDs);
         }
         else if (myToolpaths.Count > 0)
         {
            IList<int> ids = new List<int>(myToolpaths.Count);
            foreach (ToolpathEntry entry in myToolpaths)
            {
               ids.Add(entry.ID);
            }
            UILogicController.SelectionController.SetSelected(ids);
         }
         else
         {
            UILogicController.SelectionController.SetSelected(new List<int>());
         }

         UILogicController.MainFrame.KeyDown -= myKeyDownHandler;
         UILogicController.MainFrame.KeyPreview = myMainFrameKeyPreview;
      }

      /// <summary>
      /// Escape aborts the whole operation, and marking the key handled stops further processing of
      /// it.
      /// </summary>
      private void onKeyDown(object theSender, KeyEventArgs theArgs)
      {
         if (theArgs.KeyCode == Keys.Escape)
         {
            Abort();
            theArgs.Handled = true;
         }
      }

      /// <summary>
      /// Empty hook: derived operations collect the clicked points here.
      /// </summary>
      protected virtual void OnPointClick(object sender, ClickEventArgs args)
      {
      }

      /// <summary>
      /// Empty hook: derived operations update their preview here as the pointer moves.
      /// </summary>
      protected virtual void OnPointMoved(object sender, ClickEventArgs args)
      {
      }

      /// <summary>
      /// Refreshes the property view and redraws the form after the form reports a change.
      /// </summary>
      protected virtual void OnObjectModified(object sender, EventArgs e)
      {
         UILogicController.PropertyViewController.Refresh();
         if (OperationView != null)
         {
            (OperationView as FormCreateGeomBase).Update();
         }
      }

      /// <summary>
      /// Empty hook for derived operations to react to a change of mode in the form.
      /// </summary>
      protected virtual void OnModeValueChanged(object sender, EventArgs theArgs)
      {
      }

      /// <summary>
      /// Applying the form ends the current object's creation.
      /// </summary>
      protected override void onViewApply(object theSender, EventArgs theArgs)
      {
         endObjectCreation();
      }
      /// <summary>
      /// A new phase changes which layers are valid, so the list is rebuilt, which also resets the
      /// selection to "Not assigned".
      /// </summary>
      protected virtual void onCurrentPhaseChanged(object theSender, EventArgs theArgs)
      {
         if (ObjectTypeToCreate == CreationObjectType.ToolpathAndGeometry)
         {
            setLayersForToolpath();
         }
      }

      /// <summary>
      /// Name used in the creation message and as the prefix of new toolpath names; derived
      /// operations override it.
      /// </summary>
      protected virtual string getObjectName()
      {
         return "Object";
      }
   }
}
