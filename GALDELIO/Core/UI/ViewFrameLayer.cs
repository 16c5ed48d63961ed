using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TD.SandDock;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    using Resources = GALDELIO.Core.UI.Common.CoreResources;

    public class ViewFrameLayer : UserDockableWindow, IControlWithToolstrip, ILocalizableForm
    {
        #region private member variables
        private System.ComponentModel.IContainer components;
        private CProFocusThroughToolStrip myToolStrip;
        private CProToolStripButton myNewLayerBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private CProToolStripButton myOrderByZBtn;
        private CProToolStripButton myLayerUpBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private CProToolStripButton myLayerDownBtn;
        private ControlLayerView myLayerView;
        private CProToolStripButton myDelLayerBtn;
        private CProToolStripButton myShowHideBtn;
        private EventHandler myOrderZBtnEventHandler;
        private EventHandler myLayerViewSortedEventHandler;
        private string myLocKey = string.Empty;
        #endregion
        #region Konstruktoren
        /// <summary>
        /// Konstruktor des ViewFrameLayer
        /// </summary>
        public ViewFrameLayer()
        {
            InitializeComponent();
            // The dock id comes from a resource string and must parse as a Guid, otherwise the
            // constructor throws a FormatException. The docking layout uses this id to restore the
            // panel.
            Guid = new Guid(Resources.Strings.LayerView_DockId);
            myNewLayerBtn.Click += new EventHandler(OnNewClick);
            myLayerDownBtn.Click += new EventHandler(OnDownClick);
            myLayerUpBtn.Click += new EventHandler(OnUpClick);
            myDelLayerBtn.Click += new EventHandler(OnDelClick);
            myShowHideBtn.CheckedChanged += new EventHandler(onShowHideBtnCheckedChanged);
            myOrderZBtnEventHandler = new EventHandler(OnOrderByZClick);
            myOrderByZBtn.CheckedChanged += myOrderZBtnEventHandler;
            myLayerViewSortedEventHandler = new EventHandler(onSorted);
            myLayerView.Sorted += myLayerViewSortedEventHandler;
            // Setting Checked to false raises no event when the button is already unchecked, so
            // the handler is called directly. This applies the initial sort by layer id and
            // disables the up and down buttons.
            myOrderByZBtn.Checked = false;
            // This call must stay after line 54. OnOrderByZClick removes and re-adds the Sorted
            // handler, and if it ran before the handler was first attached it would still leave it
            // attached, but the order keeps the subscription count at exactly one.
            OnOrderByZClick(myOrderByZBtn, new EventArgs());
        }
        #endregion
        #region Implementierung Dispose-Pattern
        /// <summary>
        /// Die von Windows-Komponenten benötigte Methode.
        /// </summary>
        /// <param name="disposing">Bei true werden verwaltete und nicht verwaltete Ressourcen freigegeben,
        /// bei false werden nur nicht verwaltete Ressourcen freigegeben.</param>
        protected override void Dispose( bool disposing )
        {
            // Disposing the container releases only the components registered in it. The toolbar
            // and grid are disposed through the control collection by the base class.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        } 

        #endregion
        #region InitializeComponent
        /// <summary>
        /// Initialisierung der Komponenten
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.myToolStrip = new CProFocusThroughToolStrip();
            this.myNewLayerBtn = new CProToolStripButton();
            this.myDelLayerBtn = new CProToolStripButton();
            this.myShowHideBtn = new CProToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.myOrderByZBtn = new CProToolStripButton();
            this.myLayerUpBtn = new CProToolStripButton();
            this.myLayerDownBtn = new CProToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.myLayerView = new ControlLayerView();
            this.myToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myLayerView)).BeginInit();
            this.SuspendLayout();
            // 
            // myToolStrip
            // 
            this.myToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myNewLayerBtn,
            this.myDelLayerBtn,
            this.toolStripSeparator,
            this.myOrderByZBtn,
            this.myLayerUpBtn,
            this.myLayerDownBtn,
            this.toolStripSeparator2,
            this.myShowHideBtn});
            this.myToolStrip.Location = new System.Drawing.Point(0, 0);
            this.myToolStrip.Name = "myToolStrip";
            this.myToolStrip.Size = new System.Drawing.Size(250, 25);
            this.myToolStrip.TabIndex = 3;
            this.myToolStrip.LocKey = Resources.Strings.id_itm_LayerViewTools;
            // 
            // myNewLayerBtn
            // 
            this.myNewLayerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myNewLayerBtn.Image = Pictures.file_new;
            this.myNewLayerBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myNewLayerBtn.Name = "myNewLayerBtn";
            this.myNewLayerBtn.Size = new System.Drawing.Size(23, 22);
            this.myNewLayerBtn.LocKey = Resources.Strings.ttt_layer_new;
            // 
            // myDelLayerBtn
            // 
            this.myDelLayerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myDelLayerBtn.Image = Pictures.layer_del;
            this.myDelLayerBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myDelLayerBtn.Name = "myDelLayerBtn";
            this.myDelLayerBtn.Size = new System.Drawing.Size(23, 22);
            this.myDelLayerBtn.LocKey = Resources.Strings.ttt_del_marked_layers;
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // myOrderByZBtn
            // 
            this.myOrderByZBtn.CheckOnClick = true;
            this.myOrderByZBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myOrderByZBtn.Image = Pictures.z_order;
            this.myOrderByZBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myOrderByZBtn.Name = "myOrderByZBtn";
            this.myOrderByZBtn.Size = new System.Drawing.Size(23, 22);
            this.myOrderByZBtn.LocKey = Resources.Strings.ttt_layerviewOrderbyZ;
            // 
            // myLayerUpBtn
            // 
            this.myLayerUpBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myLayerUpBtn.Image = Pictures.arrowUp;
            this.myLayerUpBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myLayerUpBtn.Name = "myLayerUpBtn";
            this.myLayerUpBtn.Size = new System.Drawing.Size(23, 22);
            this.myLayerUpBtn.LocKey = Resources.Strings.ttt_layerup;
            // 
            // myLayerDownBtn
            // 
            this.myLayerDownBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myLayerDownBtn.Image = Pictures.arrowDown;
            this.myLayerDownBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myLayerDownBtn.Name = "myLayerDownBtn";
            this.myLayerDownBtn.Size = new System.Drawing.Size(23, 22);
            this.myLayerDownBtn.LocKey = Resources.Strings.ttt_layerdwon;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // myShowHideBtn
            // 
            this.myShowHideBtn.Checked = true;
            this.myShowHideBtn.CheckOnClick = true;
            this.myShowHideBtn.Name = "myShowHideBtn";
            this.myShowHideBtn.LocKey = Resources.Strings.idmShowHide;
            // 
            // myLayerView
            // 
            this.myLayerView.AllowUserToAddRows = false;
            this.myLayerView.AllowUserToDeleteRows = false;
            this.myLayerView.AllowUserToOrderColumns = true;
            this.myLayerView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.myLayerView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.myLayerView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.myLayerView.ColumnHeadersHeight = 22;
            this.myLayerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLayerView.GridColor = System.Drawing.Color.Black;
            this.myLayerView.Location = new System.Drawing.Point(0, 25);
            this.myLayerView.Name = "myLayerView";
            this.myLayerView.RowHeadersVisible = false;
            this.myLayerView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myLayerView.Size = new System.Drawing.Size(250, 375);
            this.myLayerView.TabIndex = 6;
            // 
            // ViewFrameLayer
            // 
            this.Controls.Add(this.myLayerView);
            this.Controls.Add(this.myToolStrip);
            this.Name = "ViewFrameLayer";
            this.myToolStrip.ResumeLayout(false);
            this.myToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myLayerView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region public methods
        /// <summary>
        /// macht die Schaltfläche in Ordnung
        /// für das Sichtbar-, unsichtbar-machen
        /// der Layer
        /// </summary>
        /// <param name="theToShow"></param>
        public void ShowHideLayers(bool theToShow)
        {
            // The check avoids raising CheckedChanged, and with it a relocalization and a
            // ShowEmptyLayers update, when the state is already the requested one.
            if (myShowHideBtn.Checked != theToShow)
            {
                myShowHideBtn.Checked = theToShow;
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Schnittstelle <see cref="GALDELIO.Core.UI.Common.IControlWithToolstrip"/>.
        /// </summary>
        public ToolStrip Toolstrip
        {
            get { return myToolStrip; }
        } // Toolstrip

        /// <summary>
        /// Event das ausgelöst wird, wenn ein neuer Layer erzeugt werden soll.
        /// </summary>
        public event EventHandler NewLayer
        {
            // The events are kept in explicit delegate fields so that the private On...Click
            // methods can raise them. With no subscriber the field is null and a click does
            // nothing.
            add { myNewLayerHandler = (EventHandler)Delegate.Combine(myNewLayerHandler, value); }
            remove { myNewLayerHandler = (EventHandler)Delegate.Remove(myNewLayerHandler, value); }
        } // NewLayer

        /// <summary>
        /// Event das ausgelöst wird, wenn der Layer aus der 
        /// dem View entfernt werden soll.
        /// </summary>
        public event EventHandler DelLayer
        {
            add { myDelLayerHandler = (EventHandler)Delegate.Combine(myDelLayerHandler, value); }
            remove { myDelLayerHandler = (EventHandler)Delegate.Remove(myDelLayerHandler, value); }
        } // DelLayer

        /// <summary>
        /// Event das ausgelöst wird, wenn der Layer angehoben soll.
        /// </summary>
        public event EventHandler UpLayer
        {
            add { myUpLayerHandler = (EventHandler)Delegate.Combine(myUpLayerHandler, value); }
            remove { myUpLayerHandler = (EventHandler)Delegate.Remove(myUpLayerHandler, value); }
        } // UpLayer

        /// <summary>
        /// Event das ausgelöst wird, wenn der Layer abgesenkt soll.
        /// </summary>
        public event EventHandler DownLayer
        {
            add { myDownLayerHandler = (EventHandler)Delegate.Combine(myDownLayerHandler, value); }
            remove { myDownLayerHandler = (EventHandler)Delegate.Remove(myDownLayerHandler, value); }
        } // DownLayer

        /// <summary>
        /// Event das ausgelöst wird, wenn Layerobjekte selektiert werden sollen.
        /// </summary>
        public event EventHandler SelectLayerObjects
        {
            add { mySelectLayerObjectsHandler = (EventHandler)Delegate.Combine(mySelectLayerObjectsHandler, value); }
            remove { mySelectLayerObjectsHandler = (EventHandler)Delegate.Remove(mySelectLayerObjectsHandler, value); }
        } // SelectLayerObjects
        #endregion

        #region private fields
        /// <summary>
        /// Event das ausgelöst wird, wenn ein neuer Layer erzeugt werden soll.
        /// </summary>
        private EventHandler myNewLayerHandler;

        /// <summary>
        /// Event das ausgelöst wird, wenn ein neuer Layer gelöscht werden soll.
        /// </summary>
        private EventHandler myDelLayerHandler;

        /// <summary>
        /// Event das ausgelöst wird, wenn ein neuer Layer angehoben werden soll.
        /// </summary>
        private EventHandler myUpLayerHandler;

        /// <summary>
        /// Event das ausgelöst wird, wenn ein neuer Layer eingesenkt werden soll.
        /// </summary>
        private EventHandler myDownLayerHandler;

        /// <summary>
        /// Event das ausgelöst wird, wenn Objekte Selektiert werden sollen.
        /// </summary>
        private EventHandler mySelectLayerObjectsHandler;
        #endregion

        #region private methods
        /// <summary>
        /// Reagiert auf das Klicken des New Buttons.
        /// </summary>
        /// <param name="theSender">Absender des Events.</param>
        /// <param name="theArgs">Eventargumente.</param> 
        private void OnNewClick(object theSender, EventArgs theArgs)
        {
            // All the raising methods pass the toolbar button as the sender and forward the
            // original click arguments unchanged.
            if (myNewLayerHandler != null)
            {
                myNewLayerHandler(theSender, theArgs);
            }
        } // OnNewClick

        /// <summary>
        /// Reagiert auf das Klicken des Down Buttons.
        /// </summary>
        /// <param name="theSender">Absender des Events.</param>
        /// <param name="theArgs">Eventargumente.</param>
        private void OnDownClick(object theSender, EventArgs theArgs)
        {
            if (myDownLayerHandler != null)
            {
                myDownLayerHandler(theSender, theArgs);
            }
        } // OnDownClick

        /// <summary>
        /// Reagiert auf das Klicken des Up Buttons.
        /// </summary>
        /// <param name="theSender">Absender des Events.</param>
        /// <param name="theArgs">Eventargumente.</param>
        private void OnUpClick(object theSender, EventArgs theArgs)
        {
            if (myUpLayerHandler != null)
            {
                myUpLayerHandler(theSender, theArgs);
            }
        } // OnUpClick

        /// <summary>
        /// Reagiert auf das Klicken des Entf Buttons.
        /// </summary>
        /// <param name="theSender">Absender des Events.</param>
        /// <param name="theArgs">Eventargumente.</param>
        private void OnDelClick(object theSender, EventArgs theArgs)
        {
            if (myDelLayerHandler != null)
            {
                myDelLayerHandler(theSender, theArgs);
            }
        } // OnDelClick

        /// <summary>
        /// Reagiert auf das Selektieren der Layerobjekte.
        /// </summary>
        /// <param name="theSender">Absender des Events.</param>
        /// <param name="theArgs">Eventargumente.</param>
        private void OnSelectObjectsClick(object theSender, EventArgs theArgs)
        {
            if (mySelectLayerObjectsHandler != null)
            {
                mySelectLayerObjectsHandler(theSender, theArgs);
            }
        } // OnSelectObjectsClick

        /// <summary>
        /// Property um den LayerView von der externen Seite ansprechen zu können z.B. für den OC
        /// </summary>
        public ControlLayerView LayerView
        {
            // This exposes the grid itself, so outside code can sort it directly. Such a sort
            // still updates the toolbar through onSorted.
            get { return myLayerView; }
        }

        /// <summary>
        /// Sortiert die Layer aufsteigend nach Z-Order.
        /// </summary>
        /// <param name="theSender">send of the message.</param>
        /// <param name="theArgs">params af the message.</param>
        private void OnOrderByZClick(object theSender, EventArgs theArgs)
        {
            // Sorting from here would raise Sorted, and onSorted would then rewrite the button
            // state that this method is setting. The handler is detached only for the duration of
            // the Sort call and must be reattached on every path, so nothing between the detach
            // and line 411 may return early or throw past it.
            myLayerView.Sorted -= myLayerViewSortedEventHandler;//We are removing temprary to avoid UI update at the time of myLayerView.Sort( Method                
            if (myOrderByZBtn.Checked)
            {
                // Sorting by the stacking order column is the only mode in which moving a layer up
                // or down is offered.
                myLayerView.Sort(myLayerView.Columns[(int)LayerViewColumns.cLayerOrder], ListSortDirection.Ascending);
                myLayerUpBtn.Enabled = true;
                myLayerDownBtn.Enabled = true;
            }
            else
            {
                // Sorting by layer id disables moving, because neighbouring rows in that order are
                // not neighbours in the stack.
                myLayerView.Sort(myLayerView.Columns[(int)LayerViewColumns.cLayerID], ListSortDirection.Ascending);
                myLayerUpBtn.Enabled = false;
                myLayerDownBtn.Enabled = false;
            }
            myLayerView.Sorted += myLayerViewSortedEventHandler;
        } // OnOrderByZClick

        /// <summary>
        /// Reagiert wenn der Wert einer RowsHeader aendert. In diesem Fall passt sich auch der CheckBox cmdOrderByZ
        /// </summary>
        /// <param name="sender">send of the message</param>
        /// <param name="e">params af the message</param>
        private void onSorted(object sender, EventArgs e)
        {
            // Setting Checked below raises CheckedChanged, which would run OnOrderByZClick and
            // sort the grid again from inside a Sorted notification. The handler is detached so
            // that the button only follows the grid state and doesn't drive it.
            myOrderByZBtn.CheckedChanged -= myOrderZBtnEventHandler;

            // SortedColumn is null while the grid has no sort column. The buttons then keep their
            // previous state rather than being reset.
            if (myLayerView.SortedColumn != null)
            {
                bool lOrderByZBtnEnabled;

                if (myLayerView.SortedColumn.Index == (int)LayerViewColumns.cLayerOrder)
                {
                    // Up and down moves make sense only when rows appear in ascending stacking
                    // order. A descending sort on the order column counts as unsorted, so it
                    // disables the move buttons and unchecks the toggle.
                    lOrderByZBtnEnabled = myLayerView.SortOrder == SortOrder.Ascending;
                }
                else
                {
                    lOrderByZBtnEnabled = false;
                }

                myLayerUpBtn.Enabled = lOrderByZBtnEnabled;
                myLayerDownBtn.Enabled = lOrderByZBtnEnabled;
                myOrderByZBtn.Checked = lOrderByZBtnEnabled;
            }

            myOrderByZBtn.CheckedChanged += myOrderZBtnEventHandler;
        }

        /// <summary>
        /// Reagiert wenn auf den Button ShowHideLayers gedrückt wurde. Versteckt/Sichtbar-machen die Layer, die in der blauen Liste stehen
        /// </summary>
        /// <param name="sender">send of the message</param>
        /// <param name="e">params af the message</param>
        private void onShowHideBtnCheckedChanged(object sender, EventArgs e)
        {
            bool lIsPressed = myShowHideBtn.Checked;

            changeShowHideButtonState(lIsPressed);
            // Checked means that empty layers are shown. The button caption is switched to the
            // opposite action, so a checked button offers to hide them.
            myLayerView.ShowEmptyLayers = lIsPressed;
        }

        /// <summary>
        /// Reagiert auf eine Eingabetaste
        /// </summary>
        /// <param name="msg">get the messaqge</param>
        /// <param name="keyData">event of the keyboard</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // The selection is cleared before base processing so that Escape still reaches the
                // base handling afterwards. The key is not reported as handled here.
                UILogicController.SelectionController.ClearSelected();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Mit diesen methoden wird der Zustand der Button ShowHideLayers umgeschaltet (shown oder unshown - versteckt oder sichtbar)
        /// </summary>
        /// <param name="isPressed">welche der Zustand der Button ist</param>
        private void changeShowHideButtonState(bool isPressed)
        {
            string lActuelData = "";
            // The label names the action the next click would perform, not the current state.
            if (isPressed == true)
            {
                lActuelData = Resources.Strings.idmUnshow;
            }
            else
            {
                lActuelData = Resources.Strings.idmShow;
            }
            myShowHideBtn.LocKey = lActuelData;
            myShowHideBtn.LocKeyToolTip = lActuelData;
            // Changing LocKey alone does not update the displayed text. LocalizeObject has to run
            // after both keys are set.
            myShowHideBtn.LocalizeObject(this);
        }

        #endregion

        #region ILocalizableForm Members

        public string LocKey
        {
            get
            {
                return myLocKey;
            }
            set
            {
                myLocKey = value;
            }
        }

        /// <summary>
        /// The first title becomes the key; the title is then translated from the key.
        /// </summary>
        public bool LocalizeObject()
        {
            if (myLocKey == string.Empty && Text != string.Empty)
                myLocKey = Text;
            if (myLocKey != string.Empty)
                Text = TranslationController.tr(myLocKey, this);
            return TranslationController.IsTranslated(myLocKey, Text);
        }

        #endregion
    }
} // GALDELIO.Core.UI
