/*
 * Shows a dialog whose buttons turn clicks into teaching-step events, leaving the machine work to
 * whatever subscribes to OperationCalled. The constructor builds the controls, then maps each of
 * the fourteen step buttons to one AdjusterTeachingSteps value and attaches one shared click
 * handler to all of them. A click looks up its step and raises the event. The subscriber sends
 * results back through AdjusterTeachingParameters, AddToLog, ClearLog and SetControllerMode, which
 * all go through ThreadSafeAccess, so they are meant to be called from threads other than the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Forms;

using GALDELIO.Machines.Pritalio.Calibration;
using AdjusterTeachingSteps = GALDELIO.Machines.Pritalio.Calibration.AutomatedAdjusterTeachingController.AdjusterTeachingSteps;
using AdjusterTeachingStepsEventArgs = GALDELIO.Machines.Pritalio.Calibration.AutomatedAdjusterTeachingController.AdjusterTeachingStepsEventArgs;

namespace GALDELIO.Machines.Pritalio.UI
{
   /// <summary>
   /// The form holds no teaching state of its own beyond the button-to-step map, so the same form
   /// works whether or not a real controller is behind the event.
   /// </summary>
   public class AutomatedMillingDepthAdjusterTeaching : FormBase
   {
      private IContainer components;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
      private System.Windows.Forms.Button buttonSetUpper;
      private System.Windows.Forms.Button buttonMoveUpper;
      private System.Windows.Forms.Button buttonSetLower;
      private System.Windows.Forms.Button buttonMoveLower;
      private System.Windows.Forms.Button buttonTeachMicroCutter;
      private System.Windows.Forms.Button buttonTeachUni;
      private System.Windows.Forms.Button buttonTeachEndMill;
      private System.Windows.Forms.Button buttonSaveAndClose;
      private System.Windows.Forms.Button buttonSetCurrentAsNextLine;
      private System.Windows.Forms.PropertyGrid propertyGridParameters;
      private System.Windows.Forms.Button buttonAbort;
      private System.Windows.Forms.TextBox textBoxStatus;
      private System.Windows.Forms.Button buttonMoveDropDepth;
      private System.Windows.Forms.Button buttonMoveToPickUp;
      private System.Windows.Forms.Button buttonSetDropDepth;
      private System.Windows.Forms.Button buttonSetAsPickUpDepth;

      #region Constructors

      public AutomatedMillingDepthAdjusterTeaching()
		  :base()
      {
         // This must run before initButtons, because the button fields stay null until
         // InitializeComponent creates them, and Dictionary.Add throws on a null key.
         InitializeComponent();

         initButtons();
      }

      #endregion Constructors

      /// <summary>
      /// Initialize the buttons and their connection to the operation indicator enum
      /// </summary>
      private void initButtons()
      {
         // Each button may appear only once, since adding the same key twice throws
         // ArgumentException. The status textbox and the property grid are not in this map, so
         // they raise no steps.
         m_Buttons = new Dictionary<Button, AdjusterTeachingSteps>();
         m_Buttons.Add(this.buttonMoveToPickUp, AdjusterTeachingSteps.MoveToPickHeight);
         m_Buttons.Add(this.buttonMoveDropDepth, AdjusterTeachingSteps.MoveToDropDepth);
         m_Buttons.Add(this.buttonSetAsPickUpDepth, AdjusterTeachingSteps.SetPickHeight);
         m_Buttons.Add(this.buttonSetDropDepth, AdjusterTeachingSteps.SetDropDepth);
         m_Buttons.Add(this.buttonAbort, AdjusterTeachingSteps.AbortOperation);
         m_Buttons.Add(this.buttonMoveLower, AdjusterTeachingSteps.MoveToLowerPosition);
         m_Buttons.Add(this.buttonMoveUpper, AdjusterTeachingSteps.MoveToUpperPosition);
         m_Buttons.Add(this.buttonSaveAndClose, AdjusterTeachingSteps.SaveAndClose);
         m_Buttons.Add(this.buttonSetCurrentAsNextLine, AdjusterTeachingSteps.SetCurrentPosAsNextLine);
         m_Buttons.Add(this.buttonSetLower, AdjusterTeachingSteps.SetLowerPosition);
         m_Buttons.Add(this.buttonSetUpper, AdjusterTeachingSteps.SetUpperPosition);
         m_Buttons.Add(this.buttonTeachEndMill, AdjusterTeachingSteps.TeachEndMill);
         m_Buttons.Add(this.buttonTeachMicroCutter, AdjusterTeachingSteps.TeachMicroCutter);
         m_Buttons.Add(this.buttonTeachUni, AdjusterTeachingSteps.TeachUniCutter);
         foreach (Button buttonIterator in m_Buttons.Keys)
         {
            // Every mapped button shares one handler, and the sender decides which step is raised.
            // A button added here without a map entry would do nothing.
            buttonIterator.Click += new EventHandler(OperationButton_Click);
         }

      }

      /// <summary>
      /// Handles button clicks and translates them into the operation indcator enum
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OperationButton_Click(object sender, EventArgs e)
      {
         // Any sender that is not a mapped button is ignored without error, so attaching this
         // handler elsewhere has no effect.
         if (sender is Button && m_Buttons.ContainsKey(sender as Button))
         {
            // The step is looked up from the map that initButtons filled, so one click raises
            // exactly one event with one step value.
            fireOperationCalled(m_Buttons[sender as Button]);
         }
      }

      #region OperationCalled event handling
      /// <summary>
      /// Thrown, when one of the teaching buttons is pressed, so
      /// the teaching controller can actually do what the button usually
      /// should do. The buttons are decoupled from the actual work, so
      /// this is also possible in test mode.
      /// </summary>
      public event EventHandler<AdjusterTeachingStepsEventArgs> OperationCalled;

      /// <summary>
      /// Fire the OperationCalled event with the given enum value
      /// </summary>
      /// <param name="theStep"></param>
      private void fireOperationCalled(AdjusterTeachingSteps theStep)
      {
         // When no one has subscribed, a click has no visible effect at all.
         if (OperationCalled != null)
         {
            OperationCalled(this, new AdjusterTeachingStepsEventArgs(theStep));
         }
      }

      #endregion OperationCalled event handling
      
      #region Dispose & InitializeComponent
      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         // The guard skips the container when none was created. The base call still runs in both
         // cases, so the child controls are disposed with the form.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
		{
         this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
         this.buttonSetUpper = new System.Windows.Forms.Button();
         this.buttonMoveUpper = new System.Windows.Forms.Button();
         this.buttonSetLower = new System.Windows.Forms.Button();
         this.buttonMoveLower = new System.Windows.Forms.Button();
         this.buttonTeachMicroCutter = new System.Windows.Forms.Button();
         this.buttonTeachUni = new System.Windows.Forms.Button();
         this.buttonTeachEndMill = new System.Windows.Forms.Button();
         this.buttonSaveAndClose = new System.Windows.Forms.Button();
         this.buttonSetCurrentAsNextLine = new System.Windows.Forms.Button();
         this.propertyGridParameters = new System.Windows.Forms.PropertyGrid();
         this.buttonAbort = new System.Windows.Forms.Button();
         this.textBoxStatus = new System.Windows.Forms.TextBox();
         this.buttonSetDropDepth = new System.Windows.Forms.Button();
         this.buttonSetAsPickUpDepth = new System.Windows.Forms.Button();
         this.buttonMoveToPickUp = new System.Windows.Forms.Button();
         this.buttonMoveDropDepth = new System.Windows.Forms.Button();
         this.tableLayoutPanelMain.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanelMain
         // 
         this.tableLayoutPanelMain.ColumnCount = 4;
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
         this.tableLayoutPanelMain.Controls.Add(this.buttonSetUpper, 1, 1);
         this.tableLayoutPanelMain.Controls.Add(this.buttonMoveUpper, 2, 1);
         this.tableLayoutPanelMain.Controls.Add(this.buttonSetLower, 1, 2);
         this.tableLayoutPanelMain.Controls.Add(this.buttonMoveLower, 2, 2);
         this.tableLayoutPanelMain.Controls.Add(this.buttonTeachMicroCutter, 1, 6);
         this.tableLayoutPanelMain.Controls.Add(this.buttonTeachUni, 1, 7);
         this.tableLayoutPanelMain.Controls.Add(this.buttonTeachEndMill, 1, 8);
         this.tableLayoutPanelMain.Controls.Add(this.buttonSaveAndClose, 2, 13);
         this.tableLayoutPanelMain.Controls.Add(this.buttonSetCurrentAsNextLine, 2, 11);
         this.tableLayoutPanelMain.Controls.Add(this.propertyGridParameters, 2, 6);
         this.tableLayoutPanelMain.Controls.Add(this.buttonAbort, 1, 9);
         this.tableLayoutPanelMain.Controls.Add(this.textBoxStatus, 1, 10);
         this.tableLayoutPanelMain.Controls.Add(this.buttonSetDropDepth, 1, 3);
         this.tableLayoutPanelMain.Controls.Add(this.buttonSetAsPickUpDepth, 1, 4);
         this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToPickUp, 2, 4);
         this.tableLayoutPanelMain.Controls.Add(this.buttonMoveDropDepth, 2, 3);
         this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
         this.tableLayoutPanelMain.RowCount = 15;
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
         this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
         this.tableLayoutPanelMain.Size = new System.Drawing.Size(651, 585);
         this.tableLayoutPanelMain.TabIndex = 0;
         // 
         // buttonSetUpper
         // 
         this.buttonSetUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSetUpper.Location = new System.Drawing.Point(57, 8);
         this.buttonSetUpper.Name = "buttonSetUpper";
         this.buttonSetUpper.Size = new System.Drawing.Size(216, 34);
         this.buttonSetUpper.TabIndex = 0;
         this.buttonSetUpper.Text = "Set Current Position As Upper Position";
         this.buttonSetUpper.UseVisualStyleBackColor = true;
         // 
         // buttonMoveUpper
         // 
         this.buttonMoveUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonMoveUpper.Location = new System.Drawing.Point(377, 8);
         this.buttonMoveUpper.Name = "buttonMoveUpper";
         this.buttonMoveUpper.Size = new System.Drawing.Size(216, 34);
         this.buttonMoveUpper.TabIndex = 1;
         this.buttonMoveUpper.Text = "Move To Upper Position";
         this.buttonMoveUpper.UseVisualStyleBackColor = true;
         // 
         // buttonSetLower
         // 
         this.buttonSetLower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSetLower.Location = new System.Drawing.Point(57, 48);
         this.buttonSetLower.Name = "buttonSetLower";
         this.buttonSetLower.Size = new System.Drawing.Size(216, 34);
         this.buttonSetLower.TabIndex = 2;
         this.buttonSetLower.Text = "Set Current Position As Lower Position";
         this.buttonSetLower.UseVisualStyleBackColor = true;
         // 
         // buttonMoveLower
         // 
         this.buttonMoveLower.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonMoveLower.Location = new System.Drawing.Point(377, 48);
         this.buttonMoveLower.Name = "buttonMoveLower";
         this.buttonMoveLower.Size = new System.Drawing.Size(216, 34);
         this.buttonMoveLower.TabIndex = 3;
         this.buttonMoveLower.Text = "Move To Lower Position";
         this.buttonMoveLower.UseVisualStyleBackColor = true;
         // 
         // buttonTeachMicroCutter
         // 
         this.buttonTeachMicroCutter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonTeachMicroCutter.Location = new System.Drawing.Point(84, 188);
         this.buttonTeachMicroCutter.Name = "buttonTeachMicroCutter";
         this.buttonTeachMicroCutter.Size = new System.Drawing.Size(161, 34);
         this.buttonTeachMicroCutter.TabIndex = 4;
         this.buttonTeachMicroCutter.Text = "Teach Micro Cutter";
         this.buttonTeachMicroCutter.UseVisualStyleBackColor = true;
         // 
         // buttonTeachUni
         // 
         this.buttonTeachUni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonTeachUni.Location = new System.Drawing.Point(84, 228);
         this.buttonTeachUni.Name = "buttonTeachUni";
         this.buttonTeachUni.Size = new System.Drawing.Size(161, 34);
         this.buttonTeachUni.TabIndex = 5;
         this.buttonTeachUni.Text = "Teach Universal Cutter";
         this.buttonTeachUni.UseVisualStyleBackColor = true;
         // 
         // buttonTeachEndMill
         // 
         this.buttonTeachEndMill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonTeachEndMill.Location = new System.Drawing.Point(84, 268);
         this.buttonTeachEndMill.Name = "buttonTeachEndMill";
         this.buttonTeachEndMill.Size = new System.Drawing.Size(161, 34);
         this.buttonTeachEndMill.TabIndex = 6;
         this.buttonTeachEndMill.Text = "Teach End Mill";
         this.buttonTeachEndMill.UseVisualStyleBackColor = true;
         // 
         // buttonSaveAndClose
         // 
         this.buttonSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSaveAndClose.Location = new System.Drawing.Point(404, 542);
         this.buttonSaveAndClose.Name = "buttonSaveAndClose";
         this.buttonSaveAndClose.Size = new System.Drawing.Size(161, 34);
         this.buttonSaveAndClose.TabIndex = 7;
         this.buttonSaveAndClose.Text = "Save And Close";
         this.buttonSaveAndClose.UseVisualStyleBackColor = true;
         // 
         // buttonSetCurrentAsNextLine
         // 
         this.buttonSetCurrentAsNextLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSetCurrentAsNextLine.Location = new System.Drawing.Point(404, 482);
         this.buttonSetCurrentAsNextLine.Name = "buttonSetCurrentAsNextLine";
         this.buttonSetCurrentAsNextLine.Size = new System.Drawing.Size(161, 34);
         this.buttonSetCurrentAsNextLine.TabIndex = 8;
         this.buttonSetCurrentAsNextLine.Text = "Set Current Position As Position For Next Line";
         this.buttonSetCurrentAsNextLine.UseVisualStyleBackColor = true;
         // 
         // propertyGridParameters
         // 
         this.propertyGridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
         this.propertyGridParameters.HelpVisible = false;
         this.propertyGridParameters.Location = new System.Drawing.Point(328, 188);
         this.propertyGridParameters.Name = "propertyGridParameters";
         this.tableLayoutPanelMain.SetRowSpan(this.propertyGridParameters, 5);
         this.propertyGridParameters.Size = new System.Drawing.Size(314, 288);
         this.propertyGridParameters.TabIndex = 9;
         // 
         // buttonAbort
         // 
         this.buttonAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonAbort.Location = new System.Drawing.Point(8, 308);
         this.buttonAbort.Name = "buttonAbort";
         this.buttonAbort.Size = new System.Drawing.Size(314, 81);
         this.buttonAbort.TabIndex = 10;
         this.buttonAbort.Text = "Abort Current Operation";
         this.buttonAbort.UseVisualStyleBackColor = true;
         // 
         // textBoxStatus
         // 
         this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
         this.textBoxStatus.Location = new System.Drawing.Point(8, 395);
         this.textBoxStatus.Multiline = true;
         this.textBoxStatus.Name = "textBoxStatus";
         this.textBoxStatus.ReadOnly = true;
         this.tableLayoutPanelMain.SetRowSpan(this.textBoxStatus, 4);
         this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
         this.textBoxStatus.Size = new System.Drawing.Size(314, 181);
         this.textBoxStatus.TabIndex = 11;
         // 
         // buttonSetDropDepth
         // 
         this.buttonSetDropDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSetDropDepth.Location = new System.Drawing.Point(57, 88);
         this.buttonSetDropDepth.Name = "buttonSetDropDepth";
         this.buttonSetDropDepth.Size = new System.Drawing.Size(216, 34);
         this.buttonSetDropDepth.TabIndex = 14;
         this.buttonSetDropDepth.Text = "Set Current Depth As Drop Depth";
         this.buttonSetDropDepth.UseVisualStyleBackColor = true;
         // 
         // buttonSetAsPickUpDepth
         // 
         this.buttonSetAsPickUpDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonSetAsPickUpDepth.Location = new System.Drawing.Point(57, 128);
         this.buttonSetAsPickUpDepth.Name = "buttonSetAsPickUpDepth";
         this.buttonSetAsPickUpDepth.Size = new System.Drawing.Size(216, 34);
         this.buttonSetAsPickUpDepth.TabIndex = 15;
         this.buttonSetAsPickUpDepth.Text = "Set Current Depth As Pick Up Depth";
         this.buttonSetAsPickUpDepth.UseVisualStyleBackColor = true;
         // 
         // buttonMoveToPickUp
         // 
         this.buttonMoveToPickUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonMoveToPickUp.Location = new System.Drawing.Point(377, 128);
         this.buttonMoveToPickUp.Name = "buttonMoveToPickUp";
         this.buttonMoveToPickUp.Size = new System.Drawing.Size(216, 34);
         this.buttonMoveToPickUp.TabIndex = 13;
         this.buttonMoveToPickUp.Text = "Move To Pick Up Depth";
         this.buttonMoveToPickUp.UseVisualStyleBackColor = true;
         // 
         // buttonMoveDropDepth
         // 
         this.buttonMoveDropDepth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
         this.buttonMoveDropDepth.Location = new System.Drawing.Point(377, 88);
         this.buttonMoveDropDepth.Name = "buttonMoveDropDepth";
         this.buttonMoveDropDepth.Size = new System.Drawing.Size(216, 34);
         this.buttonMoveDropDepth.TabIndex = 12;
         this.buttonMoveDropDepth.Text = "Move To Drop Depth";
         this.buttonMoveDropDepth.UseVisualStyleBackColor = true;
         // 
         // AutomatedMillingDepthAdjusterTeaching
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(651, 585);
         this.Controls.Add(this.tableLayoutPanelMain);
         this.Name = "AutomatedMillingDepthAdjusterTeaching";
         this.Text = "AutomatedMillingDepthAdjusterTeaching";
         this.tableLayoutPanelMain.ResumeLayout(false);
         this.tableLayoutPanelMain.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion Component Designer generated code
      #endregion Dispose & InitializeComponent
      #region thread safe access

      /// <summary>
      /// Allows to set the parameter property grid's object from any thread
      /// </summary>
      public AutomatedAdjusterTeachingParameters AdjusterTeachingParameters
      {
         // This property is write-only, and the value becomes the grid's displayed object through
         // ThreadSafeAccess, so a worker thread can assign it.
         set { GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetPropertyGridObject(this, this.propertyGridParameters, value); }
      }

      /// <summary>
      /// Adds a line to the log textbox with threadsafe access
      /// </summary>
      /// <param name="theMessage"></param>
      public void AddToLog(string theMessage)
      {
         // The method rebuilds the whole text as old text, a newline and the message. Every entry
         // therefore starts on a new line, and the first entry after ClearLog begins with an empty
         // line: "" becomes NewLine + "A".
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlText(textBoxStatus, textBoxStatus.Text + Environment.NewLine +
            theMessage);
      }

      /// <summary>
      /// Clears the log textbox wiht thread safe access
      /// </summary>
      public void ClearLog()
      {
         // An empty text makes the next AddToLog start a fresh log.
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetControlText(textBoxStatus, string.Empty);         
      }

      #endregion thread safe access

      internal void SetControllerMode(SetUpControllerMode theMode)
      {
         // Only Advanced shows the manual controls, and any other mode hides them.
         bool value = (theMode == SetUpControllerMode.Advanced);

         // Nine controls are toggled here: the four move buttons, the four set buttons and the
         // parameter grid. The teach buttons, Abort, Save And Close, Set Current As Next Line and
         // the status box stay as they are.
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonMoveDropDepth, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonMoveLower, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonMoveToPickUp, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonMoveUpper, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonSetAsPickUpDepth, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonSetDropDepth, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonSetLower, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(buttonSetUpper, value);
         GALDELIO.Core.Utility.UI.ThreadSafeAccess.SetVisible(propertyGridParameters, value);
      }

      /// <summary>
      /// The map is filled once in initButtons and only read afterwards by OperationButton_Click.
      /// </summary>
      private Dictionary<Button, AdjusterTeachingSteps> m_Buttons;
   }
}
