/*
 * A test panel of drop-down lists and buttons that lets outside code drive a client: each wired
 * button raises a matching public event, and listeners read the chosen values back through the
 * public properties. The dialog, show-state, module and sub-version properties read their lists
 * live each time. User level and config file are copied into fields by the click handlers just
 * before their events fire, so those two reflect the last relevant click. The lists must first be
 * filled with enumeration values by fillComboBoxes and then given defaults by selectInComboBoxes,
 * before any property that casts a selection is read. The language lists and their two buttons are
 * disabled and have no click handlers.
 */
#region Using Directives...

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

#endregion


namespace GALDELIO.Core.Client.UI
{
   public class ControlClientTest : ControlClient
   {
      #region Designer Fields...

      /// <summary>
      /// Designer container for non-visual components; Dispose releases it only when it is
      /// non-null.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TextBox textBox2ConfigFile;
      private System.Windows.Forms.ComboBox comboBox2UserLevel;
      private System.Windows.Forms.ComboBox comboBox2LanguageID;
      private System.Windows.Forms.Button buttonSetUserLevel;
      private System.Windows.Forms.Button buttonSetLanguage;
      private System.Windows.Forms.Button buttonSaveClientSettings;
      private System.Windows.Forms.Button buttonLoadClientSettings;
      private System.Windows.Forms.Button buttonGetUserLevel;
      private System.Windows.Forms.Button buttonGetLanguage;
      private System.Windows.Forms.ComboBox comboBoxSubVersion;
      private System.Windows.Forms.Button buttonGetVersion;
      private System.Windows.Forms.ComboBox comboBoxShowState;
      private System.Windows.Forms.Button buttonGetClientStatus;
      private System.Windows.Forms.Button buttonShowDialog;
      private System.Windows.Forms.ComboBox comboBoxDialogID;
      private System.Windows.Forms.ComboBox comboBoxModuleID;
      private System.Windows.Forms.ComboBox comboBoxLanguageID;
      private System.Windows.Forms.TextBox textBoxConfigFile;
      private System.Windows.Forms.Button buttonInitClient;
      private System.Windows.Forms.Button buttonExitClient;
      private System.Windows.Forms.ComboBox comboBoxUserLevel;
      /// <summary>
      /// Grid of eight percentage-width columns and nine rows: eight rows fixed at 30 pixels and a
      /// last row with default style. Rows hold: 0 version, 1 dialog, 2 client status, 3 module and
      /// language, 4 exit and init, 5 language, 6 user level, 7 settings load and save.
      /// </summary>
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

      #endregion

      #region Destructor...

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)        
      {
         // Owned components are released only on explicit disposal; when disposing is false,
         // managed objects are left alone.
         if (disposing && (components != null))
         {
            components.Dispose();            
         }
         // Passes disposal on to the base class so its own cleanup still runs.
         base.Dispose(disposing);         
      }
      #endregion


      #region .Net Generated Methods...

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.textBox2ConfigFile = new System.Windows.Forms.TextBox();
         this.comboBox2UserLevel = new System.Windows.Forms.ComboBox();
         this.comboBox2LanguageID = new System.Windows.Forms.ComboBox();
         this.buttonSetUserLevel = new System.Windows.Forms.Button();
         this.buttonSetLanguage = new System.Windows.Forms.Button();
         this.buttonSaveClientSettings = new System.Windows.Forms.Button();
         this.buttonLoadClientSettings = new System.Windows.Forms.Button();
         this.buttonGetUserLevel = new System.Windows.Forms.Button();
         this.buttonGetLanguage = new System.Windows.Forms.Button();
         this.comboBoxSubVersion = new System.Windows.Forms.ComboBox();
         this.buttonGetVersion = new System.Windows.Forms.Button();
         this.comboBoxShowState = new System.Windows.Forms.ComboBox();
         this.buttonGetClientStatus = new System.Windows.Forms.Button();
         this.buttonShowDialog = new System.Windows.Forms.Button();
         this.comboBoxDialogID = new System.Windows.Forms.ComboBox();
         this.comboBoxModuleID = new System.Windows.Forms.ComboBox();
         this.comboBoxLanguageID = new System.Windows.Forms.ComboBox();
         this.textBoxConfigFile = new System.Windows.Forms.TextBox();
         this.buttonInitClient = new System.Windows.Forms.Button();
         this.buttonExitClient = new System.Windows.Forms.Button();
         this.comboBoxUserLevel = new System.Windows.Forms.ComboBox();
         this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this.tableLayoutPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // textBox2ConfigFile
         // 
         this.textBox2ConfigFile.Dock = System.Windows.Forms.DockStyle.Fill;
         this.textBox2ConfigFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.textBox2ConfigFile.Location = new System.Drawing.Point(461, 213);
         this.textBox2ConfigFile.Name = "textBox2ConfigFile";
         this.textBox2ConfigFile.Size = new System.Drawing.Size(148, 20);
         this.textBox2ConfigFile.TabIndex = 19;
         this.textBox2ConfigFile.Text = "";
         this.textBox2ConfigFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // comboBox2UserLevel
         // 
         this.comboBox2UserLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBox2UserLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBox2UserLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBox2UserLevel.FormattingEnabled = true;
         this.comboBox2UserLevel.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8",
            "Item 9",
            "Item 10"});
         this.comboBox2UserLevel.Location = new System.Drawing.Point(461, 183);
         this.comboBox2UserLevel.Name = "comboBox2UserLevel";
         this.comboBox2UserLevel.Size = new System.Drawing.Size(148, 21);
         this.comboBox2UserLevel.TabIndex = 16;
         // 
         // comboBox2LanguageID
         // 
         this.comboBox2LanguageID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBox2LanguageID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBox2LanguageID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBox2LanguageID.FormattingEnabled = true;
         this.comboBox2LanguageID.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3"});
         this.comboBox2LanguageID.Location = new System.Drawing.Point(461, 153);
         this.comboBox2LanguageID.Name = "comboBox2LanguageID";
         this.comboBox2LanguageID.Size = new System.Drawing.Size(148, 21);
         this.comboBox2LanguageID.TabIndex = 13;
         this.comboBox2LanguageID.Enabled = false;
         // 
         // buttonSetUserLevel
         // 
         this.buttonSetUserLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonSetUserLevel.Location = new System.Drawing.Point(713, 183);
         this.buttonSetUserLevel.Name = "buttonSetUserLevel";
         this.buttonSetUserLevel.Size = new System.Drawing.Size(142, 24);
         this.buttonSetUserLevel.TabIndex = 17;
         this.buttonSetUserLevel.Text = "SetUserLevel";
         this.buttonSetUserLevel.UseVisualStyleBackColor = true;
         this.buttonSetUserLevel.Click += new System.EventHandler(this.buttonSetUserLevel_Click);
         // 
         // buttonSetLanguage
         // 
         this.buttonSetLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonSetLanguage.Location = new System.Drawing.Point(713, 153);
         this.buttonSetLanguage.Name = "buttonSetLanguage";
         this.buttonSetLanguage.Size = new System.Drawing.Size(142, 24);
         this.buttonSetLanguage.TabIndex = 14;
         this.buttonSetLanguage.Text = "SetLanguage";
         this.buttonSetLanguage.UseVisualStyleBackColor = true;
         this.buttonSetLanguage.Enabled = false;
         // 
         // buttonSaveClientSettings
         // 
         this.buttonSaveClientSettings.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonSaveClientSettings.Location = new System.Drawing.Point(713, 213);
         this.buttonSaveClientSettings.Name = "buttonSaveClientSettings";
         this.buttonSaveClientSettings.Size = new System.Drawing.Size(142, 24);
         this.buttonSaveClientSettings.TabIndex = 20;
         this.buttonSaveClientSettings.Text = "SaveClientSettings";
         this.buttonSaveClientSettings.UseVisualStyleBackColor = true;
         this.buttonSaveClientSettings.Click += new System.EventHandler(this.buttonSaveClientSettings_Click);
         // 
         // buttonLoadClientSettings
         // 
         this.buttonLoadClientSettings.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonLoadClientSettings.Location = new System.Drawing.Point(157, 213);
         this.buttonLoadClientSettings.Name = "buttonLoadClientSettings";
         this.buttonLoadClientSettings.Size = new System.Drawing.Size(139, 24);
         this.buttonLoadClientSettings.TabIndex = 18;
         this.buttonLoadClientSettings.Text = "LoadClientSettings";
         this.buttonLoadClientSettings.UseVisualStyleBackColor = true;
         this.buttonLoadClientSettings.Click += new System.EventHandler(this.buttonLoadClientSettings_Click);
         // 
         // buttonGetUserLevel
         // 
         this.buttonGetUserLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonGetUserLevel.Location = new System.Drawing.Point(157, 183);
         this.buttonGetUserLevel.Name = "buttonGetUserLevel";
         this.buttonGetUserLevel.Size = new System.Drawing.Size(139, 24);
         this.buttonGetUserLevel.TabIndex = 15;
         this.buttonGetUserLevel.Text = "GetUserLevel";
         this.buttonGetUserLevel.UseVisualStyleBackColor = true;
         this.buttonGetUserLevel.Click += new System.EventHandler(this.buttonGetUserLevel_Click);
         // 
         // buttonGetLanguage
         // 
         this.buttonGetLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonGetLanguage.Location = new System.Drawing.Point(157, 153);
         this.buttonGetLanguage.Name = "buttonGetLanguage";
         this.buttonGetLanguage.Size = new System.Drawing.Size(139, 24);
         this.buttonGetLanguage.TabIndex = 12;
         this.buttonGetLanguage.Text = "GetLanguage";
         this.buttonGetLanguage.UseVisualStyleBackColor = true;
         this.buttonGetLanguage.Enabled = false;
         // 
         // comboBoxSubVersion
         // 
         this.comboBoxSubVersion.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxSubVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxSubVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxSubVersion.FormattingEnabled = true;
         this.comboBoxSubVersion.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8",
            "Item 9",
            "Item 10",
            "Item 11",
            "Item 12",
            "Item 13",
            "Item 14",
            "Item 15",
            "Item 16",
            "Item 17",
            "Item 18",
            "Item 19",
            "Item 20"});
         this.comboBoxSubVersion.Location = new System.Drawing.Point(3, 3);
         this.comboBoxSubVersion.Name = "comboBoxSubVersion";
         this.comboBoxSubVersion.Size = new System.Drawing.Size(148, 21);
         this.comboBoxSubVersion.TabIndex = 0;
         // 
         // buttonGetVersion
         // 
         this.buttonGetVersion.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonGetVersion.Location = new System.Drawing.Point(157, 3);
         this.buttonGetVersion.Name = "buttonGetVersion";
         this.buttonGetVersion.Size = new System.Drawing.Size(139, 24);
         this.buttonGetVersion.TabIndex = 1;
         this.buttonGetVersion.Text = "GetVersion";
         this.buttonGetVersion.UseVisualStyleBackColor = true;
         this.buttonGetVersion.Click += new System.EventHandler(this.buttonGetVersion_Click);
         // 
         // comboBoxShowState
         // 
         this.comboBoxShowState.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxShowState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxShowState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxShowState.FormattingEnabled = true;
         this.comboBoxShowState.Items.AddRange(new object[] {
            "Item 1",
            "Item 2"});
         this.comboBoxShowState.Location = new System.Drawing.Point(461, 33);
         this.comboBoxShowState.Name = "comboBoxShowState";
         this.comboBoxShowState.Size = new System.Drawing.Size(148, 21);
         this.comboBoxShowState.TabIndex = 3;
         // 
         // buttonGetClientStatus
         // 
         this.buttonGetClientStatus.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonGetClientStatus.Location = new System.Drawing.Point(157, 63);
         this.buttonGetClientStatus.Name = "buttonGetClientStatus";
         this.buttonGetClientStatus.Size = new System.Drawing.Size(139, 24);
         this.buttonGetClientStatus.TabIndex = 5;
         this.buttonGetClientStatus.Text = "GetClientStatus";
         this.buttonGetClientStatus.UseVisualStyleBackColor = true;
         this.buttonGetClientStatus.Click += new System.EventHandler(this.buttonGetClientStatus_Click);
         // 
         // buttonShowDialog
         // 
         this.buttonShowDialog.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonShowDialog.Location = new System.Drawing.Point(713, 33);
         this.buttonShowDialog.Name = "buttonShowDialog";
         this.buttonShowDialog.Size = new System.Drawing.Size(142, 24);
         this.buttonShowDialog.TabIndex = 4;
         this.buttonShowDialog.Text = "ShowDialog";
         this.buttonShowDialog.UseVisualStyleBackColor = true;
         this.buttonShowDialog.Click += new System.EventHandler(this.buttonShowDialog_Click);
         // 
         // comboBoxDialogID
         // 
         this.comboBoxDialogID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxDialogID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxDialogID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxDialogID.FormattingEnabled = true;
         this.comboBoxDialogID.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8",
            "Item 9",
            "Item 10",
            "Item 11",
            "Item 12",
            "Item 13",
            "Item 14",
            "Item 15",
            "Item 16",
            "Item 17",
            "Item 18",
            "Item 19"});
         this.comboBoxDialogID.Location = new System.Drawing.Point(307, 33);
         this.comboBoxDialogID.Name = "comboBoxDialogID";
         this.comboBoxDialogID.Size = new System.Drawing.Size(148, 21);
         this.comboBoxDialogID.TabIndex = 2;
         // 
         // comboBoxModuleID
         // 
         this.comboBoxModuleID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxModuleID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxModuleID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxModuleID.FormattingEnabled = true;
         this.comboBoxModuleID.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8",
            "Item 9",
            "Item 10",
            "Item 11",
            "Item 12",
            "Item 13",
            "Item 14",
            "Item 15",
            "Item 16",
            "Item 17",
            "Item 18",
            "Item 19",
            "Item 20",
            "Item 21",
            "Item 22",
            "Item 23"});
         this.comboBoxModuleID.Location = new System.Drawing.Point(307, 93);
         this.comboBoxModuleID.Name = "comboBoxModuleID";
         this.comboBoxModuleID.Size = new System.Drawing.Size(148, 21);
         this.comboBoxModuleID.TabIndex = 6;
         // 
         // comboBoxLanguageID
         // 
         this.comboBoxLanguageID.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxLanguageID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxLanguageID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxLanguageID.FormattingEnabled = true;
         this.comboBoxLanguageID.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3"});
         this.comboBoxLanguageID.Location = new System.Drawing.Point(461, 93);
         this.comboBoxLanguageID.Name = "comboBoxLanguageID";
         this.comboBoxLanguageID.Size = new System.Drawing.Size(148, 21);
         this.comboBoxLanguageID.TabIndex = 7;
         this.comboBoxLanguageID.Enabled = false;
         // 
         // textBoxConfigFile
         // 
         this.textBoxConfigFile.Dock = System.Windows.Forms.DockStyle.Fill;
         this.textBoxConfigFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.textBoxConfigFile.Location = new System.Drawing.Point(461, 123);
         this.textBoxConfigFile.Name = "textBoxConfigFile";
         this.textBoxConfigFile.Size = new System.Drawing.Size(148, 20);
         this.textBoxConfigFile.TabIndex = 9;
         this.textBoxConfigFile.Text = "";
         this.textBoxConfigFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // buttonInitClient
         // 
         this.buttonInitClient.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonInitClient.Location = new System.Drawing.Point(713, 123);
         this.buttonInitClient.Name = "buttonInitClient";
         this.buttonInitClient.Size = new System.Drawing.Size(142, 24);
         this.buttonInitClient.TabIndex = 10;
         this.buttonInitClient.Text = "InitClient";
         this.buttonInitClient.UseVisualStyleBackColor = true;
         this.buttonInitClient.Click += new System.EventHandler(this.buttonInitClient_Click);
         // 
         // buttonExitClient
         // 
         this.buttonExitClient.Dock = System.Windows.Forms.DockStyle.Fill;
         this.buttonExitClient.Location = new System.Drawing.Point(157, 123);
         this.buttonExitClient.Name = "buttonExitClient";
         this.buttonExitClient.Size = new System.Drawing.Size(139, 24);
         this.buttonExitClient.TabIndex = 11;
         this.buttonExitClient.Text = "ExitClient";
         this.buttonExitClient.UseVisualStyleBackColor = true;
         this.buttonExitClient.Click += new System.EventHandler(this.buttonExitClient_Click);
         // 
         // comboBoxUserLevel
         // 
         this.comboBoxUserLevel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.comboBoxUserLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxUserLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.comboBoxUserLevel.FormattingEnabled = true;
         this.comboBoxUserLevel.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8",
            "Item 9",
            "Item 10"});
         this.comboBoxUserLevel.Location = new System.Drawing.Point(307, 123);
         this.comboBoxUserLevel.Name = "comboBoxUserLevel";
         this.comboBoxUserLevel.Size = new System.Drawing.Size(148, 21);
         this.comboBoxUserLevel.TabIndex = 8;
         // 
         // tableLayoutPanel
         // 
         this.tableLayoutPanel.ColumnCount = 8;
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6100609F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.9718F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.770476F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 6.80068F));
         this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.95169F));
         this.tableLayoutPanel.Controls.Add(this.buttonGetVersion, 1, 0);
         this.tableLayoutPanel.Controls.Add(this.comboBoxSubVersion, 0, 0);
         this.tableLayoutPanel.Controls.Add(this.comboBoxDialogID, 3, 1);
         this.tableLayoutPanel.Controls.Add(this.buttonShowDialog, 7, 1);
         this.tableLayoutPanel.Controls.Add(this.comboBoxShowState, 4, 1);
         this.tableLayoutPanel.Controls.Add(this.comboBoxModuleID, 3, 3);
         this.tableLayoutPanel.Controls.Add(this.comboBoxLanguageID, 4, 3);
         this.tableLayoutPanel.Controls.Add(this.buttonGetClientStatus, 1, 2);
         this.tableLayoutPanel.Controls.Add(this.comboBox2UserLevel, 4, 6);
         this.tableLayoutPanel.Controls.Add(this.buttonInitClient, 7, 4);
         this.tableLayoutPanel.Controls.Add(this.comboBoxUserLevel, 3, 4);
         this.tableLayoutPanel.Controls.Add(this.buttonExitClient, 1, 4);
         this.tableLayoutPanel.Controls.Add(this.textBoxConfigFile, 4, 4);
         this.tableLayoutPanel.Controls.Add(this.buttonGetLanguage, 1, 5);
         this.tableLayoutPanel.Controls.Add(this.comboBox2LanguageID, 4, 5);
         this.tableLayoutPanel.Controls.Add(this.buttonLoadClientSettings, 1, 7);
         this.tableLayoutPanel.Controls.Add(this.buttonSetLanguage, 7, 5);
         this.tableLayoutPanel.Controls.Add(this.buttonSaveClientSettings, 7, 7);
         this.tableLayoutPanel.Controls.Add(this.textBox2ConfigFile, 4, 7);
         this.tableLayoutPanel.Controls.Add(this.buttonGetUserLevel, 1, 6);
         this.tableLayoutPanel.Controls.Add(this.buttonSetUserLevel, 7, 6);
         this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanel.Name = "tableLayoutPanel";
         this.tableLayoutPanel.RowCount = 9;
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
         this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel.Size = new System.Drawing.Size(858, 242);
         this.tableLayoutPanel.TabIndex = 0;
         // 
         // ControlClientTest
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.Silver;
         this.Controls.Add(this.tableLayoutPanel);
         this.Name = "ControlClientTest";
         this.Size = new System.Drawing.Size(858, 242);
         this.tableLayoutPanel.ResumeLayout(false);
         this.tableLayoutPanel.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion


      #region Event Handlers...

      #region Private Attributes...

      /// <summary>
      /// Get SubVersion
      /// </summary>
      /// <value>Returns the selected SubVersion <see cref="GALDELIO.Core.Client.IContracts.Enumerations.SubVersion">GALDELIO.Core.Client.IContracts.Enumerations.SubVersion</see>.</value> 
      public SubVersion SubVersion
      {
         get
         {
            // SelectedItem is an object, and the cast only succeeds once the list holds SubVersion
            // values. The designer's placeholder strings such as "Item 1" cannot be cast, so
            // fillComboBoxes must have run first.
            return (SubVersion)(comboBoxSubVersion.SelectedItem);
         }
      }

      /// <summary>
      /// Get ModuleID
      /// </summary>
      /// <value>Returns the selected ModuleID <see cref="GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID">GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID</see>.</value>
      public ModuleID ModuleID
      {
         get
         {
            // Read live from the list on every access; the same cast rule applies as for
            // SubVersion.
            return (ModuleID)(comboBoxModuleID.SelectedItem);
         }
      }

      /// <summary>
      /// Get UserLevel
      /// </summary>
      /// <value>Returns the current selected UserLevel <see cref="GALDELIO.Core.Client.IContracts.Enumerations.UserLevel">GALDELIO.Core.Client.IContracts.Enumerations.UserLevel</see>.</value>
      private GALDELIO.Core.Client.IContracts.Enumerations.UserLevel m_UserLevel;
      /// <summary>
      /// Returns the value stored by the last InitClient or SetUserLevel click, not the lists'
      /// current selection. Before either click it holds the field's default value.
      /// </summary>
      public GALDELIO.Core.Client.IContracts.Enumerations.UserLevel UserLevel
      {
         get
         {
            return m_UserLevel;
         }
      }      

      /// <summary>
      /// Get ConfigFile
      /// </summary>
      /// <value>Get the string value of the selected ConfigFile. </value>
      private string m_ConfigFile;
      /// <summary>
      /// Holds the text taken from textBoxConfigFile by InitClient or from textBox2ConfigFile by
      /// Save or Load, whichever ran last. It stays null until one of those clicks happens while a
      /// listener is subscribed.
      /// </summary>
      public string ConfigFile
      {
         get
         {
            return m_ConfigFile;
         }
      }


      /// <summary>
      /// Get DialogID
      /// </summary>
      /// <value>Returns the current selected DialogID <see cref="GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID">GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID</see>.</value>
      public DialogID DialogID
      {
         get
         {
            // Live read of the dialog list, with the same cast rule as SubVersion.
            return (DialogID)(comboBoxDialogID.SelectedItem);
         }
      }

      /// <summary>
      /// Get DialogState 
      /// </summary>
      /// <value>Returns the current selected DialogState <see cref="GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState">GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState</see>.</value>
      public DialogState ShowState
      {
         get
         {
            // Read live from comboBoxShowState, which selectInComboBoxes defaults to
            // StateRestoreDefault.
            return (DialogState)(comboBoxShowState.SelectedItem);
         }
      }


      #endregion

      #region Control Interaction Enum...

      /// <summary>
      /// Handler for clicking the buttonGetVersion              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonGetVersion_Click;

      /// <summary>
      /// Handler for clicking the buttonShowDialog              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonShowDialog_Click;

      /// <summary>
      /// Handler for clicking the buttonGetClientStatus              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonGetClientStatus_Click;
      
      /// <summary>
      /// Handler for clicking the buttonInitClient              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonInitClient_Click;

      /// <summary>
      /// Handler for clicking the buttonExitClient              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonExitClient_Click;

      /// <summary>
      /// Handler for clicking the buttonSetUserLevel              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonSetUserLevel_Click;

      /// <summary>
      /// Handler for clicking the buttonGetUserLevel              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonGetUserLevel_Click;

      /// <summary>
      /// Handler for clicking the buttonSaveClientSettings              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonSaveClientSettings_Click;

      /// <summary>
      /// Handler for clicking the buttonLoadClientSettings              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      public event EventHandler<EventArgs> OnButtonLoadClientSettings_Click;

      #endregion

      #region Event Handler Interaction...

      /// <summary>
      /// Implementation for clicking the buttonGetVersion              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonGetVersion_Click(object sender, EventArgs e)
      {
         // Forwards the click only when someone has subscribed, since invoking a null event would
         // throw NullReferenceException. The sender is the button itself and is passed on
         // unchanged.
         if (OnButtonGetVersion_Click != null)
         {
            OnButtonGetVersion_Click(sender, e);
         }
      }       

      /// <summary>
      /// Implementation for clicking the buttonShowDialog              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonShowDialog_Click(object sender, EventArgs e)
      {
         // Nothing is captured before raising, because DialogID and ShowState read their lists at
         // the moment a listener asks.
         if (OnButtonShowDialog_Click != null)
         {
            OnButtonShowDialog_Click(sender, e);
         }
      }      

      /// <summary>
      /// Implementation for clicking the buttonGetClientStatus              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonGetClientStatus_Click(object sender, EventArgs e)
      {
         // Same forwarding pattern as the other buttons; this button captures no selection.
         if (OnButtonGetClientStatus_Click != null)
         {
            OnButtonGetClientStatus_Click(sender, e);
         }
      }     

      /// <summary>
      /// Implementation for clicking the buttonInitClient              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonInitClient_Click(object sender, EventArgs e)
      {
         // The capture happens inside the check, so with no subscriber the stored fields keep
         // their old values.
         if (OnButtonInitClient_Click != null)
         {
            // Copied before the event fires so that handlers reading UserLevel see this click's
            // choice. This handler reads the row-four list, not comboBox2UserLevel.
            m_UserLevel = (UserLevel)comboBoxUserLevel.SelectedItem;
            // Text is stored exactly as typed, with no trimming or check; an empty box stores an
            // empty string.
            m_ConfigFile = textBoxConfigFile.Text;

            OnButtonInitClient_Click(sender, e);
         }
      }

      /// <summary>
      /// Implementation for clicking the buttonExitClient              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonExitClient_Click(object sender, EventArgs e)
      {
         // Forwarded as is; the stored user level and config file are left unchanged.
         if (OnButtonExitClient_Click != null)
         {
            OnButtonExitClient_Click(sender, e);
         }
      }            

      /// <summary>
      /// Implementation for clicking the buttonSetUserLevel              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonSetUserLevel_Click(object sender, EventArgs e)
      {
         if (OnButtonSetUserLevel_Click != null)
         {
            // Overwrites the level stored by InitClient with the lower list's choice, so UserLevel
            // returns this value from now on.
            m_UserLevel = (UserLevel)comboBox2UserLevel.SelectedItem;
            OnButtonSetUserLevel_Click(sender, e);
         }
      }

      /// <summary>
      /// Implementation for clicking the buttonGetUserLevel              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonGetUserLevel_Click(object sender, EventArgs e)
      {
         // Raised without updating m_UserLevel, so UserLevel still returns the last init or set
         // value rather than either list's current selection.
         if (OnButtonGetUserLevel_Click != null)
         {
            OnButtonGetUserLevel_Click(sender, e);
         }
      }

      /// <summary>
      /// Implementation for clicking the buttonSaveClientSettings              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonSaveClientSettings_Click(object sender, EventArgs e)
      {
         if (OnButtonSaveClientSettings_Click != null)
         {
            // Save and Load both read the lower text box, replacing any path stored by InitClient.
            m_ConfigFile = textBox2ConfigFile.Text;
            OnButtonSaveClientSettings_Click(sender, e);
         }
      }

      /// <summary>
      /// Implementation for clicking the buttonLoadClientSettings              
      /// </summary>
      /// <param name="sender"><see cref="System.Object">System.Object</see></param>
      /// <param name="e"><see cref="System.EventArgs">System.EventArgs</see></param>
      private void buttonLoadClientSettings_Click(object sender, EventArgs e)
      {
         if (OnButtonLoadClientSettings_Click != null)
         {
            // Same capture as for save. For example, InitClient with a.cfg followed by Load with
            // b.cfg leaves ConfigFile as b.cfg.
            m_ConfigFile = textBox2ConfigFile.Text;
            OnButtonLoadClientSettings_Click(sender, e);
         }
      }

      #endregion

      #endregion

      #region Private Methods...

      /// <summary>
      /// Fills all enumerated component combo boxes.
      /// </summary>
      private void fillComboBoxes()
      {
         // Each list is handed to FillEnumerationComboBox with its enumeration type, and both user
         // level lists share UserLevel. The two language lists are not passed here and keep their
         // designer items.
         FillEnumerationComboBox(comboBoxSubVersion, typeof(SubVersion));
         FillEnumerationComboBox(comboBoxDialogID, typeof(DialogID));        
         FillEnumerationComboBox(comboBoxShowState, typeof(DialogState));
         FillEnumerationComboBox(comboBoxModuleID, typeof(ModuleID));
         FillEnumerationComboBox(comboBoxUserLevel, typeof(UserLevel));
         FillEnumerationComboBox(comboBox2UserLevel, typeof(UserLevel));
      }

      /// <summary>
      /// Initialize all enumerated component combo boxes with standard values.
      /// </summary>
      private void selectInComboBoxes()
      {
         // Must run after fillComboBoxes so these values are already among the lists' items. The
         // language lists get no default here.
         comboBoxSubVersion.SelectedItem = SubVersion.Cam700;
         comboBoxDialogID.SelectedItem = DialogID.DialogClient;
         comboBoxShowState.SelectedItem = DialogState.StateRestoreDefault;
         comboBoxModuleID.SelectedItem = ModuleID.ShowDialog;
         comboBoxUserLevel.SelectedItem = UserLevel.Expert;
         comboBox2UserLevel.SelectedItem = UserLevel.Expert;
      }



      #endregion      

   }
}
