using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using TD.SandDock;

namespace GALDELIO.Tests.CoreUI
{
    /// <summary>
    /// The host a derived application gives the core UI: a main frame with a document view and a
    /// layer view, and a logic controller holding the services the operations reach through it.
    /// </summary>
    internal sealed class Frame : FormMainFrame
    {
        public override void CreateViews()
        {
            myViews[ViewType.View2D] = new UserTabbedDocument { Text = "2D" };
            myViews[ViewType.LayerView] = new UserDockableWindow { Text = "Layers" };
            SizeF aSize = new SizeF(1f, 1f);
            DockContainer aLeft = createDockContainer(DockStyle.Left);
            DockControl[] aTools = { myViews[ViewType.LayerView] };
            aLeft.Controls.AddRange(aTools);
            aLeft.LayoutSystem = new SplitLayoutSystem(aSize, Orientation.Horizontal,
                new LayoutSystemBase[] { new ControlLayoutSystem(aSize, aTools, aTools[0]) });
            DockContainer aCentre = createDockContainer(DockStyle.Fill);
            DockControl[] aDocuments = { myViews[ViewType.View2D] };
            aCentre.Controls.AddRange(aDocuments);
            aCentre.LayoutSystem = new SplitLayoutSystem(aSize, Orientation.Horizontal,
                new LayoutSystemBase[] { new DocumentLayoutSystem(aSize, aDocuments, aDocuments[0]) });
            base.CreateViews();
        }
    }

    /// <summary>The application's transform operation: it transforms 2D objects.</summary>
    internal sealed class Transform2D : OperationTransform
    {
        protected override TypeOfTransformDialog defineDialogTypeBySelectedObjs() { return TypeOfTransformDialog.OnlyFor2DObjects; }
    }

    /// <summary>The application's operation stack adds its operations to the core ones.</summary>
    internal sealed class Stack : OperationStack
    {
        protected override IOperationController createOperation(int theOperationId)
        {
            if (theOperationId == (int)OperationID.ExportToImage)
                return new GALDELIO.Core.UI.Print.OperationExportToImage(ViewType.View2D);
            if (theOperationId == (int)OperationID.PrintPreview)
                return new GALDELIO.Core.UI.Print.OperationPrintPreview(ViewType.View2D);
            return theOperationId == (int)OperationID.Transform ? new Transform2D() : base.createOperation(theOperationId);
        }
    }

    internal sealed class Shell : UILogicController
    {
        public Shell(IDocument theDocument = null, FormMainFrame theFrame = null)
        {
            // The shared settings folder stands as an installation leaves it, with the shipped defaults.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml"),
                Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            mySettingsController = new SettingsController(ApplicationType.Pritalio);
            myPrefController = new PreferencesController(mySettingsController);
            foreach (GALDELIO.Core.UI.Common.Parameter aParameter in Enum.GetValues(typeof(GALDELIO.Core.UI.Common.Parameter)))
                myPrefController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
            myMainFrame = theFrame ?? new Frame();
            myMainFrame.InitializeComponents();
            myMainFrame.InitializeViews();
            myProgressable = myMainFrame.Progressable;
            myOperationTracker = new OperationTracker();
            // the command availability (under the access rules) that the controller refreshes once an operation's objects changed
            myCommandAvailabilityController = new GALDELIO.Core.UI.CommandAvailabilityController(myOperationTracker);
            typeof(UILogicController).GetField("myAccessController", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(this, new AccessController(myPrefController));
            myMessageViewController = new MessageViewController();
            mySelectionController = new SelectionController(myMainFrame);
            myDisplayController = new DisplayController();
            myOperationStack = createOperationStack();
            myCurrentObjects = new Dictionary<ObjectType, int>();
            myDocument = theDocument;
        }

        protected override OperationStack createOperationStack() { return new Stack(); }
        public override SystemConfigurationType SystemConfigurationToolLibrary { get { return default(SystemConfigurationType); } }
        protected override void checkTemplates() { }
        protected override void createViewControllers() { }
        protected override bool setDocument(IDocument theNewDocument, bool isQuietMode) { myDocument = theNewDocument; return true; }
        public override ApplicationType GetApplicationType() { return ApplicationType.Pritalio; }
        public override void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs) { }
        public override void SetObjectsNames(IList<int> theObjectIDs, Dictionary<ObjectType, IList<int>> theTypeToObjs) { }
    }
}
