/*
 * Hosts the message window: a dockable panel with a tool strip of per-type filter buttons above a
 * detail-view message list. Each filter button's CheckedChanged goes to one shared handler, which
 * asks the list view to show or hide that type and then updates a hint label and the execute-task
 * button. Controller events arriving through OnMessageCountChanged and OnMessageTypeActiveChanged
 * rewrite a button's counted caption or enable and uncheck it. The execute-task button acts as a
 * one-shot push button, and the raise-selection toggle turns the message controller's selection
 * view on or off.
 */
namespace GALDELIO.Core.UI
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing;
	using TD.SandDock;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.UI.Common.CoreResources.Controls;
	using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;

   #region Class ViewFrameMessage3DWindow

   /// <summary>
   /// Class for Message-Window, inherited from protected class UserDockableWindow (from SandDock Sourcecode)
   /// </summary>
   public partial class ViewFrameMessage : TD.SandDock.UserDockableWindow, IControlWithToolstrip, ILocalizableForm
   {
      private System.ComponentModel.IContainer components;
      private CProLabel myPleaseSelectLbl;
      private CProToolStripButton myErrorsBtn;
      private CProToolStripButton myWarningsBtn;
      private CProToolStripButton myInfosBtn;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      private ControlMessageView myListView;
      private CProToolStripButton myRaiseSelectionBtn;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
      private CProToolStripButton myServiceBtn;
      private CProFocusThroughToolStrip myToolStrip;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
      private CProToolStripButton myTaskBtn;
      private CProToolStripButton myExTaskBtn;

      public string LocKey = string.Empty;

      #region Methods

      /// <summary>
      /// The first title becomes the key; the title is then translated from the key.
      /// </summary>
      public bool LocalizeObject()
      {
         // The first call with an empty key stores the current, untranslated Text as the key, so
         // later calls translate from that key and not from an already translated title; if Text
         // is "Messages", the key becomes "Messages" and Text becomes its translation.
         if (LocKey == string.Empty && Text != string.Empty)
            LocKey = Text;
         if (LocKey != string.Empty)
            Text = TranslationController.tr(LocKey, this);
         return TranslationController.IsTranslated(LocKey, Text);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Declared new so it hides any base InitializeComponent. All five type filter buttons start
      /// checked; the raise-selection and execute-task buttons start unchecked.
      /// </summary>
      new private void InitializeComponent()
      {
         this.myPleaseSelectLbl = new CProLabel();
         this.myToolStrip = new CProFocusThroughToolStrip();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();

         this.myErrorsBtn = new CProToolStripButton();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.myWarningsBtn = new CProToolStripButton();
         this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         this.myInfosBtn = new CProToolStripButton();
         this.myRaiseSelectionBtn = new CProToolStripButton();
         this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
         this.myServiceBtn = new CProToolStripButton();
         this.myTaskBtn = new CProToolStripButton();
         this.myExTaskBtn = new CProToolStripButton();

         this.myListView = new ControlMessageView();

         this.myToolStrip.SuspendLayout();
         this.SuspendLayout();

         // Fonts and Colors
         this.myPleaseSelectLbl.BackColor = System.Drawing.SystemColors.Window;
         this.myPleaseSelectLbl.AutoSize = true;
         // myPleaseSelectLbl
         this.myPleaseSelectLbl.Anchor = AnchorStyles.Left;
         this.myPleaseSelectLbl.Location = new System.Drawing.Point(3, 74);
         this.myPleaseSelectLbl.Name = "myPleaseSelectLbl";
         this.myPleaseSelectLbl.Size = new System.Drawing.Size(202, 26);
         this.myPleaseSelectLbl.TabIndex = 3;
         this.myPleaseSelectLbl.LocKey = "Please_Select_An_Operation_Using_Actions";
         this.myPleaseSelectLbl.Visible = false;

         // 
         // toolStrip1
         // 
         this.myToolStrip.LocKey = "File_Shortcuts";
         this.myToolStrip.Size = new System.Drawing.Size(788, 43);
         this.myToolStrip.Location = new System.Drawing.Point(0, 0);
         this.myToolStrip.Name = "toolStrip1";
         this.myToolStrip.TabIndex = 1;
         this.myToolStrip.Items.AddRange(new ToolStripItem[] 
         { 
            this.myErrorsBtn,
            this.toolStripSeparator1,
            this.myWarningsBtn,
            this.toolStripSeparator2,
            this.myInfosBtn,
            this.myRaiseSelectionBtn,
            this.toolStripSeparator4,
            this.myServiceBtn,
            this.toolStripSeparator3,
            this.myTaskBtn,
            this.myExTaskBtn
         });

         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);

         // 
         // btnError
         // 
         this.myErrorsBtn.Name = "myErrorsBtn";
         this.myErrorsBtn.Checked = true;
         this.myErrorsBtn.CheckOnClick = true;
         this.myErrorsBtn.LocKey = "Messages_ShowErrorMessages";
         this.myErrorsBtn.CheckedChanged += new System.EventHandler(this.onAnyButtonCheckedChanged);

         // 
         // toolStripSeparator5
         // 
         this.toolStripSeparator2.Name = "toolStripSeparator5";
         this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);

         // 
         // myWarningsBtn
         // 
         this.myWarningsBtn.Name = "myWarningsBtn";
         this.myWarningsBtn.Checked = true;
         this.myWarningsBtn.CheckOnClick = true;
         this.myWarningsBtn.LocKey = "Messages_ShowWarningMessages";
         this.myWarningsBtn.CheckedChanged += new System.EventHandler(this.onAnyButtonCheckedChanged);

         // 
         // btnInformation
         // 
         this.myInfosBtn.Name = "myInfosBtn";
         this.myInfosBtn.Checked = true;
         this.myInfosBtn.CheckOnClick = true;
         this.myInfosBtn.LocKey = "Messages_ShowInfoMessages";
         this.myInfosBtn.CheckedChanged += new System.EventHandler(this.onAnyButtonCheckedChanged);


         // 
         // myRaiseSelectionBtn
         // 
         this.myRaiseSelectionBtn.Name = "btnActivateSelectionTool";
         this.myRaiseSelectionBtn.CheckOnClick = true;
         this.myRaiseSelectionBtn.Size = new System.Drawing.Size(127, 22);
         this.myRaiseSelectionBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.myRaiseSelectionBtn.LocKey = "Messages_RaiseGraphicView";
         this.myRaiseSelectionBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
         this.myRaiseSelectionBtn.CheckedChanged += new System.EventHandler(this.OnRaiseSelection);
         this.myRaiseSelectionBtn.Alignment = ToolStripItemAlignment.Right;

         // 
         // toolStripSeparator7
         // 
         this.toolStripSeparator4.Name = "toolStripSeparator7";
         this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);

         // 
         // btnService
         // 
         this.myServiceBtn.Checked = true;
         this.myServiceBtn.CheckOnClick = true;
         this.myServiceBtn.Name = "btnService";
         this.myServiceBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.myServiceBtn.LocKey = "Messages_ShowQuestions";
         this.myServiceBtn.CheckedChanged += new System.EventHandler(this.onAnyButtonCheckedChanged);

         // 
         // toolStripSeparator6
         // 
         this.toolStripSeparator3.Name = "toolStripSeparator6";
         this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);

         // 
         // myTaskBtn
         // 
         this.myTaskBtn.Name = "myTaskBtn";
         this.myTaskBtn.Checked = true;
         this.myTaskBtn.CheckOnClick = true;
         this.myTaskBtn.Size = new System.Drawing.Size(73, 22);
         this.myTaskBtn.LocKey = "Task";
         this.myTaskBtn.CheckState = System.Windows.Forms.CheckState.Checked;
         this.myTaskBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.myTaskBtn.CheckedChanged += new System.EventHandler(this.onAnyButtonCheckedChanged);

         // 
         // myExTaskBtn
         // 
         this.myExTaskBtn.Name = "btnStart";
         this.myExTaskBtn.CheckOnClick = true;
         this.myExTaskBtn.Size = new System.Drawing.Size(111, 22);
         this.myExTaskBtn.LocKey = "Execute_Task";
         this.myExTaskBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.myExTaskBtn.CheckedChanged += new System.EventHandler(onExeCuteTaskCheckedChanged);

         // 
         // listView
         // 
         this.myListView.Location = new System.Drawing.Point(0, 43);
         this.myListView.Name = "listView";
         this.myListView.Dock = DockStyle.Fill;
         this.myListView.Size = new System.Drawing.Size(788, 141);
         this.myListView.TabIndex = 4;
         this.myListView.AllowColumnReorder = true;
         this.myListView.ShowGroups = false;
         this.myListView.UseCompatibleStateImageBehavior = false;
         this.myListView.View = System.Windows.Forms.View.Details;
         this.myListView.HeaderStyle = ColumnHeaderStyle.Clickable;

         // 
         // Add Controls
         // 
         this.Controls.Add(this.myPleaseSelectLbl);
         this.Controls.Add(this.myListView);
         this.Controls.Add(this.myToolStrip);

         // 
         // DockableWindowMessageView
         // 
         this.Name = "DockableWindowMessageView";
         this.Size = new System.Drawing.Size(788, 184);

         this.myToolStrip.ResumeLayout(false);
         this.myToolStrip.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      /// <summary>
      /// The constructor, calls InitializeComponent
      /// </summary>
      public ViewFrameMessage()
      {
         InitializeComponent();
         // Sets the window's Guid to a fixed value, so every instance gets the same one.
         this.Guid = new Guid("{1A204134-E508-4af1-8847-B082F422C38C}");

         this.myErrorsBtn.Image = Icons.Messages_ShowErrorMessages.ToBitmap();
         this.myWarningsBtn.Image = Icons.Messages_ShowWarningMessages.ToBitmap();
         this.myInfosBtn.Image = Icons.Messages_ShowInfoMessages.ToBitmap();
         this.myServiceBtn.Image = Icons.Messages_ShowQuestions.ToBitmap();
         this.myTaskBtn.Image = Icons.Edit_Redo.ToBitmap();

         // Available is the item's own visibility setting, which is still true here, so this call
         // does hide both task buttons.
         ShowTaskButtons(false);

         // The order of adding fixes the state image indices: errors 0, warnings 1, infos 2,
         // questions 3, task 4.
         ImageList imageList = new ImageList();
         imageList.Images.Add(Icons.Messages_ShowErrorMessages);
         imageList.Images.Add(Icons.Messages_ShowWarningMessages);
         imageList.Images.Add(Icons.Messages_ShowInfoMessages);
         imageList.Images.Add(Icons.Messages_ShowQuestions);
         imageList.Images.Add(Icons.Edit_Redo);
         this.myListView.StateImageList = imageList;

         // Marks the strip through its Tag with the DontMerge flag for code that reads the Tag.
         this.myToolStrip.Tag = ToolstripModificationFlags.DontMerge;
      }

      /// <summary>
      /// Shows or hides the task buttons
      /// </summary>
      /// <param name="theShow">true to show the buttons</param>
      public void ShowTaskButtons(bool theShow)
      {
         // Returns early when the task button already has the requested visibility, which skips a
         // needless Refresh.
         if (theShow == this.myTaskBtn.Available)
            return;

         this.myTaskBtn.Visible = theShow;
         this.myExTaskBtn.Visible = theShow;
         this.Refresh();
      }

      #region Properties

      /// <summary>
      /// The list view showing the messages
      /// </summary>
      public ControlMessageView ListView
      {
         get { return this.myListView; }
      }

      /// <summary>
      /// Implements the IControlWithToolstrip-Interface.
      /// Based on this Property, the mainframe will generate a toolstrip,
      /// that belongs to the actual selected window
      /// </summary>
      public ToolStrip Toolstrip
      {
         get { return this.myToolStrip; }
      }

      #endregion

      #region MessageViewController-Event handling

      /// <summary>
      /// Method to be called if the MessageCount Property of the Message_Listview changes
      /// </summary>
      /// <param name="theSender"></param>
      /// <param name="theArgs"></param>
      public void OnMessageCountChanged(object theSender, MessageViewController.MessageEventArgs theArgs)
      {
         // A null argument is ignored, and so is a type with no button (see
         // getButtonForMessageType).
         if (theArgs != null)
            this.updateButton(theArgs.Type, theArgs.MessageCount);
      }

      /// <summary>
      /// Method to be called if the IsActive Property of the Message_Listview changes
      /// </summary>
      /// <param name="theSender"></param>
      /// <param name="theArgs"></param>
      public void OnMessageTypeActiveChanged(object theSender, MessageViewController.MessageEventArgs theArgs)
      {
         if (theArgs != null)
         {
            ToolStripButton btn = this.getButtonForMessageType(theArgs.Type);
            if (btn != null)
            {
               // A button stays checked only if it was checked and its type is still active, and
               // reactivating a type does not re-check it. For example, checked with IsActive
               // false gives unchecked and disabled. The Checked change raises
               // onAnyButtonCheckedChanged, which updates the list.
               btn.Checked = btn.Checked && theArgs.IsActive;
               btn.Enabled = theArgs.IsActive;
            }
         }
      }

      /// <summary>
      /// Returns the button hasing the Property MessageType, which matches the passed parameter
      /// </summary>
      /// <param name="theType">the MessageType</param>
      /// <returns>The Button for the Property, or null, if no mathcing ButtonType was found</returns>
      private ToolStripButton getButtonForMessageType(MSG_TYPE theType)
      {
         // Maps message types to filter buttons. Any other type gives null, and callers skip it.
         switch (theType)
         {
            case MSG_TYPE.ELM_ERROR:
               return (this.myErrorsBtn);
            case MSG_TYPE.ELM_WARNING:
               return (this.myWarningsBtn);
            case MSG_TYPE.ELM_INFO:
               return (this.myInfosBtn);
            case MSG_TYPE.ELM_QUESTION:
               return (this.myServiceBtn);
            case MSG_TYPE.ELM_TASK:
               return (this.myTaskBtn);
            default:
               return (null);
         }
      }

      /// <summary>
      /// Gives the translated type name used inside the counted button caption, or an empty string
      /// for an unmapped type.
      /// </summary>
      private string getStringForMessageType(MSG_TYPE theType)
      {
         switch (theType)
         {
            case MSG_TYPE.ELM_ERROR:
               return (TranslationController.tr("Messages_ShowErrorMessages", this));
            case MSG_TYPE.ELM_WARNING:
               return (TranslationController.tr("Messages_ShowWarningMessages", this));
            case MSG_TYPE.ELM_INFO:
               return (TranslationController.tr("Messages_ShowInfoMessages", this));
            case MSG_TYPE.ELM_QUESTION:
               return (TranslationController.tr("Messages_ShowQuestions", this));
            case MSG_TYPE.ELM_TASK:
               return (TranslationController.tr("Task", this));
            default:
               return (string.Empty);
         }
      }

      /// <summary>
      /// Reverse of getButtonForMessageType, but every sender that is not one of the first four
      /// buttons, the task button included, maps to ELM_TASK.
      /// </summary>
      private MSG_TYPE getMessageType(object theButton)
      {
         if (theButton == this.myErrorsBtn)
            return (MSG_TYPE.ELM_ERROR);
         else if (theButton == this.myWarningsBtn)
            return (MSG_TYPE.ELM_WARNING);
         else if (theButton == this.myInfosBtn)
            return (MSG_TYPE.ELM_INFO);
         else if (theButton == this.myServiceBtn)
            return (MSG_TYPE.ELM_QUESTION);
         else
            return (MSG_TYPE.ELM_TASK);
      }

      private void updateButton(MSG_TYPE msgType)
      {
         // Takes the count from the list view when the caller has no count from an event.
         updateButton(msgType, myListView.GetMessageCount(msgType));
      }

      private void updateButton(MSG_TYPE msgType, int messageCount)
      {
         ToolStripButton button = getButtonForMessageType(msgType);
         if (button != null)
         {
            // The translated format string takes the count and the translated type name.
            String text = String.Format(TranslationController.tr("Messages_XYZ_Messages", this), messageCount, getStringForMessageType(msgType));
            
            // Caption and tooltip get the same text, e.g. a count of 3 errors formats the
            // translated pattern with 3 and the translated error name.
            button.Text = text;
            
            button.ToolTipText = text;
         }
      }

      /// <summary>
      /// Refreshes the captions of the four non-task types from the list view's counts. The task
      /// button's caption is left as it is.
      /// </summary>
      private void updateButtons()
      {
         updateButton(MSG_TYPE.ELM_ERROR);
         updateButton(MSG_TYPE.ELM_WARNING);
         updateButton(MSG_TYPE.ELM_INFO);
         updateButton(MSG_TYPE.ELM_QUESTION);
      }

      private void onAnyButtonCheckedChanged(object theSender, EventArgs theArgs)
      {
         // The sender's Checked state and its mapped type tell the list view what to show or hide,
         // e.g. unchecking the warnings button hides ELM_WARNING messages.
         if (theSender is ToolStripButton)
         {
            // update views
            this.myListView.ShowHideMessages((theSender as ToolStripButton).Checked, (int) getMessageType(theSender));

            // update buttons
            this.myPleaseSelectLbl.Visible = !((this.myInfosBtn.Checked && this.myInfosBtn.Enabled) || 
               (this.myServiceBtn.Checked && this.myServiceBtn.Enabled) || 
               (this.myErrorsBtn.Checked && this.myErrorsBtn.Enabled) || 
               (this.myWarningsBtn.Checked && this.myWarningsBtn.Enabled) || 
               (this.myTaskBtn.Checked && this.myTaskBtn.Enabled));

            // Execute-task is usable only while task messages are shown.
            this.myExTaskBtn.Enabled = this.myTaskBtn.Checked && this.myTaskBtn.Enabled;
         }
      }

      /// <summary>
      /// Runs the list view's operation, then unchecks the button so that the next click is again a
      /// false-to-true change.
      /// </summary>
      private void onExeCuteTaskCheckedChanged(object theSender, EventArgs theArgs)
      {
         ListView.ExecuteOperation();
         if (null != this.myExTaskBtn)
         {
            // The handler is detached around the reset because setting Checked to false raises
            // CheckedChanged, which would otherwise run ExecuteOperation a second time.
            this.myExTaskBtn.CheckedChanged -= new System.EventHandler(onExeCuteTaskCheckedChanged);
            this.myExTaskBtn.Checked = false;
            this.myExTaskBtn.CheckedChanged += new System.EventHandler(onExeCuteTaskCheckedChanged);
         }
      }

      private void OnRaiseSelection(object theSender, EventArgs theArgs)
      {
         // The toggle only has an effect when the current message controller also implements
         // ISelectionView. Otherwise the button's state changes but nothing else does.
         IMessageController messageController = UILogicController.MessageController;

         if (messageController is ISelectionView)
         {
            ISelectionView selectionView = (ISelectionView)messageController;
            selectionView.Enabled = this.myRaiseSelectionBtn.Checked;
         }
      }

      public bool RaiseSelection
      {
         // Setting a different value raises CheckedChanged, so OnRaiseSelection applies it to the
         // selection view as a click would.
         get { return this.myRaiseSelectionBtn.Checked; }
         set { this.myRaiseSelectionBtn.Checked = value; }
      }

      /// <summary>
      /// Property that corresponds to the btnactivateService
      /// </summary>
      public bool ServiceMode
      {
         // Only the service button's Enabled state changes here. Its Checked state stays as it
         // was, and the hint label is not recomputed.
         get { return (this.myServiceBtn.Enabled); }
         set
         {
            this.myServiceBtn.Enabled = value;
         }
      }

      #endregion
   }

   #endregion
}
