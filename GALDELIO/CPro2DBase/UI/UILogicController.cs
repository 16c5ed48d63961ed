/*
 * Extends the core UI controller with the board-processing front end. The constructor creates
 * empty aperture, layer, toolpath and phase models and builds the list of example data folders,
 * copying installed examples into a profile folder when the expected folder is absent. Init is
 * called later with the main frame and first runs the base initialisation. It then sets the
 * selection provider, declares which object types copy and paste accept, warns about weak hardware
 * unless a debug variable is set, adjusts operations and help, and copies user files without
 * overwriting existing ones. Static accessors reach the single instance through the base Instance,
 * and unit or decimal separator changes make the main frame refresh its shown values.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.ATE;
using ApplicationException = System.ApplicationException;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.UI
{
	public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
	{
		#region constants

		/// <summary>
		/// Maps an object type to its root object id in the data view; created empty in the
		/// constructor and read through GetDataViewRootObject.
		/// </summary>
		protected Dictionary<GALDELIO.Core.IContracts.ObjectType, int> myDataViewRootObjects;

		/// <summary>
		/// These models are created in the constructor with null or empty sources, so they exist
		/// before Init runs.
		/// </summary>
		protected ApertureListModel myApertureModel;
        private GALDELIO.Core.OCC.Common.LayerModel myLayerModel;
        protected ToolpathModel myToolpathModel;
        protected PhaseModel myPhaseModel;
		/// <summary>
		/// Created in Init, so it is null until Init has run.
		/// </summary>
		protected ToolpathSelectionController myToolpathSelectionController;
        protected GALDELIO.Core.UI.FaultMonitorController myFaultMonitorCtrl;
        protected GALDELIO.Core.UI.Common.PropertyViewController myPropertyViewController;
        /// <summary>
        /// createGraphicViewControllerInternal reads its PlacementConverter when a machine view is
        /// built, so it must be set before such a view is created.
        /// </summary>
        protected MachineProcessDatas myProcessDatas;

		protected PlacementController myPlacementController;

        protected MachineLogicController myMachineController;

		/// <summary>
		/// Smallest screen resolution, 1024 by 768, handed to the graphics card check in Init.
		/// </summary>
		private readonly Size minGraphicRes = new Size(1024, 768);
		/// <summary>
		/// Graphics card names handed to the card check in Init as not acceptable.
		/// </summary>
		private readonly string[] bannedGraphicCards = new[]{"Intel(R) GMA X3100"};

		#endregion ~constants

		#region member fields

		private bool myPreviousShowConductors;

		protected TemplateInfo[] myTemplates;

		private double myActualPositionX = Double.PositiveInfinity;
		private double myActualPositionY = Double.PositiveInfinity;
		private int myCurrentHeadPositionPrs1 = -1;
		private int myCurrentHeadPositionPrs2 = -1;

		public Color HeadColor = Color.Red;
		public double HeadSize = 16;

        protected bool myMachPrsCreated = false;
        protected int myMaxWorkAreaPrsID = -1;
        protected int myWorkAreaPrsID = -1;
        protected int myMaterialAreaPrsID = -1;

        private GALDELIO.Core.UI.ViewPageOutlines myPageOutlines;
        /// <summary>
        /// Exists from construction on; Init attaches autoWatch to its Tick event.
        /// </summary>
        private System.Windows.Forms.Timer myWatchModeTimer = new System.Windows.Forms.Timer();

        #endregion member fields

        protected abstract MachineLogicController createMachineLogicController();

		#region init

		/// <summary>
		/// late initialization, when create object was not allowed (e.g proto precisiontable)
		/// </summary>
		protected abstract void initTemplates();

        public GALDELIO.Core.UI.FaultMonitorController FaultMonitor
        {
            get
            {
                return myFaultMonitorCtrl;
            }
        }

        #endregion

        #region accessors

        /// <summary>
        /// Casts the base Instance directly, so a missing instance gives a NullReferenceException
        /// and an instance of another type an InvalidCastException; Instance2DBase uses as instead
        /// and returns null in both cases.
        /// </summary>
        public static GALDELIO.Core.UI.Common.PropertyViewController PropertyViewController
        {
            get
            {

                return ((UILogicController)GALDELIO.Core.UI.UILogicController.Instance).myPropertyViewController;
            }

        }

		public static UILogicController Instance2DBase
		{
			get
			{
				return UILogicController.Instance as UILogicController;
			}
		}

        public MachineProcessDatas ProcessDatas
        {
            get
            {
                return myProcessDatas;
            }
        }

		public PlacementController PlacementController
		{
			get { 
				return myPlacementController; 
			}
		}

        public MachineLogicController MachineController
        {
            get
            {
                return myMachineController;
            }
        }

		#endregion ~accessors

		#region methods

        /// <summary>
        /// A type without an entry yields -1, so callers test for -1 instead of catching
        /// KeyNotFoundException.
        /// </summary>
        public int GetDataViewRootObject(GALDELIO.Core.IContracts.ObjectType theType)
        {
            if (myDataViewRootObjects.ContainsKey(theType))
                return myDataViewRootObjects[theType];
            return -1;
        }

		/// <summary>
		/// The example data paths are set up here, before Init, so
		/// SettingsConfiguration.ExampleDataSourcePath is filled as soon as the controller exists.
		/// </summary>
		public UILogicController()
		{
            myDataViewRootObjects = new Dictionary<GALDELIO.Core.IContracts.ObjectType, int>();
            myApertureModel = new ApertureListModel(null, string.Empty);
            myLayerModel = new LayerModel(null);
            myToolpathModel = new ToolpathModelExt(null);
            myPhaseModel = new PhaseModel(null);

		    myWorkAreaPrsID = -1;
            myMaxWorkAreaPrsID = -1;
            myMaterialAreaPrsID = -1;
            initExampleDataSourcePaths();
		}

        /// <summary>
        /// The example data folder always comes first in
        /// SettingsConfiguration.ExampleDataSourcePath. If that folder exists, each direct
        /// subfolder is appended; otherwise a GALDELIO_ExampleData folder under the global profile
        /// path is created, appended and filled with the installed example files. The handlers
        /// added here cast MainFrame to FormMainFrame only when an event fires.
        /// </summary>
        private void initExampleDataSourcePaths()
        {
            UnitSystem.UnitSystemChangedEventHandler += UnitSystem_UnitSystemChangedEventHandler;
            NumberProvider.DecimalSeparatorChanged += (s, a) => { ((FormMainFrame)MainFrame).UpdateDisplayedValues(); };
            SettingsConfiguration.ExampleDataSourcePath = new string[] { SettingsConfiguration.GetExampleDataPath() };
            if (System.IO.Directory.Exists(SettingsConfiguration.GetExampleDataPath()))
            {
                // Only direct subfolders are listed; deeper levels are not added.
                var directories = System.IO.Directory.GetDirectories(SettingsConfiguration.GetExampleDataPath(), "*.*");
                foreach (var directory in directories)
                {
                    // The text Example_data in the subfolder path is replaced by the subfolder's
                    // own name, e.g. C:\D\Example_data\Boards becomes C:\D\Boards\Boards.
                    SettingsConfiguration.ExampleDataSourcePath = SettingsConfiguration.ExampleDataSourcePath.Concat(new[] { directory.Replace(@"Example_data", Path.GetFileName(directory)) }).ToArray();
                }
            }
            else
            {
                var programDataDirectory = $@"{SettingsConfiguration.GetGlobalProfilePath()}\GALDELIO_ExampleData";
                // Directory.CreateDirectory returns the existing folder without error, so later
                // starts reuse it.
                var examplePath = Directory.CreateDirectory(programDataDirectory).FullName;
            
                SettingsConfiguration.ExampleDataSourcePath = SettingsConfiguration.ExampleDataSourcePath.Concat(new[] { examplePath }).ToArray();

                // The installed example data are copied there.
                string[] fileNames = Directory.GetFiles(SettingsConfiguration.GetExampleDataSourcePath(), "*.*");

                // An existing copy is kept, but the normal attribute is set on every target file,
                // copied or not, which clears a read-only flag.
                foreach (string currentFile in fileNames)
                {
                    var fileName = Path.GetFileName(currentFile);
                    var destFilePath = Path.Combine(examplePath, fileName);
                    if(!File.Exists(destFilePath))
                        File.Copy(currentFile, destFilePath, true);
                    File.SetAttributes(destFilePath, FileAttributes.Normal);
                }
            }
        }

        /// <summary>
        /// A change of the unit system refreshes the shown values as a change of the decimal separator does.
        /// </summary>
        private void UnitSystem_UnitSystemChangedEventHandler(object theSender, EventArgs theArgs)
        {
            ((FormMainFrame)MainFrame).UpdateDisplayedValues();
        }


		/// <summary>
		/// Builds the message controller on the list view of the main frame's message frame and
		/// wires its count and active-type events to that frame, so the frame follows the messages.
		/// It also shares myDisplayController. myMainFrame must be a FormMainFrame.
		/// </summary>
		protected override GALDELIO.Core.UI.Common.MessageViewController createMessageViewController()
		{
            GALDELIO.Core.UI.ViewFrameMessage frame = ((FormMainFrame)myMainFrame).MessageViewFrame;
            GALDELIO.Core.UI.Common.MessageViewController theMessageViewController = new GALDELIO.Core.UI.Common.MessageViewController(frame.ListView);

			theMessageViewController.MessageCountChanged += new EventHandler<GALDELIO.Core.UI.Common.MessageViewController.MessageEventArgs>(frame.OnMessageCountChanged);
			theMessageViewController.MessageTypeActiveChanged += new EventHandler<GALDELIO.Core.UI.Common.MessageViewController.MessageEventArgs>(frame.OnMessageTypeActiveChanged);

			theMessageViewController.DisplayController = myDisplayController;

			return theMessageViewController;
		}

		/// <summary>
		/// Only the machine view gets a MachViewController. Its window comes from an as cast to
		/// MachViewWindow, which gives null for another view class, and it uses the placement
		/// converter of myProcessDatas; isNIS is not passed on. Every other view type is built by
		/// the base.
		/// </summary>
		protected override GALDELIO.Core.UI.View3D.ViewController createGraphicViewControllerInternal(GALDELIO.Core.UI.View3D.TabWindow theView, GALDELIO.Core.IContracts.ViewType theViewType, bool isNIS, bool isPritalio)
		{
			if (GALDELIO.Core.IContracts.ViewType.Mach == theViewType)
			{
                GALDELIO.CPro2DBase.OCC.Algo.MachViewWindow window = theView.View as GALDELIO.CPro2DBase.OCC.Algo.MachViewWindow;
                return new GALDELIO.CPro2DBase.OCC.Algo.MachViewController(window, theViewType, myProcessDatas.PlacementConverter, isPritalio);
			}
			return base.createGraphicViewControllerInternal(theView, theViewType, isNIS, isPritalio);
		}

        #region init

        /// <summary>
        /// The base Init must run first, because the steps below use mySelectionController,
        /// myOperationTracker and myOperationStack. The method returns true whatever the base
        /// returns.
        /// </summary>
        public override bool Init(GALDELIO.Core.UI.FormMainFrame theMainFrame, OperationTracker theOperationTracker)
        {
            base.Init(theMainFrame, theOperationTracker);

            mySelectionController.SelectionProvider = new SelectionWithReferences();
            myOperationTracker.SetEnabledState((int)OperationID.Options, true);

            GALDELIO.Core.UI.OperationClipboard copyOp = myOperationStack.GetOperation((int)OperationID.Copy) as GALDELIO.Core.UI.OperationClipboard;
            // The same dictionary with the seven object types is handed to both copy and paste, so
            // both operations accept the same set; the capacity matches the seven entries.
            Dictionary<ObjectType, bool> copyAvailableTypes = new Dictionary<ObjectType, bool>(7);
            copyAvailableTypes.Add(ObjectType.Toolpath, false);
            copyAvailableTypes.Add(ObjectType.Contour, false);
            copyAvailableTypes.Add(ObjectType.Drillhole, false);
            copyAvailableTypes.Add(ObjectType.Cutting, false);
            copyAvailableTypes.Add(ObjectType.OutlineObject, false);
            copyAvailableTypes.Add(ObjectType.Measurement, false);
            copyAvailableTypes.Add(ObjectType.Fiducial, false);

            // Copy or paste may be absent or of another class; the as cast then yields null and
            // the step is skipped.
            if (copyOp != null)
                copyOp.SetCopyAvailableTypes(copyAvailableTypes);

            GALDELIO.Core.UI.OperationClipboard pasteOp = myOperationStack.GetOperation((int)OperationID.Paste) as GALDELIO.Core.UI.OperationClipboard;
            if (pasteOp != null)
                pasteOp.SetCopyAvailableTypes(copyAvailableTypes);

			setToolLibraryUserLevel();

            // The hardware check runs only when the environment variable named by
            // ConstSettingsCreator.DBG is unset. One warning appears if the edition is
            // unsupported, any CPU, RAM, disk or graphics card check fails, or graphics devices
            // exist without an OpenGL device; a second appears when no graphics device is found,
            // so both can show.
            if (Environment.GetEnvironmentVariable(ConstSettingsCreator.DBG) == null)
            {
                if (!GALDELIO.Core.Utility.SystemInfo.SystemInfo.SupportsCircuitPro
                    || !GALDELIO.Core.Utility.SystemInfo.SystemInfo.IsCpuOK(2000)
                    || !GALDELIO.Core.Utility.SystemInfo.SystemInfo.IsRamOk(2000L)
                    || !GALDELIO.Core.Utility.SystemInfo.SystemInfo.IsDiskOk(2000L)
                    || !GALDELIO.Core.Utility.SystemInfo.SystemInfo.IsGraphicCardOk(128L, minGraphicRes, bannedGraphicCards)
                    || (GALDELIO.Core.Utility.SystemInfo.SystemInfo.GetGraphicsDeviceCount() > 0 && GALDELIO.Core.Utility.SystemInfo.SystemInfo.GetOpenGLDeviceCount() < 1))
                    MessageBox.Show(TranslationController.tr("", this), TranslationController.tr("", this));

                if (GALDELIO.Core.Utility.SystemInfo.SystemInfo.GetGraphicsDeviceCount() < 1)
                    MessageBox.Show(TranslationController.tr("", this), TranslationController.tr("", this));
            }

            myWatchModeTimer.Tick += new EventHandler(autoWatch);

            myOperationStack.AddOperation((int)OperationID2DBase.EditGeometry, ControlResources.ToolbarSeparator);
            myOperationStack.AddOperation((int)OperationID2DBase.AnchorPointProvider, ControlResources.ToolbarSeparator);
            myOperationStack.RemoveOperation((int)OperationID2DBase.SelectionFilters);

			myOperationTracker.StartTracking(false, (int)OperationID.Help);
            myOperationTracker.AbortTracking();

            myToolpathSelectionController = new ToolpathSelectionController();
            // The shared BoardObjectOperations instance handles both general commands and data
            // view commands.
            CommandExec.RegisterHandler(GALDELIO.Core.UI.PartProcessing.BoardObjectOperations.Instance);
            CommandExec.RegisterDataviewHandler(GALDELIO.Core.UI.PartProcessing.BoardObjectOperations.Instance);

            // This is a direct cast, unlike the as casts above, so a Help operation of another
            // class throws InvalidCastException. The Copy/Move operation is added as a help item
            // under its localization key before Initialize receives the help folders.
            GALDELIO.Core.UI.OperationHelp helpOp = (GALDELIO.Core.UI.OperationHelp)myOperationStack.GetOperation((int)OperationID.Help);
            helpOp.addHelpItem(myOperationStack.GetOperation((int)OperationID.CopyMove), myOperationStack.OperationLocalizationKey((int)OperationID.CopyMove));
            // The help files stand in the help folders of the install folder.
            helpOp.Initialize(Path.Combine(SettingsConfiguration.GetApplicationDir(), SettingsConfiguration.GetHelpAIRSubFolderName()),
                Path.Combine(SettingsConfiguration.GetApplicationDir(), SettingsConfiguration.GetHelpPDFSubFolderName()));

			// edit the path for loading user defined template files
			copyUserFiles();

            UnitSystem.UnitSystemChangedEventHandler += new EventHandler(onNumberFormatChanged);
            NumberProvider.DecimalSeparatorChanged += new EventHandler(onNumberFormatChanged);

			return true;
		}

        private void onNumberFormatChanged(object theSender, EventArgs theArgs)
        {
            ((FormMainFrame)myMainFrame).UpdateDisplayedValues();
        }

        /// <summary>
        /// cproFile joins the user data path and the version's CRootPath by plain string
        /// concatenation, so separators must come from those values. uFile appends the application
        /// data path with the install path cut out. Files directly in cproFile, then in each direct
        /// subfolder, go to the matching folder under uFile; deeper levels are not visited.
        /// </summary>
        private void copyUserFiles()
        {
            string cproFile = AppIndependent.Instance.GetPathsManager().GetPath(PathsManager.PathType.UserData) + AppIndependent.Instance.GetAppMetaDataManager().AppVersion.CRootPath;
            string uFile = cproFile + AppIndependent.Instance.GetPathsManager().GetPath(PathsManager.PathType.ApplicationData).Replace(AppIndependent.Instance.InstallationPath, string.Empty);

            copyFilesOfDirectory(cproFile, uFile);

            // Checked after the first copy, since copyFilesOfDirectory already returns quietly for
            // a missing source.
            if (!Directory.Exists(cproFile))
                return;

            string[] dirs = Directory.GetDirectories(cproFile);

            for (int i = 0; i < dirs.Length; i++)
            {
                string matchpath = dirs[i];

                // A subfolder keeps its relative name, e.g. cproFile\Templates goes to
                // uFile\Templates.
                copyFilesOfDirectory(matchpath, uFile + matchpath.Replace(cproFile, string.Empty));
            }
        }

        /// <summary>
        /// A missing source ends the call at once, and a missing target folder is created. Existing
        /// target files are skipped, which also keeps File.Copy with overwrite false from throwing.
        /// Each new copy gets the normal attribute.
        /// </summary>
        private void copyFilesOfDirectory(string theSourceDir, string theTargetDir)
        {
            string[] paths;
            string path, target_path;

            if (!Directory.Exists(theSourceDir))
                return;

            if (!Directory.Exists(theTargetDir))
                Directory.CreateDirectory(theTargetDir);

            paths = Directory.GetFiles(theSourceDir);

            for (int i = 0; i < paths.Length; i++)
            {
                path = Path.Combine(theSourceDir, Path.GetFileName(paths[i]));
                target_path = Path.Combine(theTargetDir, Path.GetFileName(paths[i]));

                if (File.Exists(target_path))
                    continue;

                File.Copy(path, target_path, false);
                File.SetAttributes(target_path, FileAttributes.Normal);
            }
        }

        #endregion
		#endregion ~methods

		/// <summary>
		/// true while the program is driven through its extended API: the operations then show no
		/// dialogs and report nothing in the views.
		/// </summary>
		public static bool ExtendedAPI { get; set; }
	}
}
