using System;
using System.Linq;
using System.Xml.Schema;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.UI
{
   /// <summary>
   /// Zentrale Klasse zum Verwalten aller Steuerelemente und Objekte (-controller).
   /// Diese Klasse bekommt alle Events, welche in den Steuerelementen stattfinden 
   /// und steuert die Objektecontroller, dadurch erfolgt dann auch die Aktualisierung der Steuerelemente
   /// </summary>
   public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
   {
      #region Methods
      public override object GetDefaultParameterValue(int theParameter)
      {
         object aValue = null;

         // Parameter ids handled here get this program's own defaults; any id not listed falls
         // through to the base controller, so adding a case overrides the inherited default for
         // that id.
         switch (theParameter)
         {
            case 17:
               aValue = 10;
               break;

            case 18:
               aValue = Core.Client.IContracts.Enumerations.State.SwitchState.On;
               break;

            case 1027:
               aValue = false;
               break;

            case 1052:
               aValue = true;
               break;

            case 1053:
               aValue = false;
               break;

            case 1054:
               aValue = false;
               break;

            case 1055:
               aValue = false;
               break;

            case 1056:
               aValue = true;
               break;

            case 1057:
               aValue = false;
               break;

            case 1058:
               aValue = 1;
               break;

            case 1059:
               aValue = 3;
               break;

            case 1060:
               // The default for 1060 is a string resolved at run time from the shared string
               // table rather than a literal.
               aValue = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(96944);
               break;

            case 1061:
               aValue = DataTypeHPGL.Toolpath;
               break;

            case 1062:
               aValue = 0.025;
               break;

            case 1063:
               aValue = LengthUnits.Millimeter;
               break;
            
            default:
               // Unknown ids must still reach the base class, otherwise every inherited parameter
               // would default to null.
               aValue = base.GetDefaultParameterValue(theParameter);
               break;
         }

         return aValue;
      }
      protected virtual void createMachineControllers()
      {
         // The process data is created before the placement and machine controllers, which are
         // built afterwards and may rely on it.
         myProcessDatas = this.createMachineProcessDatas();

         // eigenen PlacementController zur Verfuegung stellen
         myPlacementController = this.createPlacementController();

         myMachineController = this.createMachineLogicController();
      }

      protected virtual MachineProcessDatas createMachineProcessDatas()
      {
         return new MachineProcessDatas();
      }
      protected virtual PlacementController createPlacementController()
      {
         return new PlacementController();
      }

      /// <summary>
      /// Steuerelemente aufbauen und verknüpfen
      /// </summary>
      protected override void createViewControllers()
      {
         // The machine controllers that the view controllers of derived controllers hook into.
         createMachineControllers();
         // The base views are created first; the lookups below assume myMainFrame is a
         // FormMainFrame and would fail on a null reference otherwise.
         base.createViewControllers();

         FormMainFrame aFormMainFrame = myMainFrame as FormMainFrame;

         // Verbindung DataView und DataViewController herstellen
         this.createDataViewController(ViewType.ObjectData, aFormMainFrame.DataViewFrame(ViewType.ObjectData));
         DataViewController aDataViewController = this.createDataViewController(ViewType.DataList, aFormMainFrame.DataViewFrame(ViewType.DataList));
         DataViewNodeTextProvider aTextProvider = new DataViewNodeTextProvider();
         aDataViewController.NodePropertyProvider = aTextProvider;
         // The text provider has to be added as a root provider before it can be selected for the
         // data list.
         aDataViewController.NodeIndexProvider = aTextProvider;

         ViewController aView2DViewController = this.createGraphicViewController(aFormMainFrame.ViewFrame2D, ViewType.View2D, true, true, true);
         aView2DViewController.DeleteAndMoveEnabled = aFormMainFrame.ViewBar.DeleteAndMoveToggle.Checked;
         // The frame's scene (overview) window shows the 2D view.
         aView2DViewController.SetViewScene(((GALDELIO.Core.UI.View3D.DockableWindow)myMainFrame.GetView(ViewType.Scene)).View.GetViewScene());
         EventHandler aInitView2DHandler = new EventHandler(onInitView2D);
         // The same handler is attached to both the control and its inner view control, so
         // initView2D may run twice; onInitView2D skips activation when the sender is a ViewScene.
         aView2DViewController.VPort.ViewInitialized += aInitView2DHandler;
         aView2DViewController.VPort.CursorMoved += new EventHandler<ClickEventArgs>(onCursorMovedView2D);
         aView2DViewController.VScene.ViewInitialized += aInitView2DHandler;

         ViewController aView3DViewController = this.createGraphicViewController(aFormMainFrame.ViewFrame3D, ViewType.View3D, true, false, true);
         aView3DViewController.VPort.ViewInitialized += new EventHandler(onInitView3D);
         // Both views are marked active even though only one of them gets focus when it loads.
         aView2DViewController.IsActive = true;
         aView3DViewController.IsActive = true;

         ViewController aMachViewController = this.createGraphicViewController(aFormMainFrame.ViewFrame2DMachine, ViewType.MachView, true, true, true);
         aMachViewController.VPort.ViewInitialized += new EventHandler(onInitMachView);
         aMachViewController.VPort.CursorMoved += new EventHandler<ClickEventArgs>(onCursorMovedUserView3);

         aView2DViewController.VPort.MouseSensitive = true;
         aView2DViewController.VScene.MouseSensitive = true;
         // The 3D view is not made mouse sensitive here, so cursor tracking only comes from the 2D
         // and machine views.
         aMachViewController.VPort.MouseSensitive = true;

         // Verbindung zwischen LayerView und LayerViewController herstellen
         ViewFrameLayer aLayerView = aFormMainFrame.LayerViewFrame;
         LayerViewController aLayerViewController = new LayerViewController(aLayerView.LayerView);
         ((SelectionView)aLayerViewController).PopupRequested += myPopupHandlerMethod;
         aLayerViewController.SetMainView(ViewType.View2D);
         // The layer panel follows the 3D view only when the main frame actually has a 3D view
         // area.
         if (myMainFrame.GetView(ViewType.View3D) != null)
            aLayerViewController.AddSecondaryView(ViewType.View3D);

         // The layer controller is registered with the display and selection controllers so that
         // layer visibility and selection stay in step with the views.
         myDisplayController.InstallDisplayView(aLayerViewController);
         mySelectionController.InstallSelectionView(aLayerViewController);
         aLayerViewController.CurrentLayerChanged += new EventHandler(this.updateCurrentObjects);

         aLayerView.NewLayer += new EventHandler(aLayerViewController.OnNewLayer);
         aLayerView.DelLayer += new EventHandler(aLayerViewController.OnDeleteLayer);
         aLayerView.UpLayer += new EventHandler(aLayerViewController.OnUpLayer);
         aLayerView.DownLayer += new EventHandler(aLayerViewController.OnDownLayer);
         aLayerView.SelectLayerObjects += new EventHandler(aLayerViewController.OnSelectLayerObjects);

         // Anzeige des FaultMonitors
         myFaultMonitorCtrl = new FaultMonitorController(aFormMainFrame.FaultMonitorViewFrame.FaultMonitorPanel);
         // The fault monitor starts hidden and is shown only when it is needed.
         myFaultMonitorCtrl.Visible = false;
         // The exit closes the fault monitor: it saves its faults and archives them when auto archiving is on.
         ((OperationExit)myOperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.ApplicationExit)).Exiting += myFaultMonitorCtrl.ShutDown;

         SetViewHandler(ViewType.GeometryList, CreateViewHandler(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(96958), this));
         SetViewHandler(ViewType.MachView, CreateViewHandler(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(96996), this));

         // The property panel is built last with the factory from createPropertyFactory;
         // onPreferencesChanged later casts that factory back to PropertyFactory.
         myPropertyViewController = this.createPropertyViewController(aFormMainFrame.PropertyViewFrame.PropertyGrid, this.createPropertyFactory());
      }

      protected virtual IPropertyFactory createPropertyFactory()
      {
         return new PropertyFactory();
      }

      private void onInitView2D(object theSender, EventArgs theArgs)
      {
         this.updateView2D();
         // A ViewScene sender is skipped because only ViewControl instances can be passed to
         // ActivateView.
         if (!(theSender is ViewScene))
            this.ViewActivator.ActivateView(theSender as ViewControl);
      }

      private void onInitView3D(object theSender, EventArgs theArgs)
      {
         this.updateView3D();
         if (!(theSender is ViewScene))
            this.ViewActivator.ActivateView(theSender as ViewControl);
      }

      private void onInitMachView(object theSender, EventArgs theArgs)
      {
         // Unlike the 2D and 3D handlers, activation here is unconditional, so the machine view
         // cursor can be changed before the view becomes active.
         this.UpdateMachiningView();

         // der Mauszeiger der ViewArea im Streamingfenster soll, noch ehe der MachView aktiv werden kann, 
         //trotzdem verändert werden können, die ActView-ID muss deshalb hier gesetzt werden
         this.ViewActivator.ActivateView(theSender as ViewControl);
      }

      /// <summary>
      /// Ereignismethode für die Cursor-Bewegung im 2D-View in der Steuerung
      /// </summary>
      protected virtual void onCursorMovedView2D(object theSender, ClickEventArgs theArgs)
      {
         // A null argument is ignored so that the position bar keeps its last value.
         if (theArgs != null)
            (myMainFrame as FormMainFrame).SetCursorCoords(theArgs.X, theArgs.Y);
      }

      protected virtual void onCursorMovedUserView3(object theSender, ClickEventArgs theArgs)
      {
         if (theArgs != null)
            (myMainFrame as FormMainFrame).SetCursorCoords(theArgs.X, theArgs.Y);
      }

      /// <summary>
      /// Das aktuelle Dokument setzen.
      /// </summary>
      protected override bool setDocument(IDocument theNewDocument, bool theIsQuietMode)
      {
         // With a null document nothing is wired and the method still returns false.
         OccDocument aDocument = null;  // korrektes Dokument

         if (theNewDocument != null)
         {
            // alle Daten für die Datenansicht werden benötigt
            myDataViewRootObjects[ObjectType.Layer] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97036), true);
            // Each object type gets its own root entry in the data view, registered before the
            // models receive the document.
            myDataViewRootObjects[ObjectType.Alaz] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97082), true);
            myDataViewRootObjects[ObjectType.Operation] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97122), true);
            myDataViewRootObjects[ObjectType.Toolpath] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97154), true);
            myDataViewRootObjects[ObjectType.Header] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97176), true);
            myDataViewRootObjects[ObjectType.Tool] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97206), true);
            myDataViewRootObjects[ObjectType.VirtualAlaz] = theNewDocument.AddRootObjectType(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(97230), true);

            // If the document is not an OccDocument this is null, and the models are then given
            // null.
            aDocument = theNewDocument as OccDocument;

            myApertureModel.Document = aDocument;
            myToolpathModel.SetDocument(aDocument);
            myPhaseModel.SetDocument(aDocument);
            myLayerModel.SetDocument(aDocument);

            // The views are refreshed only after every model holds the new document.
            this.updateDocumentViews();
         }

         return  false;
      }
      
      /// <summary>
      /// DisplayViews initialisieren.
      /// </summary>
      protected virtual void initViewControllers()
      {
         foreach (IDisplayView aView in myDisplayController.DisplayViews(ViewType.MachView))
         {
            ViewController aViewController = (ViewController)aView;
            this.initViewController(aViewController);
         }
         // -1 marks both head positions as not yet known, so the next position update is always
         // applied.
         myCurrentHeadPositionPrs1 = -1;
         myCurrentHeadPositionPrs2 = -1;

         // The 2D area is activated unless streaming is running on a document that has at least
         // one header object; in that case the machine view keeps focus.
         if (!this.MachineController.IsStreamingActive
            || Document == null
            || Document.GetObjects(ObjectType.Header).Count == 0)
            (MainFrame as FormMainFrame).ViewFrame2D.Activate();
      }

      /// <summary>
      /// Event-Handler für die Benutzereinstellungen
      /// </summary>
      /// <param name="theDocChanged"></param>
      protected override void onPreferencesChanged(bool theDocChanged)
      {
         double aSampleTime;
         int aNumVal;
         OperationGeomEditor aGeomEditor;

         // alles mit den neu eingestellten Parametern wieder berechnen
         base.onPreferencesChanged(theDocChanged);

         // The sample time is read once and passed to both the geometry editor and the property
         // factory so that they stay in agreement.
         aSampleTime = myPrefController.GetDoubleValue(null, 1037);

         // maximale Anzahl Koordinaten (Operation | Geometrieeditor)
         aNumVal = myPrefController.GetIntegerValue(null, 1034);
         aGeomEditor = (OperationGeomEditor)myOperationStack.GetOperation((int)OperationID2DBase.EditGeometry, false);
         if (aGeomEditor != null)
         {
            aGeomEditor.SetPrecision(aSampleTime);
            // Only a positive limit replaces the editor's maximum object count; zero or a negative
            // value keeps the current setting.
            if (aNumVal > 0)
               aGeomEditor.MaxObjectNumber = aNumVal;
         }

         (myPropertyViewController.PropertyFactory as PropertyFactory).SampleTime = aSampleTime;

         // The views are rebuilt after the base class has applied the new preferences, so they
         // pick up the updated values.
         this.updateView2D();
         this.updateView3D();

         this.UpdateMachiningView();

         // der aktuelle Blickwinkel (Phi, Theta)
         this.updateWatchMode();

         // Klappt das Setzen der Tool-Library des Users?
         this.setToolLibraryUserLevel();

         // Einstellungen für Leiterbahnen
         this.showHideConductors();
      }
        #endregion Methods

      private readonly System.Collections.Generic.Dictionary<ViewType, object> myViewHandlers = new System.Collections.Generic.Dictionary<ViewType, object>();
      private readonly ViewActivator myViewActivator = new ViewActivator();

      /// <summary>Keeps which graphic view is the active one.</summary>
      public ViewActivator ViewActivator
      {
         get { return myViewActivator; }
      }

      /// <summary>
      /// Creates the handler of a view from its type name, handing it this controller; null when the type is not found.
      /// </summary>
      protected static object CreateViewHandler(string theTypeName, UILogicController theController)
      {
         Type aType = Type.GetType(theTypeName);
         return aType == null ? null : Activator.CreateInstance(aType, theController);
      }

      /// <summary>
      /// Registers the handler of a view type.
      /// </summary>
      protected void SetViewHandler(ViewType theViewType, object theHandler)
      {
         myViewHandlers[theViewType] = theHandler;
      }

      /// <summary>
      /// Brings the views up to date with the new document.
      /// </summary>
      protected virtual void updateDocumentViews()
      {
         this.updateView2D();
         this.updateView3D();
         this.UpdateMachiningView();
      }

      /// <summary>
      /// Creates and draws the machine presentations (areas) of a machining view.
      /// </summary>
      protected virtual void initViewController(ViewController theViewController)
      {
         this.createPresentationsMachineView(theViewController);
         this.drawPresentationsMachineView(theViewController);
      }

      /// <summary>
      /// Shows or hides the conductor (geometry) objects in the object list when the preference changed.
      /// </summary>
      protected virtual void showHideConductors()
      {
         bool aShow = Convert.ToBoolean(GetDefaultParameterValue((int)Parameter2DBase.ShowGeomInDataView));
         if (myPrefController.IsValueFound(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SettingsDiverse.SETTINGS_ID))
            aShow = myPrefController.GetBoolValue(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SettingsDiverse.SETTINGS_ID);
         if (aShow == myPreviousShowConductors)
            return;
         myPreviousShowConductors = aShow;
         if (Document != null)
         {
            foreach (IDisplayView aView in myDisplayController.DisplayViews(ViewType.ObjectData))
               aView.EraseAll();
            // the list shows again all it lists: the geometry containers, apertures, 2.5D geometry, property containers and texts
            IDocument aDocument = Document;
            DisplayNewObjects(null, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(new[] { ObjectType.GeomContainer, ObjectType.Aperture,
               ObjectType.Geom25, ObjectType.PropertyContainer, ObjectType.Text }.SelectMany(t => aDocument.GetObjects(t)).ToList()));
         }
      }

      /// <summary>
      /// Hands a stored preference to a view's settings under its id.
      /// </summary>
      protected void applyPreferences(System.Collections.Generic.IDictionary<int, object> theSettings, int theParameter)
      {
         if (myPrefController.IsValueFound(null, theParameter))
            theSettings[theParameter] = myPrefController.GetStringValue(null, theParameter);
      }

      /// <summary>
      /// Sets the caption of the docking window that holds a view.
      /// </summary>
      protected void setViewCaption(System.Windows.Forms.Control theView, string theCaption)
      {
         for (System.Windows.Forms.Control aControl = theView; aControl != null; aControl = aControl.Parent)
         {
            if (aControl is TD.SandDock.DockControl)
            {
               aControl.Text = theCaption;
               return;
            }
         }
      }

      /// <summary>Set while an operation works on objects internally.</summary>
      public bool IsInternalOperation { get; set; }

      /// <summary>Whether objects that an internal operation creates are shown.</summary>
      public bool EnableShowObjects { get; set; }
    }
}
