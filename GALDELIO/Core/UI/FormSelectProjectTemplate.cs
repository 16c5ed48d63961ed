/*
 * Shows a dialog with two tabs. One lists recent projects read from user preferences; the other
 * lists project templates that the caller adds through AddTemplateItem. Setting DefaultTemplate
 * bolds and selects only the template items already in the list, so templates should be added
 * before it is set. AddRecentProjects then fills the project list, picks the starting tab and
 * arranges the buttons. Closing leaves its result in DialogResult, and the caller reads
 * SelectedTemplate and IsWizardRequested. That result is OK for a template or the wizard, Cancel
 * when a recent project load was started here, and Abort or Cancel from the close button depending
 * on myForce.
 */
namespace GALDELIO.Core.UI
{
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.UI.View3D;
	using GALDELIO.Core.Utility;

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	using CoreStyleManager = GALDELIO.Core.UI.Common.CoreResources.CProStyleManager;

	/// <summary>
	/// The form for selecting a project template. Used for new project creation, in startup case or
	/// after closing a project.
	/// </summary>
	public partial class FormSelectProjectTemplate : CProBaseForm
	{
		System.ComponentModel.IContainer components;
		System.Windows.Forms.TableLayoutPanel myTableLayoutPanel;
		/// <summary>
		/// listViewGroup1 is the only group of the project list, so it is index 0 there.
		/// listViewGroup2 and listViewGroup3 are indices 0 and 1 of the template list, which is
		/// what AddTemplateItem's listViewGroup argument selects.
		/// </summary>
		System.Windows.Forms.ListViewGroup listViewGroup1;
		System.Windows.Forms.ListViewGroup listViewGroup2;
		System.Windows.Forms.ListViewGroup listViewGroup3;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCloseAppBtn;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOpenDefaultBtn;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOpenProjectBtn;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myLoadDefaultChk;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOpenCustomBtn;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProPictureBox cProPictureBox1;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl myTabControl;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage tabPage1;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView myProjectsListView;
		System.Windows.Forms.ColumnHeader myColumnNameProjects;
		System.Windows.Forms.ColumnHeader myColumnDescriptionProjects;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage tabPage2;
		GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView myDisplayListView;
		System.Windows.Forms.ColumnHeader myColumnName;
		System.Windows.Forms.ColumnHeader myColumnDescription;

		/// <summary>
		/// Stays null until AddRecentProjects runs. A click in the project list maps the clicked
		/// file name back to its full path through this list.
		/// </summary>
		List<KeyValuePair<string, object>> myRecentFiles;
		/// <summary>
		/// The default key is null until it is set. The custom name is filled by
		/// onCustomTemplateBtn and reset to empty by ClearInitValues; SelectedTemplate prefers it
		/// whenever it is non-empty.
		/// </summary>
		string myDefaultTemplateKey = null,
		        myCustomTemplateName = null;
		/// <summary>
		/// Smallest width resizeColumns allows for either name column, matching the designer width
		/// of both name columns.
		/// </summary>
		int myColumnNameWidth = 270;
		/// <summary>
		/// True means the close button ends with DialogResult.Abort; false means it ends with
		/// Cancel. ClearInitValues and EnableCancelButton change it.
		/// </summary>
		bool myForce = true;

		#region construction / destruction

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.myTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.cProPictureBox1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProPictureBox();
			this.myTabControl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabControl();
			this.tabPage1 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myProjectsListView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
			this.myColumnNameProjects = new System.Windows.Forms.ColumnHeader();
			this.myColumnDescriptionProjects = new System.Windows.Forms.ColumnHeader();
			this.tabPage2 = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTabPage();
			this.myDisplayListView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
			this.myColumnName = new System.Windows.Forms.ColumnHeader();
			this.myColumnDescription = new System.Windows.Forms.ColumnHeader();
			this.myCloseAppBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myOpenDefaultBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myOpenProjectBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myLoadDefaultChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
			this.myOpenCustomBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.listViewGroup1 = new System.Windows.Forms.ListViewGroup("ListGruppeRecent", System.Windows.Forms.HorizontalAlignment.Left);
			this.listViewGroup2 = new System.Windows.Forms.ListViewGroup("ListGruppeBoard", System.Windows.Forms.HorizontalAlignment.Left);
			this.listViewGroup3 = new System.Windows.Forms.ListViewGroup("ListGruppeLab", System.Windows.Forms.HorizontalAlignment.Left);
			
      this.myBaseMainPanel.SuspendLayout();
      this.myTableLayoutPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cProPictureBox1)).BeginInit();
      this.myTabControl.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.SuspendLayout();

			// myBaseMainPanel
			this.myBaseMainPanel.Controls.Add(this.myTableLayoutPanel);
			this.myBaseMainPanel.Padding = new System.Windows.Forms.Padding(0, 14, 0, 0);
			this.myBaseMainPanel.Size = new System.Drawing.Size(798, 637);
			
			// myTableLayoutPanel
			this.myTableLayoutPanel.ColumnCount = 3;
			this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myTableLayoutPanel.Controls.Add(this.myOpenCustomBtn, 0, 3);
			this.myTableLayoutPanel.Controls.Add(this.cProPictureBox1, 0, 0);
			this.myTableLayoutPanel.Controls.Add(this.myTabControl, 0, 1);
			this.myTableLayoutPanel.Controls.Add(this.myCloseAppBtn, 2, 4);
			this.myTableLayoutPanel.Controls.Add(this.myOpenDefaultBtn, 0, 3);
			this.myTableLayoutPanel.Controls.Add(this.myOpenProjectBtn, 0, 4);
			this.myTableLayoutPanel.Controls.Add(this.myLoadDefaultChk, 0, 4);
			this.myTableLayoutPanel.Location = new System.Drawing.Point(0, 18);
			this.myTableLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
			this.myTableLayoutPanel.Name = "myTableLayoutPanel";
			this.myTableLayoutPanel.RowCount = 6;
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 124F));
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.myTableLayoutPanel.Size = new System.Drawing.Size(800, 619);
			this.myTableLayoutPanel.TabIndex = 0;
			this.myTableLayoutPanel.SetColumnSpan(this.cProPictureBox1, 3);
			
			// cProPictureBox1
			this.cProPictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.cProPictureBox1.Image = GALDELIO.Core.UI.Common.CoreResources.Pictures.Logo;
			this.cProPictureBox1.Location = new System.Drawing.Point(0, 0);
			this.cProPictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.cProPictureBox1.Name = "cProPictureBox1";
			this.cProPictureBox1.Size = new System.Drawing.Size(800, 124);
			this.cProPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.cProPictureBox1.TabIndex = 7;
			this.cProPictureBox1.TabStop = false;
			
			// myTabControl
			this.myTabControl.BackColor = System.Drawing.Color.White;
			this.myTabControl.Controls.Add(this.tabPage1);
			this.myTabControl.Controls.Add(this.tabPage2);
			this.myTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myTabControl.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
			this.myTabControl.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
			this.myTabControl.ItemSize = new System.Drawing.Size(180, 30);
			this.myTabControl.Location = new System.Drawing.Point(3, 127);
			this.myTabControl.Name = "myTabControl";
			this.myTabControl.SelectedIndex = 0;
			this.myTabControl.Size = new System.Drawing.Size(794, 411);
			this.myTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.myTabControl.TabControlBackColor = System.Drawing.SystemColors.Window;
			this.myTabControl.TabIndex = 0;
			this.myTabControl.TabSelectedColor = System.Drawing.Color.FromArgb(0, 157, 224);
			this.myTabControl.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myTableLayoutPanel.SetColumnSpan(this.myTabControl, 3);
			
			// tabPage1
			this.tabPage1.Controls.Add(this.myProjectsListView);
			this.tabPage1.IsLocalizable = true;
			this.tabPage1.Location = new System.Drawing.Point(4, 34);
			this.tabPage1.LocKey = "LID_FormSelectProjectTemplate_TabPageOpenProject";
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(786, 373);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Open existing Project";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Enter += new System.EventHandler(this.onProjectTab);
			
			// myProjectsListView
			this.myProjectsListView.BackColor = System.Drawing.Color.White;
			this.myProjectsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myProjectsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.myColumnNameProjects, this.myColumnDescriptionProjects});
			this.myProjectsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myProjectsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myProjectsListView.ForeColor = System.Drawing.Color.Black;
			this.myProjectsListView.FullRowSelect = true;
			this.myProjectsListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
																										this.listViewGroup1});
			this.myProjectsListView.HeaderBackColor = System.Drawing.Color.FromArgb(19, 90, 153);
			this.myProjectsListView.HeaderBorderColor = System.Drawing.Color.FromArgb(36, 73, 105);
			this.myProjectsListView.HeaderForeColor = System.Drawing.Color.White;
			this.myProjectsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.myProjectsListView.Location = new System.Drawing.Point(3, 3);
			this.myProjectsListView.Name = "myProjectsListView";
			this.myProjectsListView.OwnerDraw = true;
			this.myProjectsListView.Size = new System.Drawing.Size(780, 367);
			this.myProjectsListView.TabIndex = 0;
			this.myProjectsListView.UseCompatibleStateImageBehavior = false;
			this.myProjectsListView.View = System.Windows.Forms.View.Details;
			this.myProjectsListView.SelectionBackColor = System.Drawing.Color.FromArgb(23, 111, 189);
			this.myProjectsListView.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myProjectsListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.onProjectViewClicked);
			
			// myColumnNameProjects
			this.myColumnNameProjects.Width = 270;
			
			// myColumnDescriptionProjects
			this.myColumnDescriptionProjects.Width = 490;
			
			// tabPage2
			this.tabPage2.Controls.Add(this.myDisplayListView);
			this.tabPage2.IsLocalizable = true;
			this.tabPage2.Location = new System.Drawing.Point(4, 34);
			this.tabPage2.LocKey = "LID_FormSelectProjectTemplate_TabPageNewProject";
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(786, 373);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Create new Project from template";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.Enter += new System.EventHandler(this.onTemplateTab);
			
			// myDisplayListView
			this.myDisplayListView.BackColor = System.Drawing.Color.White;
			this.myDisplayListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myDisplayListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.myColumnName,
																								this.myColumnDescription});
			this.myDisplayListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myDisplayListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myDisplayListView.ForeColor = System.Drawing.Color.Black;
			this.myDisplayListView.FullRowSelect = true;
			this.myDisplayListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
																								this.listViewGroup2,
																								this.listViewGroup3});
			this.myDisplayListView.HeaderBackColor = System.Drawing.Color.FromArgb(19, 90, 153);
			this.myDisplayListView.HeaderBorderColor = System.Drawing.Color.FromArgb(36, 73, 105);
			this.myDisplayListView.HeaderForeColor = System.Drawing.Color.White;
			this.myDisplayListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.myDisplayListView.Location = new System.Drawing.Point(3, 3);
			this.myDisplayListView.Name = "myDisplayListView";
			this.myDisplayListView.OwnerDraw = true;
			this.myDisplayListView.HideSelection = false;
			this.myDisplayListView.Size = new System.Drawing.Size(780, 367);
			this.myDisplayListView.TabIndex = 0;
			this.myDisplayListView.UseCompatibleStateImageBehavior = false;
			this.myDisplayListView.View = System.Windows.Forms.View.Details;
			this.myDisplayListView.SelectionBackColor = System.Drawing.Color.FromArgb(23, 111, 189);
			this.myDisplayListView.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myDisplayListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.onTemplateViewClicked);
			
			// myColumnName
			this.myColumnName.Width = 270;
			
			// myColumnDescription
			this.myColumnDescription.Width = 490;
			
			// myCloseAppBtn
			this.myCloseAppBtn.Location = new System.Drawing.Point(628, 579);
			this.myCloseAppBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myCloseAppBtn.BackColor = System.Drawing.Color.Transparent;
			this.myCloseAppBtn.DisableForeColor =  System.Drawing.Color.FromArgb(204, 204, 204);
			this.myCloseAppBtn.FillColor = System.Drawing.Color.White;
			this.myCloseAppBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myCloseAppBtn.ForeColor = System.Drawing.Color.Black;
			this.myCloseAppBtn.GradientBottom =  System.Drawing.Color.FromArgb(165, 165, 165);
			this.myCloseAppBtn.GradientTop =  System.Drawing.Color.FromArgb(222, 222, 222);
			this.myCloseAppBtn.IsLocalizable = true;
			this.myCloseAppBtn.LocKey = "LID_FormSelectProjectTemplate_ButtonCloseApplication";
			this.myCloseAppBtn.Name = "myCloseAppBtn";
			this.myCloseAppBtn.PrimaryButton = false;
			this.myCloseAppBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
			this.myCloseAppBtn.Size = new System.Drawing.Size(160, 29);
			this.myCloseAppBtn.TabIndex = 5;
			this.myCloseAppBtn.Text = "&Close application";
			this.myCloseAppBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myCloseAppBtn.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
			this.myCloseAppBtn.UseVisualStyleBackColor = false;
			this.myCloseAppBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myCloseAppBtn.Click += new System.EventHandler(this.onCloseAplication);
			
			// myOpenDefaultBtn
			this.myOpenDefaultBtn.Location = new System.Drawing.Point(12, 544);
			this.myOpenDefaultBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myOpenDefaultBtn.BackColor = System.Drawing.Color.Transparent;
			this.myOpenDefaultBtn.DisableForeColor =  System.Drawing.Color.FromArgb(204, 204, 204);
			this.myOpenDefaultBtn.FillColor =  System.Drawing.Color.White;
			this.myOpenDefaultBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myOpenDefaultBtn.ForeColor = System.Drawing.Color.White;
			this.myOpenDefaultBtn.GradientBottom =  System.Drawing.Color.FromArgb(22, 79, 142);
			this.myOpenDefaultBtn.GradientTop =  System.Drawing.Color.FromArgb(0, 157, 224);
			this.myOpenDefaultBtn.IsLocalizable = true;
			this.myOpenDefaultBtn.LocKey = "LID_FormSelectProjectTemplate_ButtonDefaultTemplate";
			this.myOpenDefaultBtn.Name = "myOpenDefaultBtn";
			this.myOpenDefaultBtn.PrimaryButton = true;
			this.myOpenDefaultBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
			this.myOpenDefaultBtn.Size = new System.Drawing.Size(160, 29);
			this.myOpenDefaultBtn.TabIndex = 1;
			this.myOpenDefaultBtn.Text = "Create Project from default Template";
			this.myOpenDefaultBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myOpenDefaultBtn.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
			this.myOpenDefaultBtn.UseVisualStyleBackColor = false;
			this.myOpenDefaultBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myOpenDefaultBtn.Click += new System.EventHandler(this.onDefaultTemplate);
			
			// myOpenProjectBtn
			this.myOpenProjectBtn.Location = new System.Drawing.Point(12, 579);
			this.myOpenProjectBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myOpenProjectBtn.BackColor = System.Drawing.Color.Transparent;
			this.myOpenProjectBtn.DisableForeColor =  System.Drawing.Color.FromArgb(204, 204, 204);
			this.myOpenProjectBtn.FillColor =  System.Drawing.Color.White;
			this.myOpenProjectBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myOpenProjectBtn.ForeColor = System.Drawing.Color.Black;
			this.myOpenProjectBtn.GradientBottom =  System.Drawing.Color.FromArgb(165, 165, 165);
			this.myOpenProjectBtn.GradientTop =  System.Drawing.Color.FromArgb(222, 222, 222);
			this.myOpenProjectBtn.IsLocalizable = true;
			this.myOpenProjectBtn.LocKey = "LID_FormSelectProjectTemplate_ButtonOpenSelectedProject";
			this.myOpenProjectBtn.Name = "myOpenProjectBtn";
			this.myOpenProjectBtn.PrimaryButton = false;
			this.myOpenProjectBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
			this.myOpenProjectBtn.Size = new System.Drawing.Size(160, 29);
			this.myOpenProjectBtn.TabIndex = 2;
			this.myOpenProjectBtn.Text = "Open selected Project";
			this.myOpenProjectBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myOpenProjectBtn.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
			this.myOpenProjectBtn.UseVisualStyleBackColor = false;
			this.myOpenProjectBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myOpenProjectBtn.Click += new System.EventHandler(this.onOpenProject);
			
			// myLoadDefaultChk
			this.myLoadDefaultChk.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.myLoadDefaultChk.AutoSize = true;
			this.myLoadDefaultChk.BackColor = System.Drawing.Color.Transparent;
			this.myLoadDefaultChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myLoadDefaultChk.ButtonContourColor =  System.Drawing.Color.FromArgb(165, 165, 165);
			this.myLoadDefaultChk.DisableForeColor =  System.Drawing.Color.FromArgb(204, 204, 204);
			this.myLoadDefaultChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myLoadDefaultChk.GradientBottom =  System.Drawing.Color.FromArgb(22, 79, 142);
			this.myLoadDefaultChk.GradientTop =  System.Drawing.Color.FromArgb(0, 157, 224);
			this.myLoadDefaultChk.Location = new System.Drawing.Point(199, 584);
			this.myLoadDefaultChk.ForeColor = System.Drawing.Color.Black;
			this.myLoadDefaultChk.IsLocalizable = true;
			this.myLoadDefaultChk.LocKey = "LID_FormSelectProjectTemplate_CheckBoxLoadDefaultTemplate";
			this.myLoadDefaultChk.Name = "myLoadDefaultChk";
			this.myLoadDefaultChk.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
			this.myLoadDefaultChk.Size = new System.Drawing.Size(111, 21);
			this.myLoadDefaultChk.TabIndex = 4;
			this.myLoadDefaultChk.Text = "Load always the default template";
			this.myLoadDefaultChk.UseVisualStyleBackColor = false;
			this.myLoadDefaultChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			
			// myOpenCustomBtn
			this.myOpenCustomBtn.Location = new System.Drawing.Point(196, 544);
			this.myOpenCustomBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.myOpenCustomBtn.BackColor = System.Drawing.Color.Transparent;
			this.myOpenCustomBtn.DisableForeColor =  System.Drawing.Color.FromArgb(204, 204, 204);
			this.myOpenCustomBtn.FillColor =  System.Drawing.Color.White;
			this.myOpenCustomBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myOpenCustomBtn.ForeColor = System.Drawing.Color.Black;
			this.myOpenCustomBtn.GradientBottom =  System.Drawing.Color.FromArgb(165, 165, 165);
			this.myOpenCustomBtn.GradientTop =  System.Drawing.Color.FromArgb(222, 222, 222);
			this.myOpenCustomBtn.IsLocalizable = true;
			this.myOpenCustomBtn.LocKey = "LID_FormSelectProjectTemplate_ButtonCustomTemplate";
			this.myOpenCustomBtn.Name = "myOpenCustomBtn";
			this.myOpenCustomBtn.PrimaryButton = false;
			this.myOpenCustomBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
			this.myOpenCustomBtn.Size = new System.Drawing.Size(160, 29);
			this.myOpenCustomBtn.TabIndex = 3;
			this.myOpenCustomBtn.Text = "Create Project from custom Template";
			this.myOpenCustomBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myOpenCustomBtn.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
			this.myOpenCustomBtn.UseVisualStyleBackColor = false;
			this.myOpenCustomBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myOpenCustomBtn.Click += new System.EventHandler(this.onCustomTemplateBtn);
			
			// ListGrppe1
			listViewGroup1.Header = GALDELIO.Core.Utility.TranslationController.tr("LID_FormSelectProjectTemplate_ListGrppeRecent");
			listViewGroup1.Name = "ListGruppeRecent";
			
			// ListGrppe2
			listViewGroup2.Header = GALDELIO.Core.Utility.TranslationController.tr("LID_FormSelectProjectTemplate_ListGrppeBoard");
			listViewGroup2.Name = "ListGruppeBoard";
			
			// ListGrppe3
			listViewGroup3.Header = GALDELIO.Core.Utility.TranslationController.tr("LID_FormSelectProjectTemplate_ListGrppeLab");
			listViewGroup3.Name = "ListGruppeLab";
			
			// FormSelectProjectTemplate
			this.ClientSize = new System.Drawing.Size(804, 647);
			this.LocKey = "LID_FormSelectProjectTemplate_Title";
			this.MinimumSize = new System.Drawing.Size(648, 506);
			this.Name = "FormSelectProjectTemplate";
			this.Resizable = false;
			this.Text = "Task Manager";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

			this.myBaseMainPanel.ResumeLayout(false);
			this.myTableLayoutPanel.ResumeLayout(false);
			this.myTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cProPictureBox1)).EndInit();
			this.myTabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region public methods

		/// <summary>
		/// Basic constructor for <see cref="FormSelectProjectTemplate"/>.
		/// </summary>
		public FormSelectProjectTemplate()
		{
			this.InitializeComponent();
			// The close icon is hidden, so the form is left through its buttons or list clicks,
			// each of which sets a DialogResult.
			this.CaptionVisible = true;
			this.CloseIconVisible = false;
			this.PerformLayout();
		}

		/// <summary>
		/// Gets or sets the default template. This will be highlighted in the template data list.
		/// </summary>
		public string DefaultTemplate
		{
			get { return this.myDefaultTemplateKey; }
			set
			{
				this.myDefaultTemplateKey = value;
				// Every assignment re-runs the highlighting, so a key set before its template item
				// exists is not shown until the property is set again.
				this.updateDefaultItem();
			}
		}

		/// <summary>
		/// gets the latest selected template data.
		/// </summary>
		public string SelectedTemplate
		{
			get
			{
				string theTemplate = null;

				if (null == theTemplate)
				{
					// The key of the single selected template wins. With no selection, or with
					// more than one, the default key is used instead.
					if (1 == this.myDisplayListView.SelectedItems.Count)
					{
						theTemplate = (string)(this.myDisplayListView.SelectedItems[0] as TemplateListViewItem).myTemplateKey;
					}
					else
					{
						theTemplate = this.DefaultTemplate;
					}
				}
				// A custom template chosen through the file dialog overrides both the selection
				// and the default.
				if (! string.IsNullOrEmpty(this.myCustomTemplateName))
				{
					theTemplate = this.myCustomTemplateName;
				}
				return theTemplate;
			}
		}

		/// <summary>
		/// Adds a template item to the <see cref="myDisplayListView"/>.
		/// </summary>
		/// <param name="itemName">the name of the project template.</param>
		/// <param name="description">the description of the template.</param>
		/// <param name="imageIndex">the index of the associated image.</param>
		/// <param name="templateKeyName">the data key for the template project.</param>
		/// <param name="listViewGroup">the index of the list view group of the item.</param>
		public void AddTemplateItem(string itemName, string description, int imageIndex, string templateKeyName, int listViewGroup)
		{
			System.Windows.Forms.ListViewGroup theGroup = null;
			TemplateListViewItem theListViewItem = null;
			System.Windows.Forms.ListViewItem.ListViewSubItem theSubItem = null;

			// An out-of-range group index adds nothing and raises no error. For example, index 2
			// is dropped because the template list holds two groups.
			if ((listViewGroup >= 0) && (listViewGroup < this.myDisplayListView.Groups.Count))
			{
				theGroup = this.myDisplayListView.Groups[listViewGroup];
				theListViewItem = new TemplateListViewItem(itemName, templateKeyName, listViewGroup);
				theListViewItem.ImageIndex = imageIndex;
				// The description becomes the second column and uses the shared sub-item font.
				theSubItem = theListViewItem.SubItems.Add(description);
				theSubItem.Font = CoreStyleManager.ListViewFontSubItem;
				this.myDisplayListView.Items.Add(theListViewItem);
				// The group is assigned after the item is in the list, which puts the item into
				// that group.
				theListViewItem.Group = theGroup;
			}
		}

		/// <summary>
		/// Loads all recent projects and updates the <see cref="myProjectsListView"/>-
		/// </summary>
		public void AddRecentProjects()
		{
			System.Windows.Forms.TabPage theSelectPage = null;

			// Items already in the project list are kept; ClearTemplates removes them before a
			// refill.
			this.loadRecentFileList(out this.myRecentFiles);

			// create new items
			TemplateListViewItem theItem;
			System.Windows.Forms.ListViewGroup theRecentGroup;

			foreach (System.Collections.Generic.KeyValuePair<string, object> theRecentInfo in this.myRecentFiles)
			{
				// create new listview item
				theItem = new TemplateListViewItem(
				  Path.GetFileName(theRecentInfo.Value.ToString()), theRecentInfo.Key.ToString(), 0);
				theRecentGroup = this.myProjectsListView.Groups[theItem.myListViewGroup];
				this.myProjectsListView.Items.Add(theItem);
				// Setting the group puts the item into it (as the templates are grouped); adding it to the group's
				// items as well adds it to the list a second time under Mono, which refuses that.
				theItem.Group = theRecentGroup;
			}
			this.myProjectsListView.Refresh();

			// check wether there are recent projects
			theSelectPage = this.tabPage2;
			// The project tab opens when at least one recent file exists; otherwise the template
			// tab opens.
			if (System.Linq.Enumerable.Count(this.myRecentFiles) > 0)
			{
				theSelectPage = this.tabPage1;
			}
			// select page
			this.myTabControl.SelectedIndex = this.myTabControl.TabPages.IndexOf(theSelectPage);
			theSelectPage.Select();
			// Called here as well because selecting the tab by index may not raise the page's
			// Enter event.
			this.updateButtons();
		}

		/// <summary>
		/// Clears the template lists ...
		/// </summary>
		public void ClearTemplates()
		{
			this.myDisplayListView.Items.Clear();
			this.myProjectsListView.Items.Clear();
		}
		#endregion

		#region private methods

		/// <summary>
		/// Updates the visibility and the focus of the buttons, depending on the selected tab page.
		/// </summary>
		private void updateButtons()
		{
			// The template tab shows the custom-template button and the default checkbox, and the
			// project tab shows the default and open-project buttons. Exactly one of these two
			// sets is visible at a time.
			bool useSelectedItem = this.myTabControl.SelectedTab == this.tabPage2;

			this.myOpenCustomBtn.Visible = useSelectedItem;
			this.myLoadDefaultChk.Visible = useSelectedItem;
			this.myLoadDefaultChk.Enabled = useSelectedItem;
			this.myOpenDefaultBtn.Visible = !(useSelectedItem);
			this.myOpenProjectBtn.Visible = !(useSelectedItem);
			this.myTableLayoutPanel.PerformLayout();

			if (useSelectedItem)
			{
				this.myDisplayListView.Focus();
			}
			else
			{
				// The default button is enabled only when updateDefaultItem found a matching
				// template, so focus falls back to the open-project button otherwise.
				if (this.myOpenDefaultBtn.Enabled)
				{
					this.myOpenDefaultBtn.Focus();
				}
				else
				{
					this.myOpenProjectBtn.Focus();
				}
			}
		}

		/// <summary>
		/// Resize the project/template name column, which might occur after adding a new template or
		/// project. Keep in mind, that the smallest columndimension has one pixel as default, in case
		/// of empty columns.
		/// </summary>
		private void resizeColumns()
		{
			this.myProjectsListView.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
			// The column is first sized to its content and then raised to the minimum. For
			// example, content of 120 pixels gives 270, while 350 pixels stays 350.
			if (this.myColumnNameProjects.Width < this.myColumnNameWidth)
			{
				this.myColumnNameProjects.Width = this.myColumnNameWidth;
			}
			this.myDisplayListView.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
			if (this.myColumnName.Width < this.myColumnNameWidth)
			{
				this.myColumnName.Width = this.myColumnNameWidth;
			}
		}

		/// <summary>
		/// Restores the list of recently used files.
		/// </summary>
		/// <param name="theRecentFiles">returns the list of recent files as key/value pairs.</param>
		private void loadRecentFileList(out List<KeyValuePair<string, object>> theRecentFiles)
		{
			// The out parameter is filled by the preferences lookup below, so the field ends up
			// holding whatever that call returns.
			theRecentFiles = new List<KeyValuePair<string, object>>();

			// The files the open operation (6) keeps: the user's recent files group of that operation, where the
			// operation tracker writes them and the File menu reads them.
			string theKind = System.Enum.GetName(typeof(ParameterScope), ParameterScope.UserOnly);
			// The recent-files group name is built from the preferences format string and section
			// with the operation number.
			string theGroup = string.Format(PreferencesController.PCB_FILE_BASE_SPACE, PreferencesController.PCB_FILE_SECTION, 6);

			UILogicController.PreferencesController.GetKeyValuePairs( ( theKind ), ( theGroup ), out theRecentFiles );
		}

		/// <summary>
		/// Updates the defaultselection items.
		/// </summary>
		private void updateDefaultItem()
		{
			System.Windows.Forms.ListViewItem defaultObject = null;

			// The fallback is written through the property setter, which calls this method again
			// with the now non-null key. The loop below therefore runs in both calls.
			if (this.DefaultTemplate == null)
			{
				this.DefaultTemplate = string.Format(
				  GALDELIO.Core.UI.Common.CoreResources.Pictures.ProductCode, @"DK5_IoTxS25DC5x7Z59_uSd8YRE25dJ5opR2Nb94", 0);
			}
			this.myDisplayListView.BeginUpdate();
			// Every item must be a TemplateListViewItem, since the cast result is dereferenced. If
			// several items share the default key, the last one is highlighted and earlier matches
			// are left as they were.
			foreach (System.Windows.Forms.ListViewItem theItem in this.myDisplayListView.Items)
			{
				if ((string)(theItem as TemplateListViewItem).myTemplateKey == this.DefaultTemplate)
				{
					defaultObject = theItem;
				}
				else
				{
					theItem.Focused = false;
					theItem.Selected = false;
					// A new regular font is created only for bold items, which clears any earlier
					// default highlight.
					if (theItem.Font.Bold)
					{
						theItem.Font = new System.Drawing.Font(theItem.Font, System.Drawing.FontStyle.Regular);
					}
				}
			}
			if (defaultObject != null)
			{
				// The matching item is bolded, underlined, selected and focused. This match also
				// decides whether the default-template button can be used.
				defaultObject.Font = new System.Drawing.Font(defaultObject.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
				defaultObject.Selected = true;
				defaultObject.Focused = true;
				this.myOpenDefaultBtn.Enabled = true;
			}
			else
			{
				this.myOpenDefaultBtn.Enabled = false;
			}
			// Pairs with BeginUpdate so the list repaints once after all font and selection
			// changes.
			this.myDisplayListView.EndUpdate();
		}

		/// <summary>
		/// Performs an update of the button startes <see cref="myOpenProjectBtn"/> and
		/// <see cref="myOpenDefaultBtn"/> depening on the selected tab page.
		/// </summary>
		/// <param name="theSender">The tabpage selected.</param>
		/// <param name="theArgs">the envents arguments.</param>
		private void onProjectTab(object theSender, System.EventArgs theArgs)
		{
			this.updateButtons();
		}

		/// <summary>
		/// Performs an update of the button startes <see cref="myOpenProjectBtn"/> and
		/// <see cref="myOpenDefaultBtn"/> depening on the selected tab page.
		/// </summary>
		/// <param name="theSender">The tabpage selected.</param>
		/// <param name="theArgs">the envents arguments.</param>
		private void onTemplateTab(object theSender, System.EventArgs theArgs)
		{
			this.updateButtons();
		}

		/// <summary>
		/// Starts the operation for opening a project.
		/// </summary>
		/// <param name="sender">the sender object.</param>
		/// <param name="e">the arguments.</param>
		private void onOpenProject(object sender, System.EventArgs e)
		{
			// Any running operation is aborted before the load operation is started with this form as its
			// argument. If that operation ends canceled, the dialog closes with Cancel.
			UILogicController.OperationStack.CurrentOperation.Abort();
			// The status is checked right after StartOperation returns. Any other status leaves
			// the form open.
			UILogicController.OperationStack.StartOperation((int)OperationID.Load, this);
			if (UILogicController.OperationStack.CurrentOperation.ExecutionStatus == ExecutionStatus.Canceled)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Closes the form for creating a project from the default template.
		/// </summary>
		/// <param name="theSender">the button.</param>
		/// <param name="theArgs">the envents arguments.</param>
		private void onDefaultTemplate(object theSender, System.EventArgs theArgs)
		{
			// The caller then reads SelectedTemplate, which gives the single selected item's key
			// or the default key.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Starts the file selection dialog to select a custom template.
		/// </summary>
		/// <param name="sender">the sender object.</param>
		/// <param name="e">the arguments.</param>
		private void onCustomTemplateBtn(object sender, System.EventArgs e)
		{
			GALDELIO.Core.OCC.Common.FileDialogEx theDialog = new GALDELIO.Core.OCC.Common.FileDialogEx();
			theDialog.RestoreDirectory = true;
			theDialog.IsOpenFileDialog = true;
			theDialog.InitialDirectory = OperationDocument.DataDirectory;
			theDialog.Filter = OperationDocument.FileFilter;
			theDialog.FilterIndex = 0;
			// Closing the file dialog without a file leaves this form open and unchanged.
			if (theDialog.ShowDialog(this))
			{
				string FileName = theDialog.FileName;
				// The name returned here is stored in myCustomTemplateName, so SelectedTemplate
				// returns it instead of any list selection.
				UILogicController.Instance.AddCustomTemplate(FileName, out this.myCustomTemplateName);
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Closes the form. In forced mode the result is <see cref="DialogResult.Abort"/>, otherwise
		/// <see cref="DialogResult.Cancel"/>.
		/// </summary>
		/// <param name="sender">the element, which has to be closed.</param>
		/// <param name="e">the arguments.</param>
		private void onCloseAplication(object sender, System.EventArgs e)
		{
			// Forced mode yields Abort, which the caller can treat as leaving the application.
			// Otherwise the form closes with Cancel.
			if (this.myForce)
			{
				this.Close();
				this.DialogResult = DialogResult.Abort;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		/// <summary>
		/// Opens the recent project of the clicked list view item.
		/// </summary>
		/// <param name="theSender">the listview.</param>
		/// <param name="theArgs">the arguments.</param>
		private void onProjectViewClicked(object theSender, System.Windows.Forms.MouseEventArgs theArgs)
		{
			System.Windows.Forms.ListViewItem theSelectedItem =
			  this.myProjectsListView.GetItemAt(theArgs.X, theArgs.Y);
			string theProjectFile = null;
			bool aValidProject = false;

			if (theSelectedItem != null)
			{
				theProjectFile = null;
				// Items are matched by file name alone. If two recent paths share a file name, the
				// last one in the list is used.
				foreach (System.Collections.Generic.KeyValuePair<string, object> theRecentInfo in this.myRecentFiles)
				{
					if (theSelectedItem.Text == Path.GetFileName(theRecentInfo.Value.ToString()))
					{
						theProjectFile = theRecentInfo.Value.ToString();
					}
				}

				aValidProject = File.Exists(theProjectFile);

				// A missing project is reported, then removed from the list view and from the
				// stored recent files of the load operation, so it does not reappear.
				if (! aValidProject)
				{
					string theMessage = TranslationController.format("LID_FormSelectProjectTemplate_LibProjectNotExists", this, new object[]
					{
						theProjectFile.ToString()
					});

					CProMessageBox.ShowDialog(TranslationController.tr("LID_FormSelectProjectTemplate_LibCaptionProjectNotExists", this), theMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					theSelectedItem.Remove();
					UILogicController.OperationTracker.RemoveRecentFile((int)OperationID.Load, theProjectFile.ToString(), UILogicController.PreferencesController);
				}
				else
				{
					// The form closes first and then a load of the chosen path starts. The Cancel
					// result tells the caller not to create a project from a template.
					this.Close();

					// Load recent project
					UILogicController.OperationStack.CurrentOperation.Abort();
					UILogicController.OperationStack.StartOperation((int)OperationID.Load, theProjectFile);
					this.DialogResult = DialogResult.Cancel;
				}
			}
		}

		/// <summary>
		/// Wrapper method for getting the right project template.
		/// </summary>
		/// <param name="theSender">the listview.</param>
		/// <param name="theArgs">the arguments.</param>
		private void onTemplateViewClicked(object theSender, System.Windows.Forms.MouseEventArgs theArgs)
		{
			// Clicks outside an item return null and are ignored.
			FormSelectProjectTemplate.TemplateListViewItem theSelectedItem =
			  this.myDisplayListView.GetItemAt(theArgs.X, theArgs.Y) as FormSelectProjectTemplate.TemplateListViewItem;

			if (null != theSelectedItem)
			{
				// With the checkbox ticked, the clicked template becomes the new default before
				// the form closes with OK.
				if (this.myLoadDefaultChk.Checked)
				{
					this.DefaultTemplate = (string)theSelectedItem.myTemplateKey;
					this.updateDefaultItem();
				}
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Resets the lists and the selection values of the form.
		/// </summary>
		/// <param name="isForce">false, if the close button shall cancel the selection instead of closing the application.</param>
		internal void ClearInitValues(bool isForce)
		{
			this.ClearTemplates();
			// Each reset unticks the checkbox, sets the close mode and clears any earlier custom
			// template so SelectedTemplate falls back to the list.
			this.myLoadDefaultChk.Checked = false;
			this.myForce = isForce;
			this.myCustomTemplateName = string.Empty;
			if (!isForce)
			{
				// In non-forced mode the close button is relabelled and localised as a cancel
				// button.
				this.myCloseAppBtn.Text = TranslationController.tr("LID_FormSelectProjectTemplate_ButtonCancel");
				this.myCloseAppBtn.LocKey = "LID_FormSelectProjectTemplate_ButtonCancel";
				this.myCloseAppBtn.LocalizeObject(this);
			}
		}

		/// <summary>
		/// Raise the <see cref="E:System.Windows.Forms.Control.VisibleChanged"/> event.
		/// </summary>
		/// <param name="theEventArguments">The event-data <see cref="EventArgs"/> for <see cref="E:System.Windows.Forms.Control.VisibleChanged"/> event.</param>
		protected override void OnVisibleChanged(System.EventArgs theEventArguments)
		{
			base.OnVisibleChanged(theEventArguments);
			if (this.Visible)
			{
				// Columns are resized each time the form is shown, after the caller has filled the
				// lists.
				this.resizeColumns();
				if (UILogicController.MainFrame != null)
				{
					System.Drawing.Point mainLoc = UILogicController.MainFrame.Location;
					System.Drawing.Size mainsize = UILogicController.MainFrame.Size;
					// The form is centred on the main window. For example, a main window at (100,
					// 50) with size 1200×800 has centre (700, 450), and an 804×647 form is placed
					// at (298, 127).
					System.Drawing.Point pos = new System.Drawing.Point(mainLoc.X + mainsize.Width / 2, mainLoc.Y + mainsize.Height / 2);

					pos.X = pos.X - this.Size.Width / 2;
					pos.Y = pos.Y - this.Size.Height / 2;
					this.Location = pos;
				}
			}
		}
		#endregion

		/// <summary>
		/// Local helper class for displaying list view items.
		/// </summary>
		partial class TemplateListViewItem : System.Windows.Forms.ListViewItem
    {
      public object myTemplateKey;
      public int myListViewGroup;

      public TemplateListViewItem(string theText, object theTemplateKey, int theListViewGroup)
        : base(theText)
      {
        myTemplateKey = theTemplateKey;
        myListViewGroup = theListViewGroup;
      }
		}

		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myWizardBtn;

		/// <summary>
		/// The icon of the new-document wizard; setting it offers the wizard as a button.
		/// </summary>
		public System.Drawing.Icon WizardIcon
		{
			get { return this.Icon; }
			set
			{
				if (this.myWizardBtn == null)
				{
					// The button is created once, on the first assignment, and added to the table
					// layout without a cell position, so the layout places it in the next free
					// cell.
					this.myWizardBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton { Name = "myWizardBtn", Text = "WIZARD", Size = new System.Drawing.Size(160, 29) };
					// A wizard click closes with OK and sets IsWizardRequested, which the caller
					// checks before reading SelectedTemplate.
					this.myWizardBtn.Click += (theSender, theArgs) => { this.IsWizardRequested = true; this.DialogResult = DialogResult.OK; this.Close(); };
					this.myTableLayoutPanel.Controls.Add(this.myWizardBtn);
				}
				// A null icon clears the button image but leaves the button in place. Note that
				// the getter returns the form's own Icon, not this image.
				this.myWizardBtn.Image = value == null ? null : value.ToBitmap();
			}
		}

		/// <summary>
		/// Whether the dialog was closed to start the new-document wizard.
		/// </summary>
		public bool IsWizardRequested { get; private set; }

		/// <summary>
		/// The file of the new document. The form asks for none, so the document stays unnamed until
		/// it is saved (the selected template's own file is never the new document's).
		/// </summary>
		public string FileName
		{
			// Always null, so the new document has no file name until it is saved.
			get { return null; }
		}

		/// <summary>
		/// Whether the close button cancels the selection instead of closing the application.
		/// </summary>
		public bool EnableCancelButton
		{
			get { return !this.myForce; }
			// Setting this also clears IsWizardRequested, so a wizard request from an earlier
			// showing does not carry over.
			set { this.myForce = !value; this.IsWizardRequested = false; }
		}
	}
}
