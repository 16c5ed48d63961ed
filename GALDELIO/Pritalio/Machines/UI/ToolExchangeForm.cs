/*
 * Shows a controller's tool holder magazine as a list and lets the user exchange, remove and
 * adjust tools from it. The list is rebuilt from the controller's magazine on load, whenever the
 * controller raises its magazine-updated event, and after an edit in the property grid. The row
 * selection survives each rebuild by matching the position text. Button handlers read the selected
 * row and the text boxes, call the controller or its MillingDepthAdjuster, report failures through
 * UIHelper.ShowServiceInfo, and refresh the active tool box. The constructor subscribes to the
 * magazine event, and Dispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;



namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Das Formular zum Anzeigen und Einstellen der Tools im Magazin.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public class ToolExchangeForm : FormBase
    {
        /// <summary>
        /// Das <see cref="ToolController" /> für die Werkzeuge des zu betreibenden <see cref="Pritalio3" />.
        /// </summary>
        private ToolController m_Controller;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Read-only box that shows the controller's ActiveToolId. Every handler that can change
        /// the active tool rewrites it.
        /// </summary>
        private TextBox textBox1;
        private Label label1;
        private Button buttonSetTool;
        private Button buttonRemoveTool;
        private Button buttonAdjust;
        private Button buttonChangeAndAdjust;
        private Label label2;
        private TextBox textBoxDepth;
        private Label labelAngle;
        private Button buttonWidthAdjust;
        private Button buttonWidthChangeAndAdjust;
        private TextBox textBoxWidth;
        private Label labelWidth;
        private TextBox textBoxToolAngle;
        /// <summary>
        /// Refilled with every PritalioToolType value on each list rebuild. Only buttonSetTool
        /// reads its selection.
        /// </summary>
        private ComboBox comboBoxToolType;
        /// <summary>
        /// Displays the magazine spot of the selected row. Its edits go straight into that spot
        /// object and then trigger a list rebuild.
        /// </summary>
        private PropertyGrid propertyGridCurrentTool;
        /// <summary>
        /// Holds one row per magazine spot. The row text is the 1-based spot position, which the
        /// handlers parse back into the controller's magazine index.
        /// </summary>
        private ListView listViewTools;
        private ColumnHeader Pos;
        private ColumnHeader cH1;
        private ColumnHeader cH2;
        private ColumnHeader columnHeader1;
        private ColumnHeader isActiveHeader;
        private ColumnHeader columnHeaderPres;
        private ColumnHeader columnHeaderOptZ;
        private ColumnHeader columnUniqueId;
        private Button buttonSave;

        /// <summary>
        /// Das <see cref="ToolController" /> für die Werkzeuge des zu betreibenden <see cref="Pritalio3" />.
        /// </summary>
        public ToolController Controller
        {
            get
            {
                return m_Controller;
            }

            set
            {
                m_Controller = value;
            }
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ToolExchangeForm"/> Klasse.
        /// </summary>
        /// <param name="theController">Das <see cref="ToolController" /> für die Werkzeuge des zu betreibenden <see cref="Pritalio3" />.</param>
        public ToolExchangeForm( ToolController theController )
        {
            // The controls must exist before anything can call updateListView or touch the list.
            this.InitializeComponent();

            m_Controller = theController;

            if ( m_Controller != null )
            {
                // Every magazine update from the controller now rebuilds the list, until Dispose
                // unhooks the handler.
                m_Controller.ToolHolderMagazineUpdated += this.Magazine_MagazineUpdated;
            }
        }

        private void Magazine_MagazineUpdated( object theSender, EventArgs theEventArgs )
        {
            this.updateListView();
        }

        /// <summary>
        /// Rebuilds all rows from the controller's magazine, restores the previous selection and
        /// repopulates the tool type choices.
        /// </summary>
        private void updateListView()
        {
            ListViewItem mySelectedItem = null;

            // Captured before Clear, because clearing the items drops the selection. Only the
            // first selected item counts, and MultiSelect is off.
            if ( listViewTools.SelectedItems.Count > 0 )
            {
                mySelectedItem = listViewTools.SelectedItems[0];
            }

            listViewTools.Items.Clear();

            if ( m_Controller.ToolHolderMagazine != null )
            {
                // The magazine is indexed from 1 to Count inclusive. With Count 3 this produces
                // the rows "1", "2" and "3".
                for ( int i = 1; i <= m_Controller.ToolHolderMagazine.Count; i++ )
                {
                    ToolHolderMagazineSpot mySpot = m_Controller.ToolHolderMagazine[i];

                    ListViewItem myItem = new ListViewItem();

                    myItem.Text = i.ToString();
                    // The subitems go in this order: X, Y, Tool, active flag, PresentCycle,
                    // Opt_ZPosition, ToolType_ClassId.
                    myItem.SubItems.Add( mySpot.Position.X.ToString() );
                    myItem.SubItems.Add( mySpot.Position.Y.ToString() );
                    myItem.SubItems.Add( mySpot.Tool );
                    // Only the row whose position equals ActiveToolId reads "True". With
                    // ActiveToolId 2, row "2" reads "True" and every other row reads "False".
                    myItem.SubItems.Add( ( m_Controller.ActiveToolId == i ).ToString() );
                    myItem.SubItems.Add( mySpot.PresentCycle.ToString() );
                    myItem.SubItems.Add( mySpot.Opt_ZPosition.ToString() );
                    myItem.SubItems.Add( mySpot.ToolType_ClassId );

                    // The old item objects are gone after Clear, so the selection is matched by
                    // position text.
                    if ( ( mySelectedItem != null ) && ( myItem.Text == mySelectedItem.Text ) )
                    {
                        myItem.Selected = true;
                    }

                    listViewTools.Items.Add( myItem );
                }
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();

            // Clearing first keeps the list of types free of duplicates across rebuilds. Any
            // choice the user had made in the box is lost.
            this.comboBoxToolType.Items.Clear();

            foreach ( PritalioToolType myTz in Enum.GetValues( typeof( PritalioToolType ) ) )
            {
                this.comboBoxToolType.Items.Add( myTz );
            }
        }

        private void ToolExchange_Load( object theSender, System.EventArgs theEventArgs )
        {
            this.updateListView();
        }

        private void buttonSetTool_Click( object theSender, System.EventArgs theEventArgs )
        {
            // Falls back to UNKNOWN when nothing is chosen or the chosen item is not a
            // PritalioToolType.
            PritalioToolType myToolType = PritalioToolType.UNKNOWN;

            if ( ( this.comboBoxToolType.SelectedItem != null ) && ( this.comboBoxToolType.SelectedItem is PritalioToolType ) )
            {
                myToolType = ( PritalioToolType )this.comboBoxToolType.SelectedItem;
            }

            if ( listViewTools.SelectedIndices.Count > 0 )
            {
                // The selected row's text is the spot number passed to the controller.
                m_Controller.ExchangeTool( Convert.ToInt32( listViewTools.SelectedItems[0].Text ), myToolType );
            }
            else if ( m_Controller.Pritalio.TypeOfToolExchange == default( ToolExchangeType ) )
            {
                // Without a selected row, spot 1 is used only when the machine's
                // TypeOfToolExchange equals the enum's default value. Otherwise an info message is
                // shown.
                m_Controller.ExchangeTool( 1, myToolType );
            }
            else
            {
                UIHelper.ShowServiceInfo( this, CommonResources.InfoToolKitInterfaceRequired );
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonRemoveTool_Click( object theSender, System.EventArgs theEventArgs )
        {
            // Unloads the current tool through the controller and then shows the resulting active
            // tool id.
            m_Controller.RemoveTool();
            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonChangeAndAdjust_Click( object theSender, System.EventArgs theEventArgs )
        {
            double myWantedHeght;
            double myMillingDepth_mm;

            if ( listViewTools.SelectedItems.Count > 0 )
            {
                if ( double.TryParse( textBoxDepth.Text, out myWantedHeght ) )
                {
                    // With a row selected, the exchange and the depth adjustment happen in a
                    // single controller call. An unparsable depth skips both steps.
                    m_Controller.ExchangeAndAdjust( Convert.ToInt32( listViewTools.SelectedItems[0].Text ), myWantedHeght );
                }
                else
                {
                    UIHelper.ShowServiceInfo( this, CommonResources.InfoNumberError );
                }
            }
            else if ( m_Controller.Pritalio.TypeOfToolExchange == default( ToolExchangeType ) )
            {
                // The exchange to spot 1 happens before the depth text is parsed. A bad depth
                // value therefore leaves the new tool loaded but not adjusted.
                m_Controller.ExchangeTool( 1, PritalioToolType.UNKNOWN );

                if ( double.TryParse( textBoxDepth.Text, out myMillingDepth_mm ) )
                {
                    m_Controller.MillingDepthAdjuster.AdjustDepth( myMillingDepth_mm );
                }
                else
                {
                    UIHelper.ShowServiceInfo( this, CommonResources.InfoNumberError );
                }
            }
            else
            {
                UIHelper.ShowServiceInfo( this, CommonResources.InfoToolKitInterfaceRequired );
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonAdjust_Click( object theSender, System.EventArgs theEventArgs )
        {
            double myMillingDepth_mm;

            // Parsing follows the current culture, as it does for every double.TryParse in this
            // form.
            if ( double.TryParse( textBoxDepth.Text, out myMillingDepth_mm ) )
            {
                m_Controller.MillingDepthAdjuster.AdjustDepth( myMillingDepth_mm );
            }
            else
            {
                UIHelper.ShowServiceInfo( this, CommonResources.InfoNumberError );
                return;
            }
        }

        private void buttonWidthChangeAndAdjust_Click( object theSender, System.EventArgs theEventArgs )
        {
            double myMillingWidth_mm;
            double myToolAngle;
            int myToolHolderId;

            Result allWentWell;

            // The conditions short-circuit, so any failure shows InfoInputError and changes
            // nothing. Failures include unparsable width or angle text, no selected row, or
            // non-integer row text. Under a German culture, "2,5" parses as 2.5, but "2.5" parses
            // as 25 because the dot is read as a group separator.
            if ( double.TryParse( textBoxWidth.Text, out myMillingWidth_mm )
                 && double.TryParse( textBoxToolAngle.Text, out myToolAngle )
                 && ( listViewTools.SelectedIndices.Count > 0 )
                 && int.TryParse( listViewTools.SelectedItems[0].Text, out myToolHolderId ) )
            {
                // The width is adjusted only when the exchange returns Result.OK. A failed
                // exchange stops the whole action.
                allWentWell = m_Controller.ExchangeTool( myToolHolderId, PritalioToolType.UNKNOWN );

                if ( allWentWell != Result.OK )
                {
                    UIHelper.ShowServiceInfo( this, CommonResources.InfoExchangeError );
                }
                else
                {
                    allWentWell = m_Controller.MillingDepthAdjuster.AdjustWidth( myMillingWidth_mm, myToolAngle );

                    if ( allWentWell != Result.OK )
                    {
                        UIHelper.ShowServiceInfo( this, GALDELIO.Pritalio.Machines.UI.CommonResources.InfoAdjustError );
                    }
                }
            }
            else
            {
                UIHelper.ShowServiceInfo( this, CommonResources.InfoInputError );
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }

        private void buttonWidthAdjust_Click( object theSender, System.EventArgs theEventArgs )
        {
            double myMillingWidth_mm;
            double myToolAngle;

            Result allWentWell;

            // Invalid width or angle text falls through silently here, with no message.
            if ( double.TryParse( textBoxWidth.Text, out myMillingWidth_mm )
                 && double.TryParse( textBoxToolAngle.Text, out myToolAngle ) )
            {
                // Adjusts the width on the tool that is currently loaded, without exchanging it.
                allWentWell = m_Controller.MillingDepthAdjuster.AdjustWidth( myMillingWidth_mm, myToolAngle );

                if ( allWentWell != Result.OK )
                {
                    UIHelper.ShowServiceInfo( this, GALDELIO.Pritalio.Machines.UI.CommonResources.InfoAdjustError );
                }
            }

            textBox1.Text = m_Controller.ActiveToolId.ToString();
        }
        
        /// <summary>
        /// Event-Handler for "Save Magazin" button.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // Persists the magazine settings through the controller. The list is not refreshed
            // here.
            m_Controller.SaveToolHolderMagazineSettings();
        }
        
        private void listViewTools_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            // This also runs while updateListView clears the items, which empties the grid until
            // the row is reselected.
            if ( listViewTools.SelectedItems.Count == 0 )
            {
                this.propertyGridCurrentTool.SelectedObject = null;
                return;
            }

            var selectedToolHolderId = listViewTools.SelectedItems[0];

            try
            {
                int myToolHolderId;

                // Unparsable row text leaves the grid showing whatever it already held.
                bool myparseResult = int.TryParse( selectedToolHolderId.Text, out myToolHolderId );

                if ( myparseResult )
                {
                    // The check matches the 1-based magazine indexing. With Count 10, the
                    // positions "0" and "11" both clear the grid.
                    if ( ( m_Controller.ToolHolderMagazine.Count >= myToolHolderId ) && ( myToolHolderId > 0 ) )
                    {
                        this.propertyGridCurrentTool.SelectedObject = m_Controller.ToolHolderMagazine[myToolHolderId];
                    }
                    else
                    {
                        this.propertyGridCurrentTool.SelectedObject = null;
                    }
                }
            }
            catch
            {
                // Any exception from reading the magazine clears the grid instead of escaping the
                // event handler.
                this.propertyGridCurrentTool.SelectedObject = null;
            }
        }

        private void propertyGridCurrentTool_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
        {
            // Rebuilding reselects the same row, which fires SelectedIndexChanged again and
            // reloads that spot into the grid.
            updateListView();
        }

        /// <summary>
        /// Bereinigt alle verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing"><c>True</c> wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls <c>false</c>.</param>
        protected override void Dispose( bool disposing )
        {
            // The handler on the controller's magazine event is unhooked, so the controller no
            // longer keeps this form reachable or calls it once it is disposed.
            if ( disposing && m_Controller != null )
            {
                m_Controller.ToolHolderMagazineUpdated -= this.Magazine_MagazineUpdated;
            }
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            // Called last, after this form's own subscription and components have been released.
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem listViewItem1 = new ListViewItem( "" );
            ListViewItem listViewItem2 = new ListViewItem( "" );
            ListViewItem listViewItem3 = new ListViewItem( "" );
            ListViewItem listViewItem4 = new ListViewItem( "" );
            ListViewItem listViewItem5 = new ListViewItem( "" );
            ListViewItem listViewItem6 = new ListViewItem( "" );
            ListViewItem listViewItem7 = new ListViewItem( "" );
            ListViewItem listViewItem8 = new ListViewItem( "" );
            ListViewItem listViewItem9 = new ListViewItem( "" );
            ListViewItem listViewItem10 = new ListViewItem( "" );
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.buttonSetTool = new Button();
            this.buttonRemoveTool = new Button();
            this.buttonAdjust = new Button();
            this.buttonChangeAndAdjust = new Button();
            this.label2 = new Label();
            this.textBoxDepth = new TextBox();
            this.labelAngle = new Label();
            this.buttonWidthAdjust = new Button();
            this.buttonWidthChangeAndAdjust = new Button();
            this.textBoxWidth = new TextBox();
            this.labelWidth = new Label();
            this.textBoxToolAngle = new TextBox();
            this.comboBoxToolType = new ComboBox();
            this.propertyGridCurrentTool = new PropertyGrid();
            this.listViewTools = new ListView();
            this.Pos = new ColumnHeader();
            this.cH1 = new ColumnHeader();
            this.cH2 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.isActiveHeader = new ColumnHeader();
            this.columnHeaderPres = new ColumnHeader();
            this.columnHeaderOptZ = new ColumnHeader();
            this.columnUniqueId = new ColumnHeader();
            this.buttonSave = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 50F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 90F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 90F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 90F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 5F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 90F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 5F ) );
            this.tableLayoutPanel1.Controls.Add( this.comboBoxToolType, 4, 2 );
            this.tableLayoutPanel1.Controls.Add( this.listViewTools, 1, 1 );
            this.tableLayoutPanel1.Controls.Add( this.textBoxDepth, 2, 4 );
            this.tableLayoutPanel1.Controls.Add( this.label2, 1, 4 );
            this.tableLayoutPanel1.Controls.Add( this.buttonSetTool, 3, 2 );
            this.tableLayoutPanel1.Controls.Add( this.textBox1, 2, 2 );
            this.tableLayoutPanel1.Controls.Add( this.label1, 1, 2 );
            this.tableLayoutPanel1.Controls.Add( this.buttonRemoveTool, 6, 6 );
            this.tableLayoutPanel1.Controls.Add( this.propertyGridCurrentTool, 7, 2 );
            this.tableLayoutPanel1.Controls.Add( this.buttonChangeAndAdjust, 3, 4 );
            this.tableLayoutPanel1.Controls.Add( this.buttonAdjust, 4, 4 );
            this.tableLayoutPanel1.Controls.Add( this.labelAngle, 1, 7 );
            this.tableLayoutPanel1.Controls.Add( this.labelWidth, 1, 6 );
            this.tableLayoutPanel1.Controls.Add( this.textBoxToolAngle, 2, 7 );
            this.tableLayoutPanel1.Controls.Add( this.textBoxWidth, 2, 6 );
            this.tableLayoutPanel1.Controls.Add( this.buttonWidthAdjust, 3, 7 );
            this.tableLayoutPanel1.Controls.Add( this.buttonWidthChangeAndAdjust, 3, 6 );
            this.tableLayoutPanel1.Controls.Add( this.buttonSave, 6, 7 );
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 5F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 50F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 10F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 50F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 10F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 50F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 50F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 5F ) );
            this.tableLayoutPanel1.Size = new System.Drawing.Size( 1010, 520 );
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // textBox1
            //
            this.textBox1.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.textBox1.Location = new System.Drawing.Point( 58, 310 );
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size( 84, 20 );
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "textBox1";
            //
            // label1
            //
            this.label1.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 8, 307 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 44, 26 );
            this.label1.TabIndex = 1;
            this.label1.Text = "Aktuelles Tool:";
            //
            // buttonSetTool
            //
            this.buttonSetTool.Dock = DockStyle.Fill;
            this.buttonSetTool.Location = new System.Drawing.Point( 148, 298 );
            this.buttonSetTool.Name = "buttonSetTool";
            this.buttonSetTool.Size = new System.Drawing.Size( 84, 44 );
            this.buttonSetTool.TabIndex = 0;
            this.buttonSetTool.Text = "Setze Tool";
            this.buttonSetTool.UseVisualStyleBackColor = true;
            this.buttonSetTool.Click += new System.EventHandler( this.buttonSetTool_Click );
            //
            // buttonRemoveTool
            //
            this.buttonRemoveTool.Dock = DockStyle.Fill;
            this.buttonRemoveTool.Location = new System.Drawing.Point( 333, 418 );
            this.buttonRemoveTool.Name = "buttonRemoveTool";
            this.buttonRemoveTool.Size = new System.Drawing.Size( 84, 44 );
            this.buttonRemoveTool.TabIndex = 4;
            this.buttonRemoveTool.Text = "Ohne Tool";
            this.buttonRemoveTool.UseVisualStyleBackColor = true;
            this.buttonRemoveTool.Click += new System.EventHandler( this.buttonRemoveTool_Click );
            //
            // buttonAdjust
            //
            this.buttonAdjust.Dock = DockStyle.Fill;
            this.buttonAdjust.Location = new System.Drawing.Point( 238, 358 );
            this.buttonAdjust.Name = "buttonAdjust";
            this.buttonAdjust.Size = new System.Drawing.Size( 84, 44 );
            this.buttonAdjust.TabIndex = 3;
            this.buttonAdjust.Text = "Anpassen";
            this.buttonAdjust.UseVisualStyleBackColor = true;
            this.buttonAdjust.Click += new System.EventHandler( this.buttonAdjust_Click );
            //
            // buttonChangeAndAdjust
            //
            this.buttonChangeAndAdjust.Dock = DockStyle.Fill;
            this.buttonChangeAndAdjust.Location = new System.Drawing.Point( 148, 358 );
            this.buttonChangeAndAdjust.Name = "buttonChangeAndAdjust";
            this.buttonChangeAndAdjust.Size = new System.Drawing.Size( 84, 44 );
            this.buttonChangeAndAdjust.TabIndex = 2;
            this.buttonChangeAndAdjust.Text = "Setzen und Anpassen";
            this.buttonChangeAndAdjust.UseVisualStyleBackColor = true;
            this.buttonChangeAndAdjust.Click += new System.EventHandler( this.buttonChangeAndAdjust_Click );
            //
            // label2
            //
            this.label2.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 8, 373 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 44, 13 );
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            //
            // textBoxDepth
            //
            this.textBoxDepth.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.textBoxDepth.Location = new System.Drawing.Point( 58, 370 );
            this.textBoxDepth.Name = "textBoxDepth";
            this.textBoxDepth.Size = new System.Drawing.Size( 84, 20 );
            this.textBoxDepth.TabIndex = 0;
            //
            // labelAngle
            //
            this.labelAngle.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.labelAngle.AutoSize = true;
            this.labelAngle.Location = new System.Drawing.Point( 8, 470 );
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size( 44, 39 );
            this.labelAngle.TabIndex = 5;
            this.labelAngle.Text = "Werkzeugwinkel Fräser:";
            //
            // buttonWidthAdjust
            //
            this.buttonWidthAdjust.Dock = DockStyle.Fill;
            this.buttonWidthAdjust.Location = new System.Drawing.Point( 148, 468 );
            this.buttonWidthAdjust.Name = "buttonWidthAdjust";
            this.buttonWidthAdjust.Size = new System.Drawing.Size( 84, 44 );
            this.buttonWidthAdjust.TabIndex = 4;
            this.buttonWidthAdjust.Text = "Anpassen";
            this.buttonWidthAdjust.UseVisualStyleBackColor = true;
            this.buttonWidthAdjust.Click += new System.EventHandler( this.buttonWidthAdjust_Click );
            //
            // buttonWidthChangeAndAdjust
            //
            this.buttonWidthChangeAndAdjust.Dock = DockStyle.Fill;
            this.buttonWidthChangeAndAdjust.Location = new System.Drawing.Point( 148, 418 );
            this.buttonWidthChangeAndAdjust.Name = "buttonWidthChangeAndAdjust";
            this.buttonWidthChangeAndAdjust.Size = new System.Drawing.Size( 84, 44 );
            this.buttonWidthChangeAndAdjust.TabIndex = 3;
            this.buttonWidthChangeAndAdjust.Text = "Setzen und Anpassen";
            this.buttonWidthChangeAndAdjust.UseVisualStyleBackColor = true;
            this.buttonWidthChangeAndAdjust.Click += new System.EventHandler( this.buttonWidthChangeAndAdjust_Click );
            //
            // textBoxWidth
            //
            this.textBoxWidth.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.textBoxWidth.Location = new System.Drawing.Point( 58, 430 );
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size( 84, 20 );
            this.textBoxWidth.TabIndex = 1;
            //
            // labelWidth
            //
            this.labelWidth.Anchor = ( AnchorStyles.Left | AnchorStyles.Right );
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point( 8, 433 );
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size( 44, 13 );
            this.labelWidth.TabIndex = 0;
            this.labelWidth.Text = "Breite:";
            //
            // textBoxToolAngle
            //
            this.textBoxToolAngle.Anchor = ( ( AnchorStyles.Left | AnchorStyles.Right ) );
            this.textBoxToolAngle.Location = new System.Drawing.Point( 58, 480 );
            this.textBoxToolAngle.Name = "textBoxToolAngle";
            this.textBoxToolAngle.Size = new System.Drawing.Size( 84, 20 );
            this.textBoxToolAngle.TabIndex = 6;
            //
            // comboBoxToolType
            //
            this.comboBoxToolType.Anchor = ( ( AnchorStyles.Left | AnchorStyles.Right ) );
            this.comboBoxToolType.FormattingEnabled = true;
            this.comboBoxToolType.Location = new System.Drawing.Point( 238, 309 );
            this.comboBoxToolType.Name = "comboBoxToolType";
            this.comboBoxToolType.Size = new System.Drawing.Size( 84, 21 );
            this.comboBoxToolType.TabIndex = 3;
            //
            // propertyGridCurrentTool
            //
            this.propertyGridCurrentTool.Dock = DockStyle.Fill;
            this.propertyGridCurrentTool.HelpVisible = false;
            this.propertyGridCurrentTool.Location = new System.Drawing.Point( 423, 298 );
            this.propertyGridCurrentTool.Name = "propertyGridCurrentTool";
            this.tableLayoutPanel1.SetRowSpan( this.propertyGridCurrentTool, 6 );
            this.propertyGridCurrentTool.Size = new System.Drawing.Size( 579, 214 );
            this.propertyGridCurrentTool.TabIndex = 7;
            this.propertyGridCurrentTool.PropertyValueChanged += new PropertyValueChangedEventHandler( this.propertyGridCurrentTool_PropertyValueChanged );
            //
            // listViewTools
            //
            this.listViewTools.Columns.AddRange( new ColumnHeader[] {
            this.Pos,
            this.cH1,
            this.cH2,
            this.columnHeader1,
            this.isActiveHeader,
            this.columnHeaderPres,
            this.columnHeaderOptZ,
            this.columnUniqueId} );

            this.tableLayoutPanel1.SetColumnSpan( this.listViewTools, 7 );
            this.listViewTools.Dock = DockStyle.Fill;
            this.listViewTools.FullRowSelect = true;
            this.listViewTools.GridLines = true;
            this.listViewTools.Items.AddRange( new ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10} );
            this.listViewTools.Location = new System.Drawing.Point( 8, 8 );
            this.listViewTools.MultiSelect = false;
            this.listViewTools.Name = "listViewTools";
            this.listViewTools.Size = new System.Drawing.Size( 994, 284 );
            this.listViewTools.TabIndex = 2;
            this.listViewTools.UseCompatibleStateImageBehavior = false;
            this.listViewTools.View = View.Details;
            this.listViewTools.SelectedIndexChanged += new System.EventHandler( this.listViewTools_SelectedIndexChanged );
            //
            // Pos
            //
            this.Pos.Text = "Pos";
            this.Pos.Width = 38;
            //
            // cH1
            //
            this.cH1.Text = "Type";
            this.cH1.Width = 93;
            //
            // cH2
            //
            this.cH2.Text = "X";
            this.cH2.Width = 93;
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Y";
            this.columnHeader1.Width = 167;
            //
            // isActiveHeader
            //
            this.isActiveHeader.Text = "Aktiv";
            this.isActiveHeader.Width = 77;
            //
            // columnHeaderPres
            //
            this.columnHeaderPres.Text = "Zyklen";
            this.columnHeaderPres.Width = 80;
            //
            // columnHeaderOptZ
            //
            this.columnHeaderOptZ.Text = "OptZpos";
            this.columnHeaderOptZ.Width = 83;
            //
            // columnUniqueId
            //
            this.columnUniqueId.Text = "EpId";
            this.columnUniqueId.Width = 66;
            //
            // buttonSave
            //
            this.buttonSave.Dock = DockStyle.Fill;
            this.buttonSave.Location = new System.Drawing.Point( 333, 468 );
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size( 84, 44 );
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Speichern";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler( this.buttonSave_Click );
            //
            // ToolExchangeForm
            //
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1010, 520 );
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Name = "ToolExchangeForm";
            this.Text = "Werkzeuge einstellen";
            this.Load += new System.EventHandler( this.ToolExchange_Load );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout( false );
        }
        #endregion
    }
}
