/*
 * Holds the events, constructor and command-list helpers of the dialog for customizing toolbars,
 * keyboard shortcuts, symbol sizes and layouts. Every public event stores its subscribers in a
 * private delegate field of a different name, and the dialog's handlers raise the outside logic
 * through those fields. The constructor builds the controls, wires their change handlers and fills
 * the two style combo boxes from resource keys. Afterwards the owner calls
 * FillCategoriesAndLayoutsListBoxes once, and UpdateCategoriesAndLayoutsListBoxes for later
 * refreshes. Shortcut assignment turns the typed text into a Keys value and hands it out together
 * with the selected menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.View3D;
using System.Drawing;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.Core.FaultMonitor;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Dieser Dialog dient zur einfachen Anpassung diverser Elemente in der Benutzeroberfläche.
    /// </summary>
    public partial class FormUICustomization : OperationView
    {
        #region [Public Events]

        /// <summary>
        /// Backing delegate fields for the public events below. Raising code calls these fields
        /// directly, so a field is null while nobody has subscribed to its event.
        /// </summary>
        private EventHandler<ListViewItemEventArgs> ToolbarItemChecked, DeleteShell, RenameShell;
        private EventHandler<EventArgs> NewShell, KeyboardCategorySelectionChanged, KeyboardCommandsSelectionChanged;
        private EventHandler<MsgEventArgs> CommandsCategorySelectionChanged;
        private EventHandler<NewShortCutEventArgs> myNewShortCut;
        private EventHandler<CheckStateEventArgs> ScreenTipOnToolbarsCheckedChanged, ShowShortCutKeysOnScreenTipsCheckedChanged;
        private EventHandler<StateIndexEventArgs> SymbolScalingSelectedIndexChanged, ButtonStyleSelectedIndexChanged;
        private EventHandler<LayoutEventArgs> myAddLayoutsToListBox, LayoutDeleted, RenameLayoutProcess, CreateLayout, mySaveLayoutAs;

        /// <summary>
        /// Subscribers go into ToolbarItemChecked, not into a field named after the event. The same
        /// mismatch between event name and field name holds for most events in this region.
        /// </summary>
        public event EventHandler<ListViewItemEventArgs> ChangeToolStripVisibility
        {
            add { ToolbarItemChecked += value; }
            remove { ToolbarItemChecked -= value; }
        }

        public event EventHandler<EventArgs> CreateNewToolStrip
        {
            add { NewShell += value; }
            remove { NewShell -= value; }
        }

        public event EventHandler<ListViewItemEventArgs> DeleteToolStrip
        {
            add { DeleteShell += value; }
            remove { DeleteShell -= value; }
        }

        public event EventHandler<ListViewItemEventArgs> RenameToolStrip
        {
            add { RenameShell += value; }
            remove { RenameShell -= value; }
        }

        public event EventHandler<MsgEventArgs> CategoryChanged
        {
            add { CommandsCategorySelectionChanged += value; }
            remove { CommandsCategorySelectionChanged -= value; }
        }

        /// <summary>
        /// Subscribers are kept in KeyboardCategorySelectionChanged, so this event is raised
        /// through that field.
        /// </summary>
        public event EventHandler<EventArgs> SetKeyboardCommands
        {
            add { KeyboardCategorySelectionChanged += value; }
            remove { KeyboardCategorySelectionChanged -= value; }
        }

        public event EventHandler<NewShortCutEventArgs> SetNewShortCut
        {
            add { myNewShortCut += value; }
            remove { myNewShortCut -= value; }
        }

        /// <summary>
        /// Subscribers are kept in KeyboardCommandsSelectionChanged.
        /// </summary>
        public event EventHandler<EventArgs> FillShortCutTextBoxes
        {
            add { KeyboardCommandsSelectionChanged += value; }
            remove { KeyboardCommandsSelectionChanged -= value; }
        }

        public event EventHandler<CheckStateEventArgs> ShowToolTipsOnToolStrips
        {
            add { ScreenTipOnToolbarsCheckedChanged += value; }
            remove { ScreenTipOnToolbarsCheckedChanged -= value; }
        }

        public event EventHandler<CheckStateEventArgs> ShowShortCutKeysOnScreenTips
        {
            add { ShowShortCutKeysOnScreenTipsCheckedChanged += value; }
            remove { ShowShortCutKeysOnScreenTipsCheckedChanged -= value; }
        }

        public event EventHandler<StateIndexEventArgs> SymbolSizeChanged
        {
            add { SymbolScalingSelectedIndexChanged += value; }
            remove { SymbolScalingSelectedIndexChanged -= value; }
        }

        public event EventHandler<StateIndexEventArgs> ToolbarButtonStyleChanged
        {
            add { ButtonStyleSelectedIndexChanged += value; }
            remove { ButtonStyleSelectedIndexChanged -= value; }
        }

        public event EventHandler<LayoutEventArgs> AddLayoutsToListBox
        {
            add { myAddLayoutsToListBox += value; }
            remove { myAddLayoutsToListBox -= value; }
        }

        public event EventHandler<LayoutEventArgs> DeleteSelectedLayout
        {
            add { LayoutDeleted += value; }
            remove { LayoutDeleted -= value; }
        }

        public event EventHandler<LayoutEventArgs> RenameLayout
        {
            add { RenameLayoutProcess += value; }
            remove { RenameLayoutProcess -= value; }
        }

        /// <summary>
        /// Subscribers are kept in CreateLayout, not in a field called SaveLayout.
        /// </summary>
        public event EventHandler<LayoutEventArgs> SaveLayout
        {
            add { CreateLayout += value; }
            remove { CreateLayout -= value; }
        }

        public event EventHandler<LayoutEventArgs> SaveLayoutAs
        {
            add { mySaveLayoutAs += value; }
            remove { mySaveLayoutAs -= value; }
        }

        #endregion [Public Events]

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormUICustomization()
        {
            // Must run first, because every control referenced below is created here.
            InitializeComponent();

            myFirstTabPageToolbarsSelection = true;                    // avoids duplicate saving of layout when user selects tab consecutively
            // Starts true, so toolbar check changes are handled as soon as the dialog exists.
            myOnToolbarsItemCheckedEnabled = true;

            // Wiring happens before the combo boxes are filled. Adding items does not change
            // SelectedIndex, so filling them raises none of these handlers.
            myKeyboardCommandsLst.SelectedIndexChanged      += new EventHandler(onKeyboardCommandsSelectedIndexChanged);
            myAssignShortCutBtn.Click                       += new EventHandler(onAssignShortCutClick);
            myNewShortCutEdt.KeyDown                        += new KeyEventHandler(onNewShortCutKeyDown);
            myToolbarButtonStyleCbb.SelectedIndexChanged    += new EventHandler(onToolbarButtonStyleCbbSelectedIndexChanged);
            myCommandsCategoryLb.SelectedIndexChanged       += new EventHandler(onCommandsCategoryLbSelectedIndexChanged);
            myKeyboardCategoryLst.SelectedIndexChanged      += new EventHandler(onKeyboardCategorySelectedIndexChanged);
            myShowScreenTipsOnToolbarsChb.CheckedChanged    += new EventHandler(onShowScreenTipsOnToolbarsChbCheckedChanged);
            myShowShortCutKeysOnScreenTipsChb.CheckedChanged += new EventHandler(onShowShortCutKeysOnScreenTipsChbCheckedChanged);
            mySymbolScalingCbb.SelectedIndexChanged         += new EventHandler(onSymbolScalingCbbSelectedIndexChanged);
            AddItemCheckedHandler(myToolbarsLv, new ItemCheckedEventHandler(onToolbarsItemChecked));

            // Each key serves two uses: it is the value stored in the item and the resource name
            // of its display text. The array order fixes the combo box index of each size.
            string[] items = { "DefaultSymbolSizeValue",
                               "SmallerSymbolSizeValue",
                               "BiggerSymbolSizeValue",
                               "BiggestSymbolSizeValue" };

            foreach (string aStr in items)
            {
                // The resource lookup returns null for a key that has no matching resource string.
                mySymbolScalingCbb.Items.Add(new CProTranslatedItem<string>(aStr, Properties.Resources.ResourceManager.GetString(aStr), this));
            }

            // toolbar button styles for tabpage: Toolbars, combobox
            string[] sItems = { "WithoutImage",
                                "ImageOnly",
                                "ImageAndTextBelow",
                                "ImageAndTextRight" };

            // Same key-to-resource scheme as the symbol sizes. The index of each button style
            // follows this array order.
            foreach (string sStr in sItems)
            {
                myToolbarButtonStyleCbb.Items.Add(new CProTranslatedItem<string>(sStr, Properties.Resources.ResourceManager.GetString(sStr), this));
            }

            myWarningPictureBox.Image = Pictures.WarningIcon;
        }

        #region [Public Methods]

        /// <summary>
        /// Keeps nodes that carry a command; separators have none. With a category given, a node is
        /// kept only if its command has that category and the command has not been seen yet, so the
        /// first node wins. Example: A(cmd X, "File"), B(cmd X, "File"), separator gives [A]. With
        /// a null category, every node that has a command is kept, duplicates included.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected List<MenuItemGaldelio> GetUniqueCommandNodes(ICollection<MenuItemGaldelio> theNodes, String theCategory)
        {
            List<CommandGaldelio> aCommandsList = new List<CommandGaldelio>();            // New categorized commands list
            List<MenuItemGaldelio> aMenuList = new List<MenuItemGaldelio>();              // New categorized menu list

            foreach (MenuItemGaldelio aNode in theNodes)
            {
                if (aNode.CommandValue != null)                                     // also skip separator lines
                {
                    if ((null == theCategory) || ((aNode.CommandValue.Category == theCategory) && !aCommandsList.Contains(aNode.CommandValue)))
                    {
                        aCommandsList.Add(aNode.CommandValue);
                        aMenuList.Add(aNode);
                    }
                }
            }

            return aMenuList;
        }

        /// <summary>
        /// Wraps each node in a translated item keyed by its Text. When two nodes share a text, the
        /// first one is kept. The result comes back ordered by text through the SortedDictionary's
        /// default string comparer, not in input order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<CProTranslatedItem<MenuItemGaldelio>> createTranslatableItemsList(List<MenuItemGaldelio> theNodes)
        {
            SortedDictionary<string, CProTranslatedItem<MenuItemGaldelio>> aMap = new SortedDictionary<string, CProTranslatedItem<MenuItemGaldelio>>();
            CProTranslatedItem<MenuItemGaldelio> aItem;

            foreach (MenuItemGaldelio aNode in theNodes)
            {
                aItem = new CProTranslatedItem<MenuItemGaldelio>(aNode, aNode.Text, this);

                if (!aMap.ContainsKey(aItem.Value.Text))
                {
                    aMap.Add(aItem.Value.Text, aItem);
                }
            }

            return aMap.Values.ToList<CProTranslatedItem<MenuItemGaldelio>>();
        }

        /// <summary>
        /// Must run while the layouts list is still empty, because the layout event appends to it.
        /// Both category lists are filled from the same sequence, so their indexes match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FillCategoriesAndLayoutsListBoxes(IEnumerable<string> theCategories)
        {
            myCommandsLb.Items.Clear();
            myCommandsCategoryLb.Items.Clear();
            myKeyboardCommandsLst.Items.Clear();
            myKeyboardCategoryLst.Items.Clear();

            // fill listbox with categories
            foreach (string aCategory in theCategories)
            {
                // The stored value is the raw category. Only the display text is the prefix, a
                // space and the category, all upper-cased.
                myCommandsCategoryLb.Items.Add(new CProTranslatedItem<string>(aCategory, (Properties.Resources.Toolbars_label_category + " " + aCategory).ToUpper(), this));
                myKeyboardCategoryLst.Items.Add(new CProTranslatedItem<string>(aCategory, (Properties.Resources.Keyboard_category + " " + aCategory).ToUpper(), this));
            }

            // Both lists hold the same number of entries, so checking one list covers both.
            // Selecting index 0 moves away from no selection, which raises the selection-changed
            // handlers wired in the constructor.
            if (myCommandsCategoryLb.Items.Count > 0)
            {
                myCommandsCategoryLb.SelectedIndex = 0;
                myKeyboardCategoryLst.SelectedIndex = 0;
            }

            // Only called at initialization so myLayoutsLst must be empty!
            // also fills the listbox!
            myAddLayoutsToListBox(this, new LayoutEventArgs(string.Empty, myLayoutsLst));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateCategoriesAndLayoutsListBoxes(IEnumerable<string> theCategories)
        {
            //Retrieve selected indexes
            int sel1 = this.myCommandsCategoryLb.SelectedIndex;
            // Either saved index may be -1 if nothing was selected.
            int sel2 = this.myKeyboardCategoryLst.SelectedIndex;

            // Refilling clears every list, which resets the selections; the saved indexes are put
            // back afterwards. If the new category sequence is shorter than a saved index,
            // the last remaining entry is selected instead.
            FillCategoriesAndLayoutsListBoxes(theCategories);

            //Restore selected indexes
            this.myCommandsCategoryLb.SelectedIndex = Math.Min(sel1, this.myCommandsCategoryLb.Items.Count - 1);
            // Math.Min picks the index. Example: saved 5 with 3 new items gives Math.Min(5, 2) =
            // 2. With an empty list it gives -1, which clears the selection, and a saved -1 also
            // stays -1.
            this.myKeyboardCategoryLst.SelectedIndex = Math.Min(sel2, this.myKeyboardCategoryLst.Items.Count - 1);
        }

        /// <summary>
        /// The selected keyboard command's string form, or an empty string when no command is
        /// selected.
        /// </summary>
        public string SelectedCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                if (myKeyboardCommandsLst.SelectedItem != null)
                {
                    return myKeyboardCommandsLst.SelectedItem.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Expects a selected entry in the keyboard commands list that is a translated menu item;
        /// otherwise the cast or the dereference throws. The current shortcut comes from that item.
        /// The description is looked up with the item's Text used as the resource key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetShortCut(string theValue)
        {
            myCurrentShortCutEdt.Text = ((CProTranslatedItem<MenuItemGaldelio>)myKeyboardCommandsLst.SelectedItem).Value.ShortCut;
            myShortCutDescriptionEdt.Text = Properties.Resources.ResourceManager.GetString(((CProTranslatedItem<MenuItemGaldelio>)myKeyboardCommandsLst.SelectedItem).Value.Text); ;
        }

        #endregion [Public Methods]

        #region [Event Handlers]

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onAssignShortCutClick(object theSender, EventArgs theArgs)
        {
            // Three conditions must all hold: shortcut text is present, a command is selected, and
            // isGoodShortCut accepts the text. Because && short-circuits, isGoodShortCut runs only
            // when the first two checks pass.
            if (!String.IsNullOrEmpty(myNewShortCutEdt.Text) && (myKeyboardCommandsLst.SelectedIndex != -1) && isGoodShortCut())
            {
                // Updated before any subscriber check, so the display changes even when nobody
                // handles SetNewShortCut.
                myCurrentShortCutEdt.Text = myNewShortCutEdt.Text;

                KeysConverter keysConverter = new KeysConverter();
                // KeysConverter parses the text shown in the box into a Keys value. Text it cannot
                // parse makes this call throw.
                Keys aKeyCode = (Keys)keysConverter.ConvertFromString(myNewShortCutEdt.Text);
                MenuItemGaldelio aItem = null;

                // Raises SetNewShortCut only when it has subscribers, and only for a non-null menu
                // item, passing the item and the parsed key combination.
                if (myNewShortCut != null)
                {
                    aItem = ((CProTranslatedItem<MenuItemGaldelio>)myKeyboardCommandsLst.SelectedItem).Value;

                    if (aItem != null)
                    {
                        myNewShortCut(this, new NewShortCutEventArgs(aItem, aKeyCode));
                    }
                }
            }
        }

        #endregion [Event Handlers]

    }
}
