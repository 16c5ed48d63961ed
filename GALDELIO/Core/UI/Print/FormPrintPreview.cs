/*
 * A print preview dialog that hosts a ControlPrintPreview under a toolbar with print, settings,
 * zoom, view type, display mode, print area and page navigation items. The constructor builds the
 * designer controls, fills the print area and view type menus from Tool, fills a fixed display
 * mode menu, and then subscribes to the preview control's page and generation events. The host
 * sets Document before showing the form, because OnShown passes it to the preview control. From
 * then on the control's events drive the page box and the navigation buttons. Menu changes, the
 * print item and the settings button are passed back to the host through public events or the
 * PrintArea and ViewType properties.
 */
namespace GALDELIO.Core.UI.Print
{
	using System;
    using System.Collections.Generic;
	using System.Drawing;
    using System.Windows.Forms;
	using System.Drawing.Printing;
	using System.ComponentModel;

    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.UI.Common.CoreResources;

	/// <summary>
	/// Contains the components necessary for the print preview dialog.
	/// </summary>
    public class FormPrintPreview : CProBaseForm
	{
        /// <summary>
        /// The document handed to the preview control in OnShown; while set, its BeginPrint event
        /// is hooked so the form can relabel the stop button and block printing during generation.
        /// </summary>
        private ViewPrintDocument myDocument;
        /// <summary>
        /// Shared between the page box handlers: onCurrentPageKeyDown writes it for each key and
        /// onCurrentPageKeyPress reads it for the same key.
        /// </summary>
        private bool myIsValidInputKey;

        private System.ComponentModel.IContainer components;
        private CProToolStrip toolStrip1;
        /// <summary>
        /// A label, not a button, whose Click still reaches onPrintClicked; onPreviewingFinished
        /// and onDocumentBeginPrint enable and disable it.
        /// </summary>
        private ToolStripLabel myPrintBtn;
        private ToolStripButton myRewindToFirstBtn;
        private ToolStripButton myPreviousBtn;
        private CProToolStripLabel toolStripLabel3;
        private ToolStripLabel myPagesCount;
        private ToolStripButton myNextBtn;
        private ToolStripButton myRewindToLastBtn;
        /// <summary>
        /// Its text switches between the translated Stop and Close labels, and onStopProcessClicked
        /// uses IsGenerating to decide which of the two it acts as.
        /// </summary>
        private CProToolStripButton myStopProcessBtn;
        private CProToolStripButton mySettings;
        /// <summary>
        /// The single source of page count, start page, zoom, display mode and generating state;
        /// every navigation and menu handler reads or writes it.
        /// </summary>
        private ControlPrintPreview myPrintPreviewControl;
        private CProToolStripDropDownButton myZoomFactor;
        /// <summary>
        /// Found by reference in setZoomFactorToPreviewControl, because its text has no percentage
        /// to parse.
        /// </summary>
        private CProToolStripMenuItem myAutoZoom;
        /// <summary>
        /// The zoom level items; setZoomFactorToPreviewControl reads the level from the number
        /// before '%' in each one's text.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private CProToolStripDropDownButton myDisplayMode;
        private CProToolStripDropDownButton myViewType;
        private CProToolStripDropDownButton myPrintArea;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton1;
        /// <summary>
        /// Holds the typed start page, 1-based like StartPage; the keyboard handlers filter its
        /// input and apply it while the user types.
        /// </summary>
        private ToolStripTextBox myCurrentPage;

        /// <summary>
        /// Raised with no data; subscribers read the PrintArea or ViewType property to learn the
        /// new choice.
        /// </summary>
        public event EventHandler PrintAreaChanged;
        public event EventHandler ViewTypeChanged;
        /// <summary>
        /// Raised just before the dialog closes itself with DialogResult.Cancel.
        /// </summary>
        public event EventHandler PrintSettingsActivated;
        /// <summary>
        /// Unlike the other events, this one passes on the sender and arguments of the print item's
        /// click instead of this form.
        /// </summary>
        public event EventHandler PrintPressed;

        /// <summary>
        /// Initializes the components and fills the menus.
        /// </summary>
        public FormPrintPreview()
		{
			// Must run first, because the fill methods below write into drop-down buttons that the
			// designer code creates.
			InitializeComponent();
            fillPrintAreaMenu();
            fillViewTypeMenu();
            fillDisplayModeMenu();

            (myZoomFactor.DropDownItems[0] as ToolStripMenuItem).Checked = true;

            // These handlers are attached after the menus are filled, so checking the first item
            // of each menu above does not reach them; PrintAreaChanged and ViewTypeChanged have no
            // subscribers yet either.
            myPrintPreviewControl.PagesCountChanges += new EventHandler(onPagesCountChanges);
            myPrintPreviewControl.StartPageChanged += new EventHandler(onStartPageIndexChanged);

            // Generation end restores the Close label and the print item that onDocumentBeginPrint
            // changed.
            myPrintPreviewControl.PreviewGeneratingFinished += new EventHandler(onPreviewingFinished);

            //handle closer button
            base.CloserPressed += new EventHandler<EventArgs>(this.onCloserPressed);
        }

        /// <summary>
        /// Hides rather than disables the view type and print area menus, so their current choices
        /// still apply.
        /// </summary>
        public void SetControlsAbility(bool theEnabled)
        {
            this.myViewType.Visible = theEnabled;
            this.myPrintArea.Visible = theEnabled;
        }

        private void fillPrintAreaMenu()
        {
            // Clearing first keeps a repeated fill from duplicating items; the constructor fills
            // each menu once.
            myPrintArea.DropDownItems.Clear();

            // Each dictionary entry becomes one item: the key goes into Tag for the getters and
            // setters, and the string is used as both Name and localization key.
            Dictionary<PrintArea, string> i_Areas = Tool.GetAreas();

            CProToolStripMenuItem i_ToolStripItem = null;

			foreach (KeyValuePair<PrintArea, string> i_Area in i_Areas)
			{
				i_ToolStripItem = new CProToolStripMenuItem();
				i_ToolStripItem.Name = i_Area.Value;
                i_ToolStripItem.LocKey = i_Area.Value;
				i_ToolStripItem.Tag = i_Area.Key;
                i_ToolStripItem.CheckOnClick = true;
				// CheckedChanged also fires when Checked is set in code, so the initial check
				// below and setActivePrintArea both run onPrintAreaChanged.
				i_ToolStripItem.CheckedChanged += new EventHandler(onPrintAreaChanged);
				this.myPrintArea.DropDownItems.Add(i_ToolStripItem);
			}

            // Checking item 0 runs onPrintAreaChanged during construction; PrintAreaChanged has no
            // subscribers yet, so nothing reaches the host.
            if (this.myPrintArea.DropDownItems.Count > 0)
            {
                ((ToolStripMenuItem)this.myPrintArea.DropDownItems[0]).Checked = true;
            }
        }

		private void onPrintAreaChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem i_Sender = sender as ToolStripMenuItem;

			// With CheckOnClick, clicking the checked item unchecks it. Forcing it back keeps
			// exactly one print area checked at all times.
			if (!i_Sender.Checked)
			{
				i_Sender.Checked = true;
			}

			foreach (object i_Item in this.myPrintArea.DropDownItems)
			{
				ToolStripMenuItem i_MenuItem = i_Item as ToolStripMenuItem;


                // With CheckOnClick the new item is already checked, so only one other item can
                // still be checked and the loop can stop at it. The handler is detached while
                // unchecking so that item does not run this method as if it had been chosen.
                if (i_MenuItem.Checked && !i_MenuItem.Equals(i_Sender))
                {
                    i_MenuItem.CheckedChanged -= new EventHandler(onPrintAreaChanged);
                    i_MenuItem.Checked = false;
                    i_MenuItem.CheckedChanged += new EventHandler(onPrintAreaChanged);
                    break;
                }
			}

            // Raised for user clicks and for the PrintArea setter alike, so a host that sets the
            // property also receives the event.
            if (this.PrintAreaChanged != null)
		    {
                this.PrintAreaChanged(this, new EventArgs());
		    }
		}

		/// <summary>
		/// Backed only by the menu's checked item; there is no separate field, so the menu and the
		/// property cannot disagree.
		/// </summary>
		public PrintArea PrintArea
		{
            get
            {
                return this.getActivePrintArea();
            }
            set
            {
                this.setActivePrintArea(value);
            }           
		}

        private PrintArea getActivePrintArea()
        {
			// Falls back to All when no item is checked, e.g. when Tool.GetAreas returned nothing.
			PrintArea i_Return = PrintArea.All;

            foreach (ToolStripMenuItem i_Item in this.myPrintArea.DropDownItems)
			{
                if (i_Item.Checked)
                {
                    // The cast relies on fillPrintAreaMenu having stored a PrintArea in each Tag.
                    i_Return = (PrintArea)i_Item.Tag;
                    break;
                }
			}
            return i_Return;
        }

		private void setActivePrintArea(PrintArea thePrintArea)
		{
			foreach (ToolStripMenuItem i_Item in myPrintArea.DropDownItems)
			{
				// If no item carries the value, the checked item stays as it was.
				if ((PrintArea)i_Item.Tag == thePrintArea)
				{
					// When the item is not yet checked, this runs onPrintAreaChanged, which
					// unchecks the previous item and raises PrintAreaChanged; when it is already
					// checked, CheckedChanged does not fire and no event is raised.
					i_Item.Checked = true;
                    break;
				}
			}
		}

        /// <summary>
        /// Built the same way as the print area menu, from Tool.GetViews, and item 0 ends up
        /// checked.
        /// </summary>
        private void fillViewTypeMenu()
        {
            myViewType.DropDownItems.Clear();

            Dictionary<ViewType, string> i_Views = Tool.GetViews();

			CProToolStripMenuItem i_ToolStripItem = null;

			foreach (KeyValuePair<ViewType, string> i_View in i_Views)
			{
				i_ToolStripItem = new CProToolStripMenuItem();
				i_ToolStripItem.Name = i_View.Value;
                i_ToolStripItem.LocKey = i_View.Value;
				i_ToolStripItem.Tag = i_View.Key;
                i_ToolStripItem.CheckOnClick = true;
				i_ToolStripItem.CheckedChanged += new EventHandler(onViewTypeChanged);
				myViewType.DropDownItems.Add(i_ToolStripItem);
			}

			if (myViewType.DropDownItems.Count > 0)
			{
				((ToolStripMenuItem)myViewType.DropDownItems[0]).Checked = true;
			}

        }

        private void onViewTypeChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem i_ActiveMenuItem = sender as ToolStripMenuItem;

            // Same rule as the print area menu: one item always checked, and the old one is
            // unchecked without raising this handler.
            if (!i_ActiveMenuItem.Checked)
            {
                i_ActiveMenuItem.Checked = true;
            }

            foreach (ToolStripMenuItem i_Item in myViewType.DropDownItems)
            {
                if (i_Item.Checked && !i_Item.Equals(i_ActiveMenuItem))
                {
                    i_Item.CheckedChanged -= new EventHandler(onViewTypeChanged);
                    i_Item.Checked = false;
                    i_Item.CheckedChanged += new EventHandler(onViewTypeChanged);
                    break;
                }
            }

            // As with print areas, setting the ViewType property to a new value also raises this
            // event.
            if (ViewTypeChanged != null)
            {
                this.ViewTypeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Read from and written to the view type menu, like PrintArea; setting the value that is
        /// already checked raises no event.
        /// </summary>
        public ViewType ViewType
        {
            get
            {
                return this.getViewType();
            }
            set
            {
                this.setViewType(value);
            }
        }

        private ViewType getViewType()
        {
            // Falls back to Undefined when no item is checked.
            ViewType i_Return = ViewType.Undefined;

            foreach(ToolStripMenuItem i_Item in this.myViewType.DropDownItems)
            {
                if(i_Item.Checked)
                {
                    i_Return = (ViewType)i_Item.Tag;
                    break;
                }
            }

            return i_Return;
        }

        private void setViewType(ViewType theViewType)
        {
            foreach (ToolStripMenuItem i_Item in this.myViewType.DropDownItems)
            {
                // The cast relies on fillViewTypeMenu having stored a ViewType in each Tag.
                if((ViewType)i_Item.Tag == theViewType)
                {
                    i_Item.Checked = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Five fixed items with tags from OnePage to SixPages; only the localization key and image
        /// differ between them.
        /// </summary>
        private void fillDisplayModeMenu()
        {
            myDisplayMode.DropDownItems.Clear();

            CProToolStripMenuItem toolStripItem = new CProToolStripMenuItem();
            toolStripItem.Name = "DisplayMode1x1";
            toolStripItem.LocKey = "/Dnn/Print/DisplayMode/1x1";
            toolStripItem.Tag = DisplayMode.OnePage;
            toolStripItem.Image = Common.CoreResources.Pictures.one_page;
            toolStripItem.CheckOnClick = true;
            // This menu reacts to Click, not CheckedChanged, so the checked state set in code
            // below does not reach the preview control; the designer sets DisplayMode.OnePage to
            // match item 0.
            toolStripItem.Click += new EventHandler(onDisplayModeChanged);
            myDisplayMode.DropDownItems.Add(toolStripItem);

            toolStripItem = new CProToolStripMenuItem();
            toolStripItem.Name = "DisplayMode2x1";
            toolStripItem.LocKey = "/Dnn/Print/DisplayMode/2x1";
            toolStripItem.Tag = DisplayMode.TwoPages;
            toolStripItem.Image = Common.CoreResources.Pictures.two_pages;
            toolStripItem.CheckOnClick = true;
            toolStripItem.Click += new EventHandler(onDisplayModeChanged);
            myDisplayMode.DropDownItems.Add(toolStripItem);

            toolStripItem = new CProToolStripMenuItem();
            toolStripItem.Name = "DisplayMode3x1";
            toolStripItem.LocKey = "/Dnn/Print/DisplayMode/3x1";
            toolStripItem.Tag = DisplayMode.ThreePages;
            toolStripItem.Image = Common.CoreResources.Pictures.three_pages;
            toolStripItem.CheckOnClick = true;
            toolStripItem.Click += new EventHandler(onDisplayModeChanged);
            myDisplayMode.DropDownItems.Add(toolStripItem);

            toolStripItem = new CProToolStripMenuItem();
            toolStripItem.Name = "DisplayMode4x1";
            toolStripItem.LocKey = "/Dnn/Print/DisplayMode/4x1";
            toolStripItem.Tag = DisplayMode.FourPages;
            toolStripItem.Image = Common.CoreResources.Pictures.four_pages;
            toolStripItem.CheckOnClick = true;
            toolStripItem.Click += new EventHandler(onDisplayModeChanged);
            myDisplayMode.DropDownItems.Add(toolStripItem);

            toolStripItem = new CProToolStripMenuItem();
            toolStripItem.Name = "DisplayMode6x1";
            toolStripItem.LocKey = "/Dnn/Print/DisplayMode/6x1";
            toolStripItem.Tag = DisplayMode.SixPages;
            toolStripItem.Image = Common.CoreResources.Pictures.six_pages;
            toolStripItem.CheckOnClick = true;
            toolStripItem.Click += new EventHandler(onDisplayModeChanged);
            myDisplayMode.DropDownItems.Add(toolStripItem);

            ((ToolStripMenuItem)myDisplayMode.DropDownItems[0]).Checked = true;
        }

		/// <summary>
		/// With CheckOnClick the item's check state is toggled before Click is raised, so clicking
		/// the already checked item arrives here unchecked and is checked again below.
		/// </summary>
		private void onDisplayModeChanged(object sender, EventArgs e)
		{
			ToolStripMenuItem i_ActiveItem = sender as ToolStripMenuItem;

            if (!i_ActiveItem.Checked)
            {
                i_ActiveItem.Checked = true;
            }

			foreach (ToolStripMenuItem i_Item in myDisplayMode.DropDownItems)
			{
				if (i_Item.Checked && !i_Item.Equals(i_ActiveItem))
				{
					// These items have no CheckedChanged handler, so the detach and reattach here
					// have no effect; unchecking is what matters.
					i_Item.CheckedChanged -= new EventHandler (onDisplayModeChanged);
					i_Item.Checked = false;
					i_Item.CheckedChanged += new EventHandler (onDisplayModeChanged);
                    break;
				}
			}
            // The tag set in fillDisplayModeMenu is the DisplayMode to apply.
            myPrintPreviewControl.DisplayMode = (DisplayMode)((ToolStripMenuItem)sender).Tag;
        }

        /// <summary>
        /// Attached to CheckedChanged in InitializeComponent, so the constructor's check of item 0,
        /// the auto item, runs this too and turns on auto scale, replacing the designer's
        /// IsAutoScale = false.
        /// </summary>
        private void onZoomChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem i_ActiveItem = sender as ToolStripMenuItem;

            if (!i_ActiveItem.Checked)
            {
                i_ActiveItem.Checked = true;
            }

            // Unlike the other menus there is no break, so every other checked zoom item is
            // cleared, not just the first one found.
            foreach (ToolStripMenuItem i_Item in myZoomFactor.DropDownItems)
            {
                if (i_Item.Checked && !i_Item.Equals(i_ActiveItem))
                {
					i_Item.CheckedChanged -= new EventHandler(onZoomChanged);
					i_Item.Checked = false;
					i_Item.CheckedChanged += new EventHandler(onZoomChanged);
                }
            }

            // Only the chosen item is applied; the unchecked items ran no handler because they
            // were detached while being unchecked.
            setZoomFactorToPreviewControl(i_ActiveItem);
        }

        private void setZoomFactorToPreviewControl(ToolStripMenuItem theItem)
        {
            // The auto item scales to fit and carries no percentage in its text.
            if (theItem.Equals(myAutoZoom))
            {
                // ZoomFactor is left as it was; only the scaling mode changes.
                myPrintPreviewControl.IsAutoScale = true;
            }
            else
            {
                double i_Value = default(double);

                // The item text must contain '%'. For "150%" the part before it is "150", giving
                // ZoomFactor 1.5.
                String i_Sub = theItem.Text.Substring(0, theItem.Text.IndexOf('%'));

                // If the number does not parse, the previous ZoomFactor is kept, but auto-scale is
                // still switched off below.
                if (double.TryParse(i_Sub, out i_Value))
                {
                    // Dividing by 100 turns a percentage into a scale factor, where 1.0 is full
                    // size.
                    myPrintPreviewControl.ZoomFactor = (float)(i_Value / 100);
                }

                myPrintPreviewControl.IsAutoScale = false;

            }
        }

        #region some generall showing out of this form

        protected override void OnShown(EventArgs e)
        {
            // No page count is known yet, so all four navigation buttons stay off until the first
            // page count or start page event calls updateRewindControlsState.
            enableRewindControls(false);
            // The document reaches the preview control only here, so Document must be set before
            // the form is shown.
            myPrintPreviewControl.Document = this.Document;

            // A form that should open maximized but is still hidden is made visible here.
            if (this.WindowState == FormWindowState.Maximized && this.Visible == false)
            {
                this.Visible = true;
            }

            base.OnShown(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call runs first so that subscribers can cancel the close; generation is
            // stopped only when the form is really closing.
            base.OnFormClosing(e);

            if (myPrintPreviewControl.IsGenerating)
            {
                if (e.Cancel)
                {
                    return;
                }

                // Cancelling here keeps generation from going on after the form has gone.
                myPrintPreviewControl.CancelPreviewGeneration();
            }
        }
        #endregion

        #region control handling
        private void onCurrentPageKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPress carries no KeyCode, so the decision is made here and read back in
            // onCurrentPageKeyPress. 48-57 are the top-row digits and 96-105 the numeric-pad
            // digits; Back, Left, Right and Delete are allowed for editing.
            if  (!(
                 ((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57)  ||
                 ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105) ||
                 (e.KeyCode == Keys.Back)                        ||
                 (e.KeyCode == Keys.Left)                        ||
                 (e.KeyCode == Keys.Right)                       ||
                 (e.KeyCode == Keys.Delete)
                 ))
            {
                myIsValidInputKey = false;
            }
            else
            {
                myIsValidInputKey = true;
            }
        }

        private void onCurrentPageKeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled = true drops the character, so keys that KeyDown rejected never enter the
            // box.
            e.Handled = !myIsValidInputKey;
        }

        private void onCurrentPageKeyUp(object sender, KeyEventArgs e)
        {
            // Runs after each key so the page changes while the user is typing. Text that does not
            // parse, such as an empty box, changes nothing.
            int i_I = default(int);

            if (int.TryParse(this.myCurrentPage.Text, out i_I))
            {
                // The box value goes to the control unchecked; the control decides what page it
                // really uses, and the check below shows that page.
                this.myPrintPreviewControl.StartPage = i_I;

                // If the preview control stores a different page than the one typed, the box is
                // rewritten to show the page actually used.
                if (i_I != myPrintPreviewControl.StartPage)
                {
                    this.myCurrentPage.Text = this.myPrintPreviewControl.StartPage.ToString();
                }
            }
        }

        private void onCurrentPageValidating(object sender, CancelEventArgs e)
        {
            // An emptied box would leave no page shown, so leaving the field restores the current
            // start page.
            if (this.myCurrentPage.Text == string.Empty)
            {
                this.myCurrentPage.Text = this.myPrintPreviewControl.StartPage.ToString();
            }
        }

        /// <summary>
        /// Occurs when the Pages value changes.
        /// </summary>
        private void onPagesCountChanges(object sender, EventArgs theArgs)
        {
            // Raised by the control as the page count changes during generation, so the label and
            // the buttons follow the count as it grows.
            int i_Count = this.myPrintPreviewControl.PagesCount;

            myPagesCount.Text = i_Count.ToString();

            updateRewindControlsState();
        }

        private void onStartPageIndexChanged(object sender, EventArgs theArgs)
        {
            // Keeps the box in step when the page changes through the buttons rather than through
            // typing.
            myCurrentPage.Text = myPrintPreviewControl.StartPage.ToString();

            // handle rewind state buttons
            updateRewindControlsState();
        }

        private void updateRewindControlsState()
        {
            // All four buttons are enabled first and then disabled by position, so one call covers
            // every case. With 1 page, start page 1 disables all four.
            enableRewindControls(true);

            int i_Count = this.myPrintPreviewControl.PagesCount;
            int i_Current = myPrintPreviewControl.StartPage;

            if (i_Current == 1)
            {
                myPreviousBtn.Enabled = false;
                myRewindToFirstBtn.Enabled = false;
            }

            // ">=" also covers a start page beyond the count while the page count is still
            // growing.
            if (i_Current >= i_Count)
            {
                myNextBtn.Enabled = false;
                myRewindToLastBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Called with false from OnShown and with true at the start of updateRewindControlsState.
        /// </summary>
        private void enableRewindControls(bool theState)
        {
            myRewindToFirstBtn.Enabled = theState;
            myPreviousBtn.Enabled = theState;
            myNextBtn.Enabled = theState;
            myRewindToLastBtn.Enabled = theState;
        }

        private void onPreviewingFinished(object sender, EventArgs theArgs)
        {
            // Once generation is over, the stop button only closes the form, and printing is
            // allowed again.
            myStopProcessBtn.Text = TranslationController.tr("/Dnn/Operation/Close", this);
            myPrintBtn.Enabled = true;
        }

        /// <summary>
        /// The base form raises CloserPressed for its own close button; this form just closes.
        /// </summary>
        private void onCloserPressed(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

		#region some docmanagement

		/// <summary>
		/// Must be set before the form is shown. The setter moves the BeginPrint subscription from
		/// the old document to the new one, so only one document ever changes this form's buttons.
		/// </summary>
		public ViewPrintDocument Document
		{
			get
			{
				return myDocument;
			}
			set
			{
				// Detach from the old document so it no longer changes this form's buttons.
				if (myDocument != null)
				{
					// Removing a newly created delegate works because delegates for the same
					// method and target compare equal.
					myDocument.BeginPrint -= new PrintEventHandler(onDocumentBeginPrint);
				}

				myDocument = value;

				if (myDocument != null)
				{
					myDocument.BeginPrint += new PrintEventHandler(onDocumentBeginPrint);
				}
			}
		}

        private void onDocumentBeginPrint(object sender, PrintEventArgs theArgs)
        {
            // BeginPrint also fires for a real print; the buttons switch only when the preview
            // control is generating.
            if (myPrintPreviewControl.IsGenerating)
            {
                myStopProcessBtn.Text = TranslationController.tr("/Dnn/Operation/Stop", this);
                myPrintBtn.Enabled = false;
            }
        }

        /// <summary>
        /// The form itself never calls this; regenerating the pages after a change is left to the
        /// code that owns the form.
        /// </summary>
        public void UpdatePreview()
        {
            myPrintPreviewControl.RefreshPreview();
        }
		#endregion

        private void onPrintClicked(object sender, EventArgs e)
        {
            // The wait cursor covers the whole time the PrintPressed subscribers run, because they
            // run synchronously here.
            this.Cursor = Cursors.WaitCursor;
            // The handler is detached while subscribers print, so the real print job does not
            // relabel the stop button or disable printing. It is reattached afterwards, which
            // assumes Document was set.
            myDocument.BeginPrint -= new PrintEventHandler(onDocumentBeginPrint);

            if (this.PrintPressed != null)
            {
                this.PrintPressed(sender, e);
            }

            myDocument.BeginPrint += new PrintEventHandler(onDocumentBeginPrint);

            this.Cursor = Cursors.Default;
        }

        private void onStopProcessClicked(object sender, EventArgs e)
        {
            if (myPrintPreviewControl.IsGenerating)
            {
                // The first press only cancels generation and turns the button into Close; a
                // second press closes the dialog.
                myPrintPreviewControl.CancelPreviewGeneration();
                myStopProcessBtn.Text = TranslationController.tr("/Dnn/Operation/Close", this);
            }
            else
            {
                // Setting DialogResult on a modal form closes it.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void onSettingsClicked(object sender, EventArgs e)
        {
            if (this.PrintSettingsActivated != null)
            {
                this.PrintSettingsActivated(this, new EventArgs());
            }

            // The preview closes after the settings request is raised, so subscribers are expected
            // to open settings and build a new preview.
            this.DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// One handler serves all four navigation buttons and tells them apart by comparing the
        /// sender's reference.
        /// </summary>
        private void onRewindBtnClicked(object sender, EventArgs e)
        {
            if (sender.Equals(this.myRewindToFirstBtn))
            {
                // Pages are 1-based, so the first page is 1 and the last page is PagesCount.
                this.myPrintPreviewControl.StartPage = 1;
            }
            else if (sender.Equals(this.myPreviousBtn))
            {
                // Previous and Next are disabled at the ends by updateRewindControlsState, so
                // these steps normally stay within 1..PagesCount.
                --this.myPrintPreviewControl.StartPage;
            }
            else if (sender.Equals(this.myNextBtn))
            {
                // Only StartPage is changed here; the button states are refreshed when the control
                // raises StartPageChanged.
                ++this.myPrintPreviewControl.StartPage;
            }
            else if (sender.Equals(this.myRewindToLastBtn))
            {
                this.myPrintPreviewControl.StartPage = this.myPrintPreviewControl.PagesCount;
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so the null check is what keeps the call
        /// safe from a null reference; the toolbar items are disposed through the controls that own
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

        /// <summary>
        /// Designer layout code. It suspends layout, creates and configures every toolbar item and
        /// the docked preview control, and then resumes layout. The menu items for print area, view
        /// type and display mode are added later by the constructor. The ZoomFactor of 0 and
        /// IsAutoScale of false set here stay in effect only until the constructor checks the auto
        /// zoom item.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrintPreview));
            this.toolStrip1 = new CProToolStrip();
            this.myPrintBtn = new ToolStripLabel();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.mySettings = new CProToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.myZoomFactor = new CProToolStripDropDownButton();
            this.myAutoZoom = new CProToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.myDisplayMode = new CProToolStripDropDownButton();
            this.myPrintArea = new CProToolStripDropDownButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.myRewindToFirstBtn = new ToolStripButton();
            this.myPreviousBtn = new ToolStripButton();
            this.myCurrentPage = new ToolStripTextBox();
            this.toolStripLabel3 = new CProToolStripLabel();
            this.myPagesCount = new ToolStripLabel();
            this.myNextBtn = new ToolStripButton();
            this.myRewindToLastBtn = new ToolStripButton();
            this.myStopProcessBtn = new CProToolStripButton();
            this.myViewType = new CProToolStripDropDownButton();
            this.myPrintPreviewControl = new ControlPrintPreview();
            this.toolStripButton1 = new ToolStripButton();
            this.myBaseMainPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.myPrintPreviewControl);
            this.myBaseMainPanel.Controls.Add(this.toolStrip1);
            this.myBaseMainPanel.Size = new Size(688, 339);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.myPrintBtn,
                this.toolStripSeparator1,
                this.mySettings,
                this.toolStripSeparator2,
                this.myZoomFactor,
                this.myViewType,
                this.myDisplayMode,
                this.myPrintArea,
                this.toolStripSeparator3,
                this.myRewindToFirstBtn,
                this.myPreviousBtn,
                this.myCurrentPage,
                this.toolStripLabel3,
                this.myPagesCount,
                this.myNextBtn,
                this.myRewindToLastBtn,
                this.myStopProcessBtn});
            this.toolStrip1.Location = new Point(0, 26);
            this.toolStrip1.Name = "";
            this.toolStrip1.Size = new Size(688, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "";
            // 
            // myPrintBtn
            // 
            this.myPrintBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myPrintBtn.Image = Common.CoreResources.Pictures.local_printer_16;
            this.myPrintBtn.Name = "";
            this.myPrintBtn.Size = new Size(16, 22);
            this.myPrintBtn.Click += new EventHandler(this.onPrintClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // mySettings
            // 
            this.mySettings.AutoToolTip = false;
            this.mySettings.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.mySettings.Image = ((Image)(resources.GetObject("")));
            this.mySettings.ImageTransparentColor = Color.Magenta;
            this.mySettings.Name = "";
            this.mySettings.Size = new Size(92, 22);
            this.mySettings.LocKey = "";
            this.mySettings.Click += new EventHandler(this.onSettingsClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // myZoomFactor
            // 
            this.myZoomFactor.AutoToolTip = false;
            this.myZoomFactor.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myZoomFactor.DropDownItems.AddRange(new ToolStripItem[] {
                this.myAutoZoom,
                this.toolStripMenuItem2,
                this.toolStripMenuItem3,
                this.toolStripMenuItem4,
                this.toolStripMenuItem5,
                this.toolStripMenuItem6,
                this.toolStripMenuItem7,
                this.toolStripMenuItem8,
                this.toolStripMenuItem9});
            this.myZoomFactor.Image = Common.CoreResources.Pictures.zoom;
            this.myZoomFactor.ImageTransparentColor = Color.Magenta;
            this.myZoomFactor.Name = "";
            this.myZoomFactor.Size = new Size(29, 22);
            // 
            // myAutoZoom
            // 
            this.myAutoZoom.CheckOnClick = true;
            this.myAutoZoom.Name = "";
            this.myAutoZoom.Size = new Size(152, 22);
            this.myAutoZoom.LocKey = "";
            this.myAutoZoom.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.CheckOnClick = true;
            this.toolStripMenuItem2.Name = "";
            this.toolStripMenuItem2.Size = new Size(152, 22);
            this.toolStripMenuItem2.Text = "";
            this.toolStripMenuItem2.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.CheckOnClick = true;
            this.toolStripMenuItem3.Name = "";
            this.toolStripMenuItem3.Size = new Size(152, 22);
            this.toolStripMenuItem3.Text = "";
            this.toolStripMenuItem3.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.CheckOnClick = true;
            this.toolStripMenuItem4.Name = "";
            this.toolStripMenuItem4.Size = new Size(152, 22);
            this.toolStripMenuItem4.Text = "";
            this.toolStripMenuItem4.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.CheckOnClick = true;
            this.toolStripMenuItem5.Name = "";
            this.toolStripMenuItem5.Size = new Size(152, 22);
            this.toolStripMenuItem5.Text = "";
            this.toolStripMenuItem5.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.CheckOnClick = true;
            this.toolStripMenuItem6.Name = "";
            this.toolStripMenuItem6.Size = new Size(152, 22);
            this.toolStripMenuItem6.Text = "";
            this.toolStripMenuItem6.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.CheckOnClick = true;
            this.toolStripMenuItem7.Name = "";
            this.toolStripMenuItem7.Size = new Size(152, 22);
            this.toolStripMenuItem7.Text = "";
            this.toolStripMenuItem7.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.CheckOnClick = true;
            this.toolStripMenuItem8.Name = "";
            this.toolStripMenuItem8.Size = new Size(152, 22);
            this.toolStripMenuItem8.Text = "";
            this.toolStripMenuItem8.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.CheckOnClick = true;
            this.toolStripMenuItem9.Name = "";
            this.toolStripMenuItem9.Size = new Size(152, 22);
            this.toolStripMenuItem9.Text = "";
            this.toolStripMenuItem9.CheckedChanged += new EventHandler(this.onZoomChanged);
            // 
            // myDisplayMode
            // 
            this.myDisplayMode.AutoToolTip = false;
            this.myDisplayMode.Name = "";
            this.myDisplayMode.Size = new Size(82, 22);
            this.myDisplayMode.LocKey = "";
            // 
            // myPrintArea
            // 
            this.myPrintArea.AutoToolTip = false;
            this.myPrintArea.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.myPrintArea.Image = ((Image)(resources.GetObject("")));
            this.myPrintArea.ImageTransparentColor = Color.Magenta;
            this.myPrintArea.Name = "";
            this.myPrintArea.Size = new Size(116, 22);
            this.myPrintArea.LocKey = "";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // myRewindToFirstBtn
            // 
            this.myRewindToFirstBtn.AutoToolTip = false;
            this.myRewindToFirstBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myRewindToFirstBtn.Image = Common.CoreResources.Pictures.rewind_first;
            this.myRewindToFirstBtn.ImageTransparentColor = Color.Magenta;
            this.myRewindToFirstBtn.Name = "";
            this.myRewindToFirstBtn.Size = new Size(23, 22);
            this.myRewindToFirstBtn.Text = "";
            this.myRewindToFirstBtn.Click += new EventHandler(this.onRewindBtnClicked);
            // 
            // myPreviousBtn
            // 
            this.myPreviousBtn.AutoToolTip = false;
            this.myPreviousBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myPreviousBtn.Image = Common.CoreResources.Pictures.rewind_left;
            this.myPreviousBtn.ImageTransparentColor = Color.Magenta;
            this.myPreviousBtn.Name = "";
            this.myPreviousBtn.Size = new Size(23, 22);
            this.myPreviousBtn.Text = "";
            this.myPreviousBtn.Click += new EventHandler(this.onRewindBtnClicked);
            // 
            // myCurrentPage
            // 
            this.myCurrentPage.Name = "";
            this.myCurrentPage.RightToLeft = RightToLeft.Yes;
            this.myCurrentPage.Size = new Size(50, 25);
            this.myCurrentPage.Text = "";
            this.myCurrentPage.KeyDown += new KeyEventHandler(this.onCurrentPageKeyDown);
            this.myCurrentPage.Validating += new CancelEventHandler(this.onCurrentPageValidating);
            this.myCurrentPage.KeyPress += new KeyPressEventHandler(this.onCurrentPageKeyPress);
            this.myCurrentPage.KeyUp += new KeyEventHandler(this.onCurrentPageKeyUp);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "";
            this.toolStripLabel3.Size = new Size(76, 22);
            this.toolStripLabel3.LocKey = "";
            // 
            // myPagesCount
            // 
            this.myPagesCount.Name = "";
            this.myPagesCount.Size = new Size(0, 22);
            // 
            // myNextBtn
            // 
            this.myNextBtn.AutoToolTip = false;
            this.myNextBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myNextBtn.Image = Common.CoreResources.Pictures.rewind_right;
            this.myNextBtn.ImageTransparentColor = Color.Magenta;
            this.myNextBtn.Name = "";
            this.myNextBtn.Size = new Size(23, 22);
            this.myNextBtn.Text = "";
            this.myNextBtn.Click += new EventHandler(this.onRewindBtnClicked);
            // 
            // myRewindToLastBtn
            // 
            this.myRewindToLastBtn.AutoToolTip = false;
            this.myRewindToLastBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.myRewindToLastBtn.Image = Common.CoreResources.Pictures.rewind_last;
            this.myRewindToLastBtn.ImageTransparentColor = Color.Magenta;
            this.myRewindToLastBtn.Name = "";
            this.myRewindToLastBtn.Size = new Size(23, 22);
            this.myRewindToLastBtn.Text = "";
            this.myRewindToLastBtn.Click += new EventHandler(this.onRewindBtnClicked);
            // 
            // myStopProcessBtn
            // 
            this.myStopProcessBtn.AutoToolTip = false;
            this.myStopProcessBtn.Image = Common.CoreResources.Pictures.layer_del;
            this.myStopProcessBtn.ImageTransparentColor = Color.Magenta;
            this.myStopProcessBtn.Name = "";
            this.myStopProcessBtn.Size = new Size(99, 20);
            this.myStopProcessBtn.LocKey = "";
            this.myStopProcessBtn.Click += new EventHandler(this.onStopProcessClicked);
            // 
            // myViewType
            // 
            this.myViewType.AutoToolTip = false;
            this.myViewType.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.myViewType.Image = ((Image)(resources.GetObject("")));
            this.myViewType.ImageTransparentColor = Color.Magenta;
            this.myViewType.Name = "";
            this.myViewType.Size = new Size(79, 22);
            this.myViewType.LocKey = "";
            // 
            // myPrintPreviewControl
            // 
            this.myPrintPreviewControl.AutoScroll = true;
            this.myPrintPreviewControl.AutoScrollMinSize = new Size(8, 8);
            this.myPrintPreviewControl.BackColor = SystemColors.AppWorkspace;
            this.myPrintPreviewControl.DisplayMode = DisplayMode.OnePage;
            this.myPrintPreviewControl.Dock = DockStyle.Fill;
            this.myPrintPreviewControl.IsAutoScale = false;
            this.myPrintPreviewControl.Location = new Point(0, 51);
            this.myPrintPreviewControl.Name = "";
            this.myPrintPreviewControl.Size = new Size(688, 288);
            this.myPrintPreviewControl.TabIndex = 2;
            this.myPrintPreviewControl.ZoomFactor = 0F;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((Image)(resources.GetObject("")));
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "";
            this.toolStripButton1.Size = new Size(23, 22);
            this.toolStripButton1.Text = "";
            // 
            // FormPrintPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(694, 349);
            this.MinimizeIconVisible = true;
            this.MaximizeIconVisible = true;
            this.Resizable = true;
            this.Name = "";
            this.LocKey = "";
            this.myBaseMainPanel.ResumeLayout(false);
            this.myBaseMainPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
