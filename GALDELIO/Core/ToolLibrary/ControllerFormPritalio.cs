/*
 * Drives the Pritalio tool library dialog: it owns the FormPritalio window and the filter,
 * material and add-tool controllers, reacts to their events, and builds the context menu of the
 * tools tree view. The window is created on the first ShowDialog call, which also localizes the
 * menu and the overwrite dialog and rebuilds the per-class instance count cache; the other Show
 * methods and handlers use that window, so ShowDialog must run first. Menu clicks and the form's
 * key presses both route through callFunctionById, so copy, paste, rename and remove behave the
 * same either way. Copy stores a task or tool class in a static clipboard, and paste reads it back
 * and copies tasks into the selected tool or into a new custom copy. The static MachineType
 * decides spindle type and dispenser support for every task lookup.
 */
namespace GALDELIO.Core.ToolLibrary
{
    using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Utility;
    using Utility.UI;    

    /// <summary>
    /// Controller for pritalio single/multi mode. Creates FormPritalio.
    /// </summary>
    internal class ControllerFormPritalio : ControllerFormMain
    {
        #region Constants

        /// <summary>
        /// Identifiers of the context menu entries; each value is the key of exactly one item in
        /// myContextMenuItems, created once in the constructor.
        /// </summary>
        public enum ContextMenuItem
        {
            CopyItemId,
            PasteItemId,

            RenameItemId,
            RemoveItemId,

            SortItemId,
            SortByNameItemId,
            SortByTypeItemId,
            SortByDiameterItemId,
            SortByAscItemId,
            SortByDescItemId,
            AddStandardToolItemId,
            AddCustomToolItemId,
            AddDispenseToolItemId,
            AddMaterial
        }

        /// <summary>
        /// Groups that decide whether tasks may be pasted between two tools; paste is only allowed
        /// when both tools map to the same group and that group is not Undefined.
        /// </summary>
        public enum CopyPasteToolGroup
        {
            Undefined,
            MillingTools,
            DrillingTools,
            Dispensing
        }

        #endregion

        #region Fields

        /// <summary>
        /// Static, so one machine type is shared by every instance of this controller and read by
        /// SpindleType, SupportDispenser, FindToolTasks and copyTasks.
        /// </summary>
        private static PritalioMachineType myCurrentMachineType;

        /// <summary>
        /// Created lazily by ShowDialog and reused on later calls; null until then.
        /// </summary>
        private FormPritalio myMainForm;
        private ControllerPritalioFilter myFilterController;
        private ControllerAddMaterial myMaterialController;
        private ControllerAddTool myControllerAddTool;
        /// <summary>
        /// Maps each menu id to its item so the click handler can find the id of a clicked item and
        /// the menu builder can pick items by id.
        /// </summary>
        private Dictionary<ContextMenuItem, LocalizedToolStripItem> myContextMenuItems;
        /// <summary>
        /// Reused for every right click; its Items are cleared and refilled each time the menu is
        /// requested.
        /// </summary>
        private ContextMenuStrip myContextMenu;
        /// <summary>
        /// One instance reused for every paste; its button texts are set in ShowDialog and its
        /// header and info text before each query.
        /// </summary>
        private CProMessageBox myMultyCopyMessageBox;

        #endregion

        #region Properties

        /// <summary>
        /// Maps a tool class ID to the number of its tool instances; it is rebuilt as a whole by
        /// RefreshToolInstanceCache, never updated per entry.
        /// </summary>
        public Dictionary<string, int> ToolInstanceCountCache { get; private set; }

        /// <summary>Controller of the tool filter.</summary>
        public ControllerPritalioFilter FilterController
        {
            get
            {
                return myFilterController;
            }
        }

        #endregion 

        #region Static Properties

        /// <summary>
        /// Writing this changes the machine type for every controller instance at once, since the
        /// backing field is static.
        /// </summary>
        public static PritalioMachineType MachineType
        {
            get
            {
                return myCurrentMachineType;
            }
            set
            {
                myCurrentMachineType = value;
            }
        }

        /// <summary>The Pritalio type supports dispensing</summary>
        public static bool SupportDispenser
        {
            get
            {  
                // Only the S63 and S103 machines count as supporting dispensing; every other
                // machine type, including no Pritalio, returns false.
                return MachineType == PritalioMachineType.PritalioMachineType_S63 ||
                       MachineType == PritalioMachineType.PritalioMachineType_S103;
            }
        }

        /// <summary>Current spindle type: TinyPlace or Cutter</summary>
        public static SpindleType SpindleType
        {
            get
            {
                // Derived on each read from the current MachineType, so it follows any later
                // change to MachineType.
                return ControllerPritalioFilter.ToSpindleType(MachineType);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the filter, material and add-tool controllers, the overwrite question and the
        /// tree view's context menu.
        /// </summary>
        public ControllerFormPritalio(ToolDataHandler theToolDataHandler)
            : base(theToolDataHandler)
        {
            // The cache starts empty and is first filled at the end of ShowDialog.
            ToolInstanceCountCache = new Dictionary<string, int>();
            myFilterController = new ControllerPritalioFilter(theToolDataHandler);
            myMaterialController = new ControllerAddMaterial(theToolDataHandler);
            // Material add, remove and rename events from the material dialog keep the filter's
            // material list and the views in step.
            myMaterialController.MaterialChanged += onMaterialChanged;
            myControllerAddTool = new ControllerAddTool(myFilterController, theToolDataHandler);
            // Tasks created by the add-tool dialog are selected in the tree view through this
            // handler.
            myControllerAddTool.AddedToolTask += onToolTaskAdded;
            myMultyCopyMessageBox = new CProMessageBox();

            myContextMenuItems = new Dictionary<ContextMenuItem, LocalizedToolStripItem>();
            myContextMenu = new ContextMenuStrip();
            // The shortcut keys set here are only shown in the menu; the same combinations are
            // handled by ProcessKeyPress, so both must be changed together.
            CreateContextMenuItem(ContextMenuItem.CopyItemId, false, "Copy", null, Keys.C | Keys.Control);
            CreateContextMenuItem(ContextMenuItem.PasteItemId, false, "Paste", null, Keys.V | Keys.Control);
            CreateContextMenuItem(ContextMenuItem.RenameItemId, false, "Rename", null, Keys.R | Keys.Control);
            CreateContextMenuItem(ContextMenuItem.RemoveItemId, false, "Remove", null, Keys.Delete);
            // The sort item itself has no action; its sub-items below are checkable and are both
            // registered in the dictionary and added to its drop-down.
            LocalizedToolStripItem aSortItem = CreateContextMenuItem(ContextMenuItem.SortItemId, false, "Sort", null, Keys.None);
            aSortItem.DropDownItems.Add(CreateContextMenuItem(ContextMenuItem.SortByNameItemId, true, "By name", null, Keys.None));
            aSortItem.DropDownItems.Add(CreateContextMenuItem(ContextMenuItem.SortByTypeItemId, true, "By type", null, Keys.None));
            aSortItem.DropDownItems.Add(CreateContextMenuItem(ContextMenuItem.SortByDiameterItemId, true, "By diameter", null, Keys.None));
            // The separator splits the sort criteria from the sort direction.
            aSortItem.DropDownItems.Add(new ToolStripSeparator());
            aSortItem.DropDownItems.Add(CreateContextMenuItem(ContextMenuItem.SortByAscItemId, true, "Ascending", null, Keys.None));
            aSortItem.DropDownItems.Add(CreateContextMenuItem(ContextMenuItem.SortByDescItemId, true, "Descending", null, Keys.None));
            // Top-level items are only registered here; which of them appear is decided each time
            // in onToolsTreeViewContextMenuRequested.
            CreateContextMenuItem(ContextMenuItem.AddStandardToolItemId, false, "Add standard tool", null, Keys.None);
            CreateContextMenuItem(ContextMenuItem.AddCustomToolItemId, false, "Add custom tool", null, Keys.None);
            CreateContextMenuItem(ContextMenuItem.AddDispenseToolItemId, false, "Add dispense tool", null, Keys.None);
            CreateContextMenuItem(ContextMenuItem.AddMaterial, false, "Add material", null, Keys.None);
        }

        #endregion

        #region Methods

        /// <summary>Shows main window, calls after constructor.</summary>
        /// <returns>DialogResult</returns>
        /// 
        public override DialogResult ShowDialog()
        {
            // The form, the material initialization and the event subscription happen once; the
            // subscription sits inside this check so repeated calls do not attach the handler
            // twice.
            if (myMainForm == null)
            {
                myMainForm = new FormPritalio(this);
                FilterController.InitMaterials();
                myMainForm.ToolsTreeViewContextMenuRequested += new EventHandler(onToolsTreeViewContextMenuRequested);
            }

            // Button texts and menu texts are refreshed on every call rather than once, so a
            // language change between two openings is picked up.
            myMultyCopyMessageBox.UpdateButtonText(CProStdButton.Ignore, TranslationController.tr(TranslationKeys.SKIP_ALL));
            myMultyCopyMessageBox.UpdateButtonText(CProStdButton.Yes, TranslationController.tr(TranslationKeys.OVERWRITE_ALL));
            myMultyCopyMessageBox.UpdateButtonText(CProStdButton.No, TranslationController.tr(TranslationKeys.DONT_OVERWRITE_ANY));
            myMultyCopyMessageBox.UpdateButtonText(CProStdButton.Cancel, TranslationController.tr(TranslationKeys.CANCEL));

            // Filter info, tree and tool info are refreshed in this order before the window is
            // shown modally.
            this.myMainForm.UpdateFilterInfo();
            this.myMainForm.UpdateTreeView();
            this.myMainForm.UpdateToolInfo();

            foreach (var itemId in myContextMenuItems.Values)
            {
                itemId.UpdateLocalization();
            }

            // The cache is rebuilt just before showing, so counts match the tool data at the time
            // the dialog opens.
            this.RefreshToolInstanceCache();
            return myMainForm.ShowDialog();
        }

        /// <summary>Refresh tool instance count cache. Will be called from all addictional forms when change something.</summary>
        /// 
        public void RefreshToolInstanceCache()
        {
            // Clearing first and re-adding every class means removed classes drop out of the
            // cache; Dictionary.Add throws if two classes share a ClassID.
            ToolInstanceCountCache.Clear();
            foreach (ToolClass aClass in ToolDataHandler.GetAvailableToolClasses())
            {
                // For example, a class with ClassID "A" that has three instances gives the entry
                // "A" with value 3.
                ToolInstanceCountCache.Add(aClass.ClassID, ToolDataHandler.FindToolInstancesByClass(aClass).Count);
            }
        }

        /// <summary>Shows window for adding tool. Manually also refresh tool instance cache.</summary>
        /// <returns>OK if Tool was added, else Cancel </returns>     
        /// 
        public DialogResult ShowAddToolDialog()
        {
            // Requires ShowDialog to have created the form, since the selected tool class is read
            // from it and it is passed as the owner.
            var aResult = myControllerAddTool.ShowDialog(myMainForm.SelectedToolClass, myMainForm);
            // Only an OK result rebuilds the cache; a cancelled dialog leaves the counts
            // unchanged.
            if (aResult == DialogResult.OK)
            {
                RefreshToolInstanceCache();
            }

            return aResult;
        }

        /// <summary>Shows dialog for filter.</summary>
        public void ShowFilterEditor()
        {
            // The views are refreshed only when the filter dialog reports a change.
            if (FilterController.ShowDialog(myMainForm))
            {
                this.myMainForm.UpdateFilterInfo();
                this.myMainForm.UpdateTreeView();
                this.myMainForm.UpdateToolInfo();
            }
        }

        /// <summary>Shows dialog for materials.</summary>
        public void ShowMaterialEditor()
        {
            // Tool info is refreshed whatever the dialog returns; filter and tree refreshes come
            // through onMaterialChanged while the dialog is open.
            this.myMaterialController.ShowDialog(this.myMainForm);
            this.myMainForm.UpdateToolInfo();
        }

        #endregion

        #region EventHandling

        private void onMaterialChanged(object sender, MaterialChangeEventArgs theArgs)
        {
            // An invalid material ends the handler before any list change or view refresh.
            if (!Material.IsValid(theArgs.Material))
            {
                return;
            }

            // Respect newly added or renamed materials.
            switch (theArgs.ChangeType)
            {
                // A new material joins the filter's material list first, then the user is asked
                // whether to add it to all tools.
                case MaterialChangeEventArgs.MaterialChangeType.MaterialAdded:
                    this.myFilterController.Materials.Add(theArgs.Material);
                    this.askAndAddMaterialForAllTools(theArgs.Material);
                    break;

                case MaterialChangeEventArgs.MaterialChangeType.MaterialRemoved:
                    // Removal only updates the filter's material list; tasks that use the material
                    // are not touched here.
                    this.myFilterController.Materials.Remove(theArgs.Material);
                    break;

                case MaterialChangeEventArgs.MaterialChangeType.MaterialRenamed:
                    // We assume that the material to be renamed already has the new name.
                    foreach (Material aMaterial in this.myFilterController.Materials)
                    {
                        // Only the first filter material matching by IsEqual takes over the new
                        // name; the loop stops there.
                        if (aMaterial.IsEqual(theArgs.Material))
                        {
                            aMaterial.Name = theArgs.Material.Name;
                            break;
                        }
                    }

                    break;
            }

            // All three views are refreshed after any valid change, whichever branch ran.
            this.myMainForm.UpdateFilterInfo();
            this.myMainForm.UpdateTreeView();
            this.myMainForm.UpdateToolInfo();
        }

        #endregion

        #region Adding Material

        /// <summary>Ask methods for adding connected materials for all other tools.</summary>
        /// <param name="theMaterial"></param>
        private void askAndAddMaterialForAllTools(Material theMaterial)
        {
            string aQuestion = TranslationController.tr(TranslationKeys.ASK_ADD_NEW_MATERIAL, this);
            string aTitle = TranslationController.tr(TranslationKeys.ADD_NEW_MATERIAL, this);

            if (this.myMaterialController.IsMaterialCopyOk)
            {
                aTitle = TranslationController.tr(TranslationKeys.ERROR_TRANSFER_MATERIALS, this);
            }

            // Only a Yes answer adds the material; No leaves every tool unchanged.
            if (CProMessageBox.ShowDialog(aQuestion, aTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.addMaterialForAllTools(theMaterial);
            }
        }

        /// <summary>Method for adding new material for all tools and updating treeview.</summary>
        /// <param name="theMaterial"></param>
        private void addMaterialForAllTools(Material theMaterial)
        {
            // Every available tool class gets the material, one call per class.
            foreach (ToolClass aTool in ToolDataHandler.GetAvailableToolClasses())
            {
                this.myControllerAddTool.AddMaterialToTool(aTool, theMaterial, this.myMainForm, false);                
            }

            // The tree is redrawn once after the loop instead of once per tool.
            this.myMainForm.UpdateTreeView();
        }
        #endregion

        #region Treeview and ContexMenu

        private void onToolTaskAdded(object sender, AddedToolTaskArgs theArgs)
        {
            // An invalid task from the add-tool dialog leaves the tree as it is; a valid one is
            // passed on so the tree can show it.
            if (ToolTask.IsValid(theArgs.AddedTask))
            {
                this.myMainForm.UpdateTreeView(theArgs.AddedTask);
            }
        }

        /// <summary>Find Tool Tasks for specified tool class</summary>
        /// <param name="theToolClass">given tool class</param>
        /// <returns>list of tool tasks</returns>
        internal IEnumerable<ToolTask> FindToolTasks(ToolClass theToolClass)
        {
            // Without a pritalio no tasks apply, and an empty list is returned.
            if (MachineType == PritalioMachineType.PritalioMachineType_NoPritalio)
            {
                // A new empty list is returned for each call, so callers may enumerate it without
                // a null check.
                return new List<ToolTask>();
            }

            // The filter starts from the tool class and is narrowed to the spindle type derived
            // from MachineType.
            ToolTaskFilter aFilter = new ToolTaskFilter(theToolClass);
            aFilter.CombineWith(new ToolTaskFilter(SpindleType));

            // On S63 and S103 machines tasks on SpindleTypeToolChagner are included as well; for
            // example an S63 lookup covers both the machine's own spindle type and
            // SpindleTypeToolChagner.
            if (SupportDispenser)
            {
                aFilter.CombineWith(new ToolTaskFilter(GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.SpindleTypeToolChagner));
            }

            // Only enabled tasks are returned.
            aFilter.IsEnabled = FilterOption.True;

            return ToolDataHandler.GetFilteredToolTasks(aFilter);
        }

        /// <summary>Create context menu item</summary>
        /// <param name="theItemId">Item ID</param>
        /// <param name="theIsCheckable">Is ToolStrip Item checkable state</param>
        /// <param name="theLocalizationKey">Localization key</param>
        /// <param name="theImage">Image</param>
        /// <param name="theShortcutKeys">Shortcut keys or Keys::None</param>
        /// <returns>The generated menu item</returns>
        protected virtual LocalizedToolStripItem CreateContextMenuItem(ContextMenuItem theItemId, bool theIsCheckable, string theLocalizationKey, Image theImage, Keys theShortcutKeys)
        {
            // The controller's runtime type is passed as the translation context, so a derived
            // controller translates its items under its own type.
            var item = new LocalizedToolStripItem(theLocalizationKey, theImage, this.GetType());
            // Dictionary.Add throws for an id registered twice, so each ContextMenuItem may be
            // created only once.
            myContextMenuItems.Add(theItemId, item);
            // Checkable items toggle their Checked state on click; the sort items use this, though
            // their state is reset whenever the menu is rebuilt.
            item.CheckOnClick = theIsCheckable;

            // Keys.None means no shortcut, so the shortcut text stays hidden for those items.
            if (theShortcutKeys != Keys.None)
            {
                item.ShortcutKeys = theShortcutKeys;
                item.ShowShortcutKeys = true;
            }

            item.CheckedChanged += new EventHandler(onContextMenuItemCheckedChanged);
            item.Click += new EventHandler(onContextMenuItemClick);

            return item;
        }

        /// <summary>Context menu item was be clicked</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void onContextMenuItemClick(object sender, EventArgs e)
        {
            // Registered items are matched first; LocalizedToolStripItem derives from
            // ToolStripMenuItem, so this check must come before the material check below.
            LocalizedToolStripItem aMenuItem = sender as LocalizedToolStripItem;

            if (aMenuItem != null && myContextMenuItems.ContainsValue(aMenuItem))
            {
                // Reverse lookup over the dictionary: the id whose value is the clicked item is
                // dispatched, and the loop stops at the first match.
                foreach (ContextMenuItem aItem in myContextMenuItems.Keys)
                {
                    if (myContextMenuItems[aItem] == aMenuItem)
                    {
                        this.callFunctionById(aItem);
                        break;
                    }
                }

                // Registered items end here, so they never reach the material branch.
                return;
            }

            ToolStripMenuItem aMenu = sender as ToolStripMenuItem;
            // Material entries of the add-material submenu are plain menu items that carry their
            // material in Tag and are not in the dictionary.
            if (aMenu != null && aMenu.Tag is Material)
            {
                // The material is added to the currently selected tool class, and the resulting
                // task is handed to the tree view update.
                ToolTask aTask = this.myControllerAddTool.AddMaterialToTool(this.myMainForm.SelectedToolClass, aMenu.Tag as Material, this.myMainForm);
                this.myMainForm.UpdateTreeView(aTask);
            }
        }

        /// <summary>Context menu item'es Checked state was be changed</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void onContextMenuItemCheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>Call function by menu item id</summary>
        /// <param name="theItemId"></param>
        private void callFunctionById(ContextMenuItem theItemId)
        {            
            // Both locals are only used by the rename branch.
            ToolClass aTool;
            string aName;

            // Ids without a case here, such as SortItemId and AddMaterial, do nothing when
            // clicked.
            switch (theItemId)
            {
                case ContextMenuItem.CopyItemId:
                    this.onCopyRequested();
                    break;

                case ContextMenuItem.PasteItemId:
                    this.onPasteRequested();
                    break;

                case ContextMenuItem.RenameItemId:
                    aTool = this.myMainForm.SelectedToolClass;

                    // Only valid custom tool classes can be renamed; for a standard tool the
                    // request does nothing.
                    if (ToolClass.IsValid(aTool) && aTool.Custom)
                    {
                        aName = CProTextBoxDialog.GetInputString(
                            TranslationController.tr(TranslationKeys.TOOL_NAME_INPUT, this),
                            TranslationController.tr(TranslationKeys.RENAME_TOOL, this),
                            aTool.Name,
                            this.myMainForm,
                            false);

                        // An empty input or an unchanged name makes no update, so cancelling the
                        // input dialog leaves the tool as it is.
                        if (!string.IsNullOrEmpty(aName) && aName != aTool.Name)
                        {
                            aTool.Name = aName;
                            // The new name is written to the tool data before the views are
                            // refreshed, so the tree shows the stored name.
                            ToolDataHandler.UpdateToolParameters(aTool);

                            // Refresh tools tree view.
                            this.myMainForm.UpdateTreeView();
                            this.myMainForm.UpdateToolInfo();
                        }
                    }

                    break;

                case ContextMenuItem.RemoveItemId:
                    // Deletion, including any confirmation, is left to the form.
                    this.myMainForm.OnDeleteToolRequested();
                    break;

                case ContextMenuItem.AddStandardToolItemId:
                    // The selected tool class is passed in, together with the kind of tool the
                    // dialog should add.
                    myControllerAddTool.ShowDialog(myMainForm.SelectedToolClass, myMainForm, ToolTypeToAdd.StandardTool);
                    break;

                case ContextMenuItem.AddCustomToolItemId:
                    myControllerAddTool.ShowDialog(myMainForm.SelectedToolClass, myMainForm, ToolTypeToAdd.CustomTool);
                    break;

                case ContextMenuItem.AddDispenseToolItemId:
                    myControllerAddTool.ShowDialog(myMainForm.SelectedToolClass, myMainForm, ToolTypeToAdd.DispenseTool);
                    break;

                case ContextMenuItem.SortByNameItemId:
                    // Setting the sort type or order on the form is the whole action; the form
                    // decides how the tree reacts.
                    this.myMainForm.SortingType = FormPritalio.ToolSortType.ByName;
                    break;

                case ContextMenuItem.SortByTypeItemId:
                    this.myMainForm.SortingType = FormPritalio.ToolSortType.ByType;
                    break;

                case ContextMenuItem.SortByDiameterItemId:
                    this.myMainForm.SortingType = FormPritalio.ToolSortType.ByDiameter;
                    break;

                case ContextMenuItem.SortByAscItemId:
                    this.myMainForm.SortingOrder = SortOrder.Ascending;
                    break;

                case ContextMenuItem.SortByDescItemId:
                    this.myMainForm.SortingOrder = SortOrder.Descending;
                    break;
            }
        }

        /// <summary>Builds and shows the context menu of the tools tree view.</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void onToolsTreeViewContextMenuRequested(object sender, EventArgs e)
        {
            // The menu is rebuilt from scratch for every request, so it always matches the current
            // selection and clipboard.
            myContextMenu.Items.Clear();

            bool aIsToolSelected = false;
            // A selected task takes priority: when a task is selected, aIsToolSelected stays false
            // even if a tool class is also selected, which keeps Rename and Add material off for
            // tasks.
            bool aIsTaskSelected = this.myMainForm.SelectedToolTask != null;

            if (!aIsTaskSelected)
            {
                aIsToolSelected = this.myMainForm.SelectedToolClass != null;
            }

            bool aIsAnySelected = aIsToolSelected || aIsTaskSelected;

            if (aIsAnySelected)
            {
                // Copy appears only when a task or tool is selected.
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.CopyItemId]);
            }

            // Paste is always listed but only enabled when the static clipboard holds something.
            myContextMenuItems[ContextMenuItem.PasteItemId].Enabled = !ToolClipboard.IsEmpty;
            myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.PasteItemId]);
            myContextMenu.Items.Add(new ToolStripSeparator());

            // Rename is offered only for a selected valid custom tool class.
            if (aIsToolSelected
                && ToolClass.IsValid(this.myMainForm.SelectedToolClass)
                && this.myMainForm.SelectedToolClass.Custom)
            {
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.RenameItemId]);
                myContextMenu.Items.Add(new ToolStripSeparator());
            }

            // With a selection the menu offers Remove; with no selection it offers sorting and
            // adding tools instead.
            if (aIsAnySelected)
            {
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.RemoveItemId]);
                myContextMenu.Items.Add(new ToolStripSeparator());
            }
            else
            {
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.SortItemId]);

                // The check marks are recomputed from the form on each opening; Descending is
                // checked for any order other than Ascending.
                myContextMenuItems[ContextMenuItem.SortByAscItemId].Checked = this.myMainForm.SortingOrder == SortOrder.Ascending;
                myContextMenuItems[ContextMenuItem.SortByDescItemId].Checked = this.myMainForm.SortingOrder != SortOrder.Ascending;
                myContextMenuItems[ContextMenuItem.SortByTypeItemId].Checked = this.myMainForm.SortingType == FormPritalio.ToolSortType.ByType;
                myContextMenuItems[ContextMenuItem.SortByNameItemId].Checked = this.myMainForm.SortingType == FormPritalio.ToolSortType.ByName;
                myContextMenuItems[ContextMenuItem.SortByDiameterItemId].Checked = this.myMainForm.SortingType == FormPritalio.ToolSortType.ByDiameter;

                myContextMenu.Items.Add(new ToolStripSeparator());
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.AddStandardToolItemId]);
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.AddCustomToolItemId]);
                myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.AddDispenseToolItemId]);
            }

            // The add-material submenu is only built for a selected valid tool class.
            if (aIsToolSelected && ToolClass.IsValid(this.myMainForm.SelectedToolClass))
            {
                List<Material> aAvailableMaterials = null;
                List<Material> aToolMaterials = null;

                // Both out lists are filled by the add-tool controller and are expected to be
                // non-null, since their Count is read next.
                myControllerAddTool.ReviewMaterialsOfTool(this.myMainForm.SelectedToolClass, out aAvailableMaterials, out aToolMaterials);

                // The submenu appears only when the tool has fewer materials than are available;
                // for example 5 available and 3 on the tool shows it, while 3 and 3 hides it.
                if (aAvailableMaterials.Count > aToolMaterials.Count)
                {
                    myContextMenu.Items.Add(myContextMenuItems[ContextMenuItem.AddMaterial]);
                    // Old material entries from the last opening are dropped before the list is
                    // rebuilt.
                    myContextMenuItems[ContextMenuItem.AddMaterial].DropDownItems.Clear();

                    var aComparer = new MaterialIDComparer();

                    foreach (Material aMaterial in aAvailableMaterials)
                    {
                        // Materials are compared by MaterialIDComparer, so only materials whose ID
                        // is not yet on the tool are listed.
                        if (aToolMaterials.Contains(aMaterial, aComparer))
                        {
                            continue;
                        }

                        // Each entry is a plain menu item wired to the shared click handler, which
                        // recognizes it by the Material in its Tag.
                        var aMaterialItem = new ToolStripMenuItem(aMaterial.Name, null, new EventHandler(onContextMenuItemClick));
                        aMaterialItem.Tag = aMaterial;
                        myContextMenuItems[ContextMenuItem.AddMaterial].DropDownItems.Add(aMaterialItem);
                    }
                }
            }

            // The finished item list is passed to MenuUtilities.FixSeparators before the menu is
            // shown.
            MenuUtilities.FixSeparators(myContextMenu);

            if (myContextMenu.Items.Count > 0)
            {
                // The menu opens at the mouse position, converted to client coordinates of the
                // main form it is shown on.
                myContextMenu.Show(this.myMainForm, this.myMainForm.PointToClient(Cursor.Position));
            }
        }

        #endregion

        /// <summary>
        /// Intended to be called when a key is pressed in the tools tree view.
        /// </summary>
        /// <param name="theKey">
        /// The Keys enum value that represents the pressed key.
        /// </param>
        /// <returns>
        /// True if the given key has been processed.
        /// </returns>
        /// 
        public bool ProcessKeyPress(Keys theKey)
        {
            // Keys other than the four shortcuts leave the result false, so the caller can process
            // them itself.
            bool aKeyResult = false;

            switch (theKey)
            {
                // The combinations match the shortcut keys given to the menu items in the
                // constructor.
                case Keys.C | Keys.Control:
                    this.callFunctionById(ContextMenuItem.CopyItemId);
                    aKeyResult = true;
                    break;

                case Keys.V | Keys.Control:
                    this.callFunctionById(ContextMenuItem.PasteItemId);
                    aKeyResult = true;
                    break;

                case Keys.R | Keys.Control:
                    this.callFunctionById(ContextMenuItem.RenameItemId);
                    aKeyResult = true;
                    break;

                case Keys.Delete:
                    this.callFunctionById(ContextMenuItem.RemoveItemId);
                    aKeyResult = true;
                    break;
            }

            return aKeyResult;
        }

        #region Different actions for context menu

        protected void onCopyRequested()
        {
            // Copying needs the form for the selection; before ShowDialog it does nothing.
            if (this.myMainForm == null)
            {
                return;
            }

            ToolTask aTask = this.myMainForm.SelectedToolTask;
            ToolClass aToolClass = this.myMainForm.SelectedToolClass;

            // A selected task wins over a selected tool class; the clipboard then holds only the
            // task.
            if (aTask != null)
            {
                ToolClipboard.SetData(aTask);
            }
            else if (aToolClass != null)
            {
                ToolClipboard.SetToolClass(aToolClass);
            }
        }

        protected void onPasteRequested()
        {
            // An empty clipboard makes paste do nothing, which also covers the keyboard shortcut
            // when the menu item would be disabled.
            if (ToolClipboard.IsEmpty)
            {
                return;
            }

            bool isToolSelected = false;
            // As in the menu builder, a selected task suppresses the tool-selected flag.
            bool isTaskSelected = this.myMainForm.SelectedToolTask != null;
            ToolClass selectedTool = null;

            if (!isTaskSelected)
            {
                isToolSelected = this.myMainForm.SelectedToolClass != null;
            }

            ToolClass copiedTool = null;
            var selectedMaterials = new List<Material>();

            #region building selectedMaterials
            {
                // For a copied tool class every task the filter controller returns for it
                // contributes its material; for a copied task only its own material is used.
                if (ToolClipboard.IsContainsToolClass())
                {
                    copiedTool = ToolClipboard.GetData() as ToolClass;

                    foreach (ToolTask aTask in this.myFilterController.FilteredTasks(copiedTool))
                    {
                        selectedMaterials.Add(aTask.Material);
                    }
                }
                else
                {
                    // The clipboard holds either a tool class or a task, so anything else here is
                    // treated as a task.
                    ToolTask copiedTask = ToolClipboard.GetData() as ToolTask;
                    copiedTool = copiedTask.ToolClass;
                    selectedMaterials.Add(copiedTask.Material);
                }
            }
            #endregion

            // An invalid copied tool class stops paste with an error before anything is created.
            if (!ToolClass.IsValid(copiedTool))
            {
                CProMessageBox.ShowErrorOn(
                    this.myMainForm,
                    TranslationController.tr(TranslationKeys.PASTE_ERROR_TITLE, this),
                    TranslationController.tr(TranslationKeys.INVALID_COPIED_TOOL, this));
                return;
            }

            // With a selection the tasks go into the selected tool class; with no selection a new
            // custom tool is created from the copied one.
            if (isToolSelected || isTaskSelected)
            {
                selectedTool = this.myMainForm.SelectedToolClass;
            }
            else
            {
                string aPrefix = "Copy_";
                string aTranslatedPrefix = TranslationController.tr(TranslationKeys.COPY_PREFIX, this);

                // Only a translated text that differs from the key replaces the default prefix.
                if (aTranslatedPrefix != TranslationKeys.COPY_PREFIX)
                {
                    aPrefix = aTranslatedPrefix;
                }

                var existingToolNames = new List<string>();
                // All tool class names, with both filter options left NotDefined, are collected to
                // avoid a name clash.
                foreach (ToolClass aToolClass in ToolDataHandler.GetFilteredToolClasses(new ToolClassFilter(FilterOption.NotDefined, FilterOption.NotDefined)))
                {
                    existingToolNames.Add(aToolClass.Name);
                }

                existingToolNames.Sort();

                // A free name is searched by counting up; for example with prefix Copy_ and tool
                // Drill, if Copy_Drill exists the next try is Copy_Drill_1, then Copy_Drill_2,
                // until a name is unused.
                var toolName = aPrefix + copiedTool.Name;
                var i = 1;

                while (existingToolNames.Contains(toolName))
                {
                    toolName = aPrefix + copiedTool.Name + "_" + i.ToString();
                    i++;
                }

                // The new custom tool takes the copied tool's default diameter and description.
                selectedTool = ToolDataHandler.AddCustomTool(copiedTool, toolName, copiedTool.DefaultParameterSet.Diameter, copiedTool.Description);
            }

            // This catches both a selection without a valid tool class and a failed AddCustomTool.
            if (!ToolClass.IsValid(selectedTool))
            {
                CProMessageBox.ShowErrorOn(
                    this.myMainForm,
                    TranslationController.tr(TranslationKeys.PASTE_ERROR_TITLE, this),
                    TranslationController.tr(TranslationKeys.PASTE_ERROR_FROM_GALDELIO_TO_USER, this));
                return;
            }

            CopyPasteToolGroup selectedGroup = CopyPasteGroup(selectedTool.Type);

            // An Undefined group blocks paste even when both tools are Undefined; for example
            // Drill and Mill are both milling tools and may be mixed, but Drill into
            // CountersinkDrill is refused.
            if (selectedGroup == CopyPasteToolGroup.Undefined || selectedGroup != CopyPasteGroup(copiedTool.Type))
            {
                string aMessage = TranslationKeys.CAN_NOT_PASTE_TOOLS_WITH_DIFFERENT_GROUPS;

                // If formatting throws, the message stays the raw key text and the error is still
                // shown.
                try
                {
                    aMessage = TranslationController.format(aMessage, this.GetType().FullName, new string[] { selectedTool.Name, copiedTool.Name });
                }
                catch
                {
                }

                CProMessageBox.ShowErrorOn(this.myMainForm, TranslationController.tr(TranslationKeys.PASTE_ERROR_TITLE, this), aMessage);
                return;
            }

            // Pasting into a standard tool only warns about standard materials; copyTasks then
            // skips those materials and goes on.
            if (!selectedTool.Custom)
            {
                bool hasStandardMaterials = false;

                foreach (Material aMaterial in selectedMaterials)
                {
                    if (!aMaterial.Custom)
                    {
                        hasStandardMaterials = true;
                        break;
                    }
                }

                if (hasStandardMaterials)
                {
                    CProMessageBox.ShowWarningOn(
                        this.myMainForm,
                        TranslationController.tr(TranslationKeys.PASTE_WARNING_TITLE, this),
                        TranslationController.tr(TranslationKeys.MAKE_A_COPY_FROM_GALDELIO_TOOLS, this));
                }
            }

            // The cache and tree are only refreshed when at least one task was added or
            // overwritten.
            if (this.copyTasks(selectedTool, copiedTool, selectedMaterials) > 0)
            {
                this.RefreshToolInstanceCache();
                this.myMainForm.UpdateTreeView(selectedTool);

                // Tool info is refreshed only when pasting into an existing selection, not after
                // creating a new tool.
                if (isToolSelected || isTaskSelected)
                {
                    this.myMainForm.UpdateToolInfo();
                }
            }
        }

        /// <summary>
        /// Copies the source tool's tasks for the given materials onto the result tool, asking
        /// before overwriting existing tasks, and returns how many tasks were added or overwritten.
        /// </summary>
        private int copyTasks(ToolClass theResultTool, ToolClass theSourceTool, List<Material> theMaterialsToCopy)
        {
            var copiedTasks = 0;

            // No materials or an invalid tool returns 0 without reading any tasks.
            if (theMaterialsToCopy.Count == 0 || !ToolClass.IsValid(theResultTool) || !ToolClass.IsValid(theSourceTool))
            {
                return 0;
            }

            ToolTaskFilter aResultFilter = new ToolTaskFilter(theResultTool);

            // A dispense needle on a machine with dispenser support looks up tasks on
            // SpindleTypeToolChagner; every other case uses the machine's spindle type.
            if (theResultTool.Type == ToolType.ToolTypeDispenseNeedle && SupportDispenser)
            {
                aResultFilter.CombineWith(new ToolTaskFilter(GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.SpindleTypeToolChagner));
            }
            else
            {
                aResultFilter.CombineWith(new ToolTaskFilter(SpindleType));
            }

            // Only available and enabled result tasks count as an existing task to overwrite.
            aResultFilter.IsAvailable = FilterOption.True;
            aResultFilter.IsEnabled = FilterOption.True;

            bool overWriteDenied = false;

            ToolTaskFilter aSourceFilter = new ToolTaskFilter(theSourceTool);
            aSourceFilter.MaterialList = theMaterialsToCopy;
            // The source lookup uses the result filter's spindle types, so only tasks on the same
            // spindles are copied.
            aSourceFilter.SpindleTypeList = aResultFilter.SpindleTypeList;

            foreach (ToolTask aSourceTask in this.ToolDataHandler.GetFilteredToolTasks(aSourceFilter))
            {
                // A standard result tool only receives tasks with custom materials; standard
                // materials are skipped for it.
                if (!theResultTool.Custom && !aSourceTask.Material.Custom)
                {
                    continue;
                }

                // The result filter is narrowed to this one material so the lookup finds the
                // result tool's existing task for it.
                aResultFilter.MaterialList.Clear();
                aResultFilter.MaterialList.Add(aSourceTask.Material);

                // The new task is built from the source task and then pointed at the result tool.
                ToolTask aResultTask = new ToolTask(aSourceTask);
                aResultTask.ToolClass = theResultTool;
                IEnumerable<ToolTask> aFoundTool = ToolDataHandler.GetFilteredToolTasks(aResultFilter);

                // Anything other than exactly one match, including none, adds the task as new;
                // exactly one match counts as an existing task that may be overwritten.
                if (aFoundTool.Count() != 1)
                {
                    ToolDataHandler.AddToolByTask(aResultTask);
                    ToolDataHandler.UpdateToolTask(aResultTask);
                }
                else
                {
                    string aQueryMessage = TranslationController.format(
                            TranslationKeys.OVERWRITE_EXISTING_TOOL,
                            this,
                            new string[] { theResultTool.Name, aSourceTask.Material.Name });

                    // The overwrite all / overwrite none dialog does not make sense if only one task exists.
                    if (theMaterialsToCopy.Count > 1 && !overWriteDenied)
                    {
                        this.myMultyCopyMessageBox.HeaderText = TranslationController.tr(
                                TranslationKeys.OVERWRITE_QUERY,
                                this);
                        this.myMultyCopyMessageBox.InfoText = aQueryMessage;

                        switch (myMultyCopyMessageBox.ShowDialogOn(myMainForm))
                        {
                            // Ignore skips this task only, No skips it and every later conflict,
                            // and Cancel ends the copy with the count so far; any other result
                            // overwrites this task.
                            case DialogResult.Ignore:
                                continue;

                            case DialogResult.No:
                                overWriteDenied = true;
                                continue;

                            case DialogResult.Cancel:
                                return copiedTasks;
                        }
                    }
                    else if (overWriteDenied)
                    {
                        // After a No in the multi dialog, every further existing task is skipped
                        // without asking.
                        continue;
                    }
                    else if (theMaterialsToCopy.Count == 1)
                    {
                        DialogResult aUserResult = CProMessageBox.ShowDialogOn(
                                this.myMainForm,
                                TranslationController.tr(TranslationKeys.OVERWRITE_QUERY_TITLE, this),
                                aQueryMessage,
                                MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Warning);

                        // In the single-material case Cancel skips the overwrite and OK
                        // overwrites.
                        if (aUserResult == DialogResult.Cancel)
                        {
                            continue;
                        }
                    }

                    ToolDataHandler.UpdateToolTask(aResultTask);
                }

                // Reached for new tasks and for overwritten ones; skipped tasks do not count.
                copiedTasks++;
            }

            return copiedTasks;
        }

        /// <summary>
        /// Determines the copy/paste group a tool type belongs to.
        /// </summary>
        /// <param name="theToolType">Type of tool</param>
        /// <returns>Copy paste group the tool belongs to</returns>
        /// 
        private static CopyPasteToolGroup CopyPasteGroup(ToolType theToolType)
        {
            // Types not listed below stay Undefined, which blocks paste in onPasteRequested.
            var aToolTool = CopyPasteToolGroup.Undefined;

            switch (theToolType)
            {
                case ToolType.ToolTypeDrill:
                case ToolType.ToolTypeDrillBlind:
                case ToolType.ToolTypeInvolute:
                case ToolType.ToolTypeInvoluteBlind:
                case ToolType.ToolTypeMill:
                case ToolType.ToolTypeChamferMill:
                case ToolType.ToolTypeSlot:
                case ToolType.ToolTypeBridgeMill:
                case ToolType.ToolTypeMultiScanMillGroove:
                    aToolTool = CopyPasteToolGroup.MillingTools;
                    break;

                case ToolType.ToolTypeCountersinkDrill:
                case ToolType.ToolTypeCountersinkMill:
                case ToolType.ToolTypeDxfCountersinkMill:
                    aToolTool = CopyPasteToolGroup.DrillingTools;
                    break;

                case ToolType.ToolTypeDispenseNeedle:
                    aToolTool = CopyPasteToolGroup.Dispensing;
                    break;

                default:
                    break;
            }

            return aToolTool;
        }

        /// <summary>
        /// Both fields are static, so one clipboard is shared by all controller instances; at most
        /// one of them is set at a time through SetData and SetToolClass.
        /// </summary>
        private class ToolClipboard
        {
            private static object myCopiedTask;
            private static object myCopiedTool;

            public static bool IsEmpty
            {
                get
                {
                    return myCopiedTask == null && myCopiedTool == null;
                }
            }

            public static void Clear()
            {
                myCopiedTool = null;
                myCopiedTask = null;
            }

            #region Public methods

            public static void SetData(object theCopiedTask)
            {
                // Clear tool
                myCopiedTool = null;

                // Save task
                myCopiedTask = theCopiedTask;
            }

            public static void SetToolClass(object theCopiedTool)
            {
                // Clear task
                myCopiedTask = null;

                // Save tool
                myCopiedTool = theCopiedTool;
            }

            public static object GetData()
            {
                // A stored task takes priority over a stored tool class; with neither set the
                // result is null.
                if (myCopiedTask == null)
                {
                    return myCopiedTool;
                }

                return myCopiedTask;
            }

            public static bool IsContainsToolClass()
            {
                // True only when a tool class, not a task, is stored.
                return !IsEmpty && myCopiedTool != null;
            }

            public static bool IsContainsToolTask()
            {
                return !IsEmpty && myCopiedTask != null;
            }


            #endregion

        }

        #endregion

        #region Protected Types

        /// <summary>
        /// Menu item that keeps its translation key and context so its text can be translated again
        /// later.
        /// </summary>
        protected class LocalizedToolStripItem : ToolStripMenuItem
        {
            #region Fields

            private string myLocalizationKey = string.Empty;
            private Type myLocalizationContext;

            #endregion

            #region Constructors

            public LocalizedToolStripItem(string theLocalizationKey, Image theImage, Type theLocalizationContext)
            {
                this.Image = theImage;
                myLocalizationContext = theLocalizationContext;
                myLocalizationKey = theLocalizationKey;
                // The text is translated once on construction and again through UpdateLocalization
                // on each ShowDialog.
                this.UpdateLocalization();
            }

            #endregion

            #region ToolStripMenuItem implementation

            public void UpdateLocalization()
            {
                // The translation uses the key and the type given in the constructor.
                this.Text = TranslationController.tr(myLocalizationKey, myLocalizationContext);
            }

            #endregion
        }

        #endregion
    }
}
