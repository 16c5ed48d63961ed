/*
 * Sets up the controller's startup state as part of the partial UILogicController class.
 * initExampleDataSourcePaths subscribes display refreshes to unit and decimal-separator changes,
 * then builds SettingsConfiguration.ExampleDataSourcePath. If the example data folder is missing,
 * it falls back to a folder under common application data and seeds it with files. The init
 * override first calls base.init and registers parameters, then creates the machine and placement
 * controllers and the data, graphic, presentation and property view controllers. It also wires the
 * 2D, 3D and machine 2D views into the layer, display and selection controllers and routes
 * layer-panel buttons to batched commands.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using TD.SandDock;

namespace GALDELIO.CPro2DBase.UI
{
    public abstract partial class UILogicController : Core.UI.UILogicController
    {
        /// <summary>
        /// Builds the list of example data roots: the configured example path always comes first,
        /// followed by either its subfolders or one fallback folder.
        /// </summary>
        private void initExampleDataSourcePaths()
        {
            // Both subscriptions are made each time this method runs, so calling it again adds
            // duplicate handlers.
            UnitSystem.UnitSystemChangedEventHandler += UnitSystem_UnitSystemChangedEventHandler;
            NumberProvider.DecimalSeparatorChanged += (s, a) => { MainFrame.UpdateDisplayedValues(); };
            // Resets the list to a single entry before anything is appended, so earlier contents
            // are discarded.
            SettingsConfiguration.ExampleDataSourcePath = new string[] { SettingsConfiguration.GetExampleDataPath() };
            if (System.IO.Directory.Exists(SettingsConfiguration.GetExampleDataPath()))
            {
                var directories = System.IO.Directory.GetDirectories(SettingsConfiguration.GetExampleDataPath(), "*.*");
                foreach (var directory in directories)
                {
                    SettingsConfiguration.ExampleDataSourcePath = SettingsConfiguration.ExampleDataSourcePath.Add(directory.Replace(@"Example_data", Path.GetFileName(directory)));
                }
            }
            else
            {
                // The fallback folder sits under the suite's common application data path rather
                // than beside the configured example path.
                var programDataDirectory = $@"{AppHelper.GetCommonApplicationDataPath(AppHelper.SuiteName)}\GALDELIO_ExampleData";
                // Directory.CreateDirectory does not fail when the folder already exists, and
                // FullName yields its absolute path for use as a source entry.
                var examplePath = Directory.CreateDirectory(programDataDirectory).FullName;
            
                SettingsConfiguration.ExampleDataSourcePath = SettingsConfiguration.ExampleDataSourcePath.Add(examplePath);

                // This reads the example data path that the branch above found missing, so no
                // files are listed unless that folder exists by this point.
                string[] fileNames = Directory.Exists(SettingsConfiguration.GetExampleDataPath())
                    ? Directory.GetFiles(SettingsConfiguration.GetExampleDataPath(), "*.*")
                    : new string[0];

                foreach (string currentFile in fileNames)
                {
                    var fileName = Path.GetFileName(currentFile);
                    var destFilePath = Path.Combine(examplePath, fileName);
                    // Files already present in the fallback folder are left as they are, so copies
                    // kept from an earlier run are not overwritten.
                    if(!File.Exists(destFilePath))
                        File.Copy(currentFile, destFilePath, true);
                    // Attributes are reset to Normal for every listed file, whether it was just
                    // copied or already existed.
                    File.SetAttributes(destFilePath, FileAttributes.Normal);
                }
            }
        }

        /// <summary>
        /// Runs base initialisation first, then builds this controller's machine, view and property
        /// infrastructure in a fixed sequence.
        /// </summary>
        protected override void init()
        {
            base.init();

            registerParameters();
            // Gives new documents a default outline segmentation angle precision of 10; this runs
            // after registerParameters.
            PreferencesController.SetDefaultDocumentParameter(ParameterProvider.P_OUTLINE_SEGMENTATION_ANGLE_PRECISION, 10);

            //Handle again the file path (fix revert preferences)
            HandleStandardTemplatesFilePath();

            MachineProcessDatas = createMachineProcessDatas();
            PlacementController = createPlacementController();

            MachineLogicController = createMachineLogicController();

            createMachineControllers();

            MainFrame.DataViewFrame(ViewType.Attributes);

            var dataController = createDataViewController(ViewType.Operation, new ViewFrameData(MainFrame));
            dataController.NodePropertyProvider = NodePropertyProvider.Create;
            dataController.NodeIndexProvider = NodeIndexProvider.Create;

            var viewFrame2D = MainFrame.ViewFrame2D;

            create2DTabWindow3DForPresentation();

            createGraphicViewController(viewFrame2D, ViewType.View2D, false, false, false);

            createViewControllers();
            createPresentationsViewController();

            var viewFrame3D = MainFrame.ViewScene;
            
            // The handler is declared as null first so the anonymous method can refer to itself
            // and unsubscribe once it has run.
            System.EventHandler Handler = null;
            Handler = delegate (object SendingObject, EventArgs EventArguments)
            {
                // Inside the handler, the view is read through the frame. It supplies a scene from
                // the SceneWindow only when none is set, then stores the viewport transform mode
                // in mouseBoard for later use.
                var viewCtrl3D = ((DockableWindow)viewFrame3D).View;
                if (((ViewController)viewCtrl3D).VScene == null)
                    ((ViewController)viewCtrl3D).SetViewScene(((SceneWindow)viewFrame3D).GetViewScene());
                mouseBoard = (ViewTransformComponents)((ViewController)viewCtrl3D).VPort.VPortTrsfMode;

                // Restricts mouse interaction to the gizmo handler and applies autoHighlight both
                // to automatic toolpath colouring and to drawing highlights on top.
                mouseBoard.SelectMouseAction(MouseAction.GOBBOHandlerOnly);
                ((ViewController)viewCtrl3D).ToolpathColorAutoMode = autoHighlight;
                ((ViewControl)viewCtrl3D).HilightOnTop = autoHighlight;

                ((ViewControl)viewCtrl3D).ViewInitialized -= Handler;
            };

            //Var viewCtrl3D is not initilized yet to use it in the anonymous methode
            ((ViewControl)((DockableWindow)viewFrame3D).View).ViewInitialized += Handler;

            // The ViewInitialized subscription above is made before the 3D graphic view controller
            // is created here.
            createGraphicViewController(viewFrame3D, ViewType.View3D, false, false, false);

            var machineViewFrame2D = MainFrame.ViewFrame2DMachine;
            var machineViewController = createGraphicViewController(machineViewFrame2D, ViewType.View2DMachine, false, false, true);
            // A direct cast leaves a null result as null, so the check below skips highlight setup
            // when no controller is returned.
            var machine2Dview = (GraphicViewController) machineViewController;
            if (machine2Dview != null)
                machine2Dview.ViewControl.HilightOnTop = autoHighlight;

            var layerViewFrame = MainFrame.LayerViewFrame;
            // The layer view drives the 2D view as its main view, with the 3D and machine 2D views
            // added as secondary views; each of the three installs a display event listener.
            var layerView = ((ViewFrameLayer)layerViewFrame).LayerView;
            ((LayerViewController)layerView).SetMainView(ViewType.View2D);
            var view2D = (GraphicViewController)MainFrame.GetView(ViewType.View2D);
            view2D.InstallDisplayEventListener();

            ((LayerViewController)layerView).AddSecondaryView(ViewType.View3D);
            var view3D = (GraphicViewController)MainFrame.GetView(ViewType.View3D);
            view3D.InstallDisplayEventListener();

            ((LayerViewController) layerView).AddSecondaryView(ViewType.View2DMachine);
            var view2dMachine = (GraphicViewController)MainFrame.GetView(ViewType.View2DMachine);
            view2dMachine.InstallDisplayEventListener();
            // The machine 2D view is parented to the main 2D view; it is not installed into the
            // display or selection controllers below.
            view2dMachine.SetParentController(view2D);

            DisplayController.InstallDisplayView(view2D);
            DisplayController.InstallDisplayView(view3D);

            SelectionController.InstallSelectionView(view2D);
            SelectionController.InstallSelectionView(view3D);

            ((LayerViewController)layerView).CurrentLayerChanged += (s, a) => { updateView2D(); updateView3D(); };
            ((ViewFrameLayer)layerViewFrame).NewLayer += (s, a) => { EventManager.InvokeEventForcedBatch(EventManager.CmdNEWLAYER, MainFrame, null, null); };
            ((ViewFrameLayer)layerViewFrame).DelLayer += (s, a) => { EventManager.InvokeEventForcedBatch(EventManager.CmdDELETELAYER, MainFrame, null, null); };
            ((ViewFrameLayer)layerViewFrame).UpLayer += (s, a) => { EventManager.InvokeEventForcedBatch(EventManager.CmdRAISELAYER, MainFrame, null, null); };
            ((ViewFrameLayer)layerViewFrame).DownLayer += (s, a) => { EventManager.InvokeEventForcedBatch(EventManager.CmdLOWERLAYER, MainFrame, null, null); };
            ((ViewFrameLayer)layerViewFrame).SelectLayerObjects += (s, a) => { EventManager.InvokeEventForcedBatch(EventManager.CmdSELECTLAYEROBJECTS, MainFrame, null, null); };

            var faultMonitorViewFrame = (ViewFrameFaultMonitor)MainFrame.FaultMonitorViewFrame;
            var faultMonitor = faultMonitorViewFrame.FaultMonitorPanel;
            var faultMonitorController = (FaultMonitorController) faultMonitor;
            // The fault monitor panel is shown without its zoom view.
            faultMonitorController.ShowZoomView = false;

            // Registers the localized display name for the Parameter view type using the
            // "tipParameter" string.
            GALDELIO.Core.UI.Common.DisplayController.AddViewTypeName(ViewType.Parameter, StringTableDefault.GetString("tipParameter", MultipleLanguageStrings.SingleNameSpace));

            PropertyViewController = createPropertyViewController(MainFrame.PropertyViewFrame.PropertyGrid, createPropertyFactory());
            PropertyViewController.PropertyFactory = createPropertyFactory();
        }
    }
}
