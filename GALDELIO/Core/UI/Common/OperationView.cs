using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Designer;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// The base class for all Operation View forms used in the new UI. Provides a ready to use view with progress bar; button panel with accept, cancel and apply buttons. Additional buttons can easily be added by placing them onto the inherited operationview and by choosing different layout with various options available through the designer.
	/// </summary>
	public class OperationView : CProFormProgressive, IOperationView
	{
		protected System.Windows.Forms.Panel myMainPanel;
		protected System.Windows.Forms.Panel myUserBtnPanel;
		protected CProButton myOkBtn;
		protected CProButton myCancelBtn;
		protected CProButton myApplyBtn;
		protected CProButton myCloseBtn;

		protected System.Windows.Forms.TableLayoutPanel myDialogButtonsLayout;

		public event System.EventHandler OkPressed;
		public event System.EventHandler CancelPressed;
		public event System.EventHandler ClosePressed;
		public event System.EventHandler ApplyPressed;

		/// <summary>
		/// Defaults to Dark, while the buttons start with the Light theme until VisualTheme is
		/// assigned.
		/// </summary>
		private CoreResources.StyleTheme myVisualTheme = CoreResources.StyleTheme.Dark;

		/// <summary>
		/// Holds the dialog button names as one string; buttons are selected by substring match on
		/// the DialogButtons names.
		/// </summary>
		private string myButtons = String.Empty;
		private Orientation myButtonsLocation = Orientation.Vertical;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		protected OperationView()
			: base()
		{
			InitializeComponent();

			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(onFormClosing);

			this.CloserPressed += new System.EventHandler<System.EventArgs>(onCloserPressed);
		}


		protected void onCloserPressed(object theSender, System.EventArgs theArgs)
		{
			// The title-bar closer maps to Close when that button is configured, otherwise to
			// Cancel; with neither configured the press raises no event.
			if (hasButton(DialogButtons.Close) == true)
			{
				this.onClosePressed(this, theArgs);
			}
			else if (hasButton(DialogButtons.Cancel) == true)
			{
				this.onCancelPressed(this, theArgs);

			}
		}

		/// <summary>
		/// Use this function to disable the close (x) function of a dialog
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		private void onFormClosing(object theSender, System.Windows.Forms.FormClosingEventArgs theArgs)
		{
			// disable close function
			if (theArgs.CloseReason == CloseReason.UserClosing && !this.Modal)
			{
				// the user has clicked the close (x) window button
				theArgs.Cancel = true;
				// use the close handling instead
				this.onClosePressed(this, new EventArgs());
			}
		}

		protected override void OnVisibleChanged(EventArgs theArgs)
		{
			if (this.Visible)
			{
				// Focus is taken off Cancel or Close when the form becomes visible, so a default
				// focus on them cannot trigger a dismissing button by accident.
				if (this.ActiveControl == myCancelBtn)
				{
					this.ActiveControl = null;
				}
				else if (this.ActiveControl == myCloseBtn)
				{
					this.ActiveControl = null;
				}
			}

			base.OnVisibleChanged(theArgs);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char key = e.KeyChar;

			// enter key
			if (key == (char)Keys.Return)
			{
				// Enter prefers Ok over Apply, matching the AcceptButton choice in updateButtons;
				// Handled is set so the base key handling does not see the key a second time.
				if (hasButton(DialogButtons.Ok) == true)
				{
					e.Handled = true;
					this.onOkPressed(this, System.EventArgs.Empty);
				}
				else if (hasButton(DialogButtons.Apply) == true)
				{
					e.Handled = true;
					this.onApplyPressed(this, System.EventArgs.Empty);
				}
			}

			// Only unhandled keys reach the base class, so a configured Enter press is consumed
			// here.
			if (e.Handled == false)
			{
				base.OnKeyPress(e);
			}
		}

		#region public getters and setters

		/// <summary>
		/// The current vsiaulThemne for the operation
		/// </summary>
		[Category("Appearance")]
		[Description("Change the Appereance of this Form.")]
		public CoreResources.StyleTheme VisualTheme
		{
			get { return myVisualTheme; }
			set
			{
				// Sets the form background and all four dialog buttons to the theme; controls
				// added by derived views are not updated here.
				this.myVisualTheme = value;

				// set the form and control colors
				this.BackColor = CProStyleManager.BackColorTheme(value);

				myOkBtn.VisualTheme = value;
				myCancelBtn.VisualTheme = value;
				myApplyBtn.VisualTheme = value;
				myCloseBtn.VisualTheme = value;
			}
		}

		#endregion

		#region public functions

		/// <summary>
		/// Virtual function used to set the operationview active. Can be used to register encoders etc...
		/// </summary>
		public virtual void ActivateView()
		{
			this.enableView(true);
			this.Focus();

		}

		/// <summary>
		/// Virtual function used to deactivate the operationview. Can be used to free encoders etc..
		/// </summary>
		public virtual void DeactivateView()
		{
			this.enableView(false);
		}

		private void enableView(bool theState)
		{
			// The form itself is switched after its children; ActivateView then needs the form
			// enabled before Focus can take effect.
			this.enableControls(this.Controls, theState);

			// little hack
			this.Enabled = theState;
		}

		/// <summary>
		/// Recurses into children before disabling each parent, so every nested control gets the
		/// same Enabled state, not only the top level.
		/// </summary>
		private void enableControls(Control.ControlCollection theControls, bool theState)
		{
			foreach (Control myControl in theControls)
			{
				if (myControl.Controls != null && myControl.Controls.Count > 0)
				{
					this.enableControls(myControl.Controls, theState);
				}

				myControl.Enabled = theState;
			}
		}

		/// <summary>
		/// Shows the OperationView to the user.
		/// Use this function to display the OperationView and get the result of the dialog request from the operation.
		/// </summary>
		/// <returns>DialogResult of the dialog. Indicates the users interaction with the OperationView.</returns>
		/// <param name="theParentForm">The parent form reference for displaying the OperationView.</param>
		public virtual void ShowView(IWin32Window theParentForm)
		{
			this.Show(theParentForm);
		}

		/// <summary>
		/// Shows the OperationView to the user.
		/// Use this function to display the OperationView and get the result of the dialog request from the operation.
		/// </summary>
		/// <returns>DialogResult of the dialog. Indicates the users interaction with the OperationView.</returns>
		/// <param name="theParentForm">The parent form reference for displaying the OperationView.</param>
		public virtual DialogResult ShowModalView(IWin32Window theParentForm)
		{
			return this.ShowDialog(theParentForm);
		}

		/// <summary>
		/// Hides the OperationView and stops the operation. Called from the OperationViewControler and results in ending the operation.
		/// In most cases only the actions common to all OperationViews have to be done in this operation. Therefore this function will handle
		/// the part of stopping.
		/// </summary>
		public virtual void HideView()
		{
			// Pending window messages are processed before hiding so queued input and painting are
			// handled while the view is still shown.
			Application.DoEvents();

			this.Hide();
		}

		/// <summary>
		/// Puts the OperationView into a defined starting state.
		/// The function is called when the inherited OperationView should be reseted to the outset after being displayed the first time. Reseting to the outset means initialozaing to its very first state when the OperationView was shown. For displaying an operation the first time reset() is always called before.
		/// </summary>
		public virtual void Reset()
		{
			// Resetting re-enables the whole view and gives it focus; derived views add their own
			// state reset on top.
			this.ActivateView();
		}

		#endregion

		#region protected event handler

		protected virtual void onOkPressed(object theSender, System.EventArgs theArgs)
		{
			// Each event is raised with this form as sender and fresh EventArgs, whatever sender
			// and arguments the caller passed in.
			if (this.OkPressed != null)
			{
				this.OkPressed(this, new System.EventArgs());
			}
		}

		protected virtual void onCancelPressed(object theSender, System.EventArgs theArgs)
		{
			if (this.CancelPressed != null)
			{
				this.CancelPressed(this, new System.EventArgs());
			}
		}

		protected virtual void onClosePressed(object theSender, System.EventArgs theArgs)
		{
			if (this.ClosePressed != null)
			{
				this.ClosePressed(this, new System.EventArgs());
			}
		}

		protected virtual void onApplyPressed(object theSender, System.EventArgs theArgs)
		{
			if (this.ApplyPressed != null)
			{
				this.ApplyPressed(this, new System.EventArgs());
			}
		}

		#endregion

		#region designer UI

		#region ButtonsLocation

		public enum ButtonsLocation : int
		{
			TopRight,
			BottonRight
		}
		#endregion

		#region display dialog buttons

		#region parent buttons

		[Category("Window Style")]
		[Description("Defines which dialog buttons should be inherited from parent form.")]
		[Editor(typeof(OperationView.UserControlsDropDownEditor), typeof(UITypeEditor))]
		public string ShowDialogButtons
		{
			get { return myButtons; }
			set
			{
				myButtons = value;
				updateButtons();
			}
		}

		/// <summary>
		/// Designer drop-down editor that lets the dialog button selection be picked from a
		/// checklist instead of typed.
		/// </summary>
		public class UserControlsDropDownEditor : UITypeEditor
		{
			#region Private Members

			private CProUsersDialogButtons	aCheckedCntr	= null;

			#endregion

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				IWindowsFormsEditorService edSvc = null;
				string selectedString;

				// The drop-down is shown only when the designer supplies an editor service;
				// otherwise the value is passed on unchanged.
				if ((context != null) && (provider != null))
				{
					edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				}
				if (edSvc != null)
				{
					selectedString = (string)value;
					// The one checklist control is reused for every edit, so its checked state is
					// loaded from the current value before opening.
					this.aCheckedCntr.CheckedDialogButtons = selectedString;
					// The editor service is handed to the checklist through Tag so the checklist
					// can use it.
					this.aCheckedCntr.Tag = edSvc;
					edSvc.DropDownControl(this.aCheckedCntr);
					value = this.aCheckedCntr.CheckedDialogButtons;
				}

				return base.EditValue(context, provider, value);
			}

			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				if (context != null)
				{
					return UITypeEditorEditStyle.DropDown;
				}
				return base.GetEditStyle(context);
			}

			public UserControlsDropDownEditor()
				: base()
			{
				this.aCheckedCntr = new CProUsersDialogButtons();
			}
		}

		#endregion

		#region buttons location

		/// <summary>
		/// Restricts the designer to the two ButtonsLocation names; exclusive values mean free text
		/// is rejected.
		/// </summary>
		public class ButtonsLocationConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
			{
				object[] values = new object[2];

				values[0] = ButtonsLocation.TopRight.ToString();
				values[1] = ButtonsLocation.BottonRight.ToString();

				return new StandardValuesCollection(values);
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
			{
				return true;
			}
		}

		[Category("Window Style")]
		[Description("Defines the position of dialog buttons. Is not implemented.")]
		public Orientation MainButtonsLocation
		{
			get { return myButtonsLocation; }
			set
			{
				// Does nothing unless the user button panel sits directly inside a
				// TableLayoutPanel; in that case the stored location also stays unchanged.
				TableLayoutPanel userButtonsLayoutPanel = this.myUserBtnPanel.Parent as TableLayoutPanel;

				if (userButtonsLayoutPanel != null)
				{
					userButtonsLayoutPanel.SuspendLayout();
					// Both panels are removed and re-added so their cells can be reassigned;
					// layout is suspended meanwhile to avoid an intermediate arrangement being
					// drawn.
					userButtonsLayoutPanel.Controls.Remove(myDialogButtonsLayout);
					userButtonsLayoutPanel.Controls.Remove(myUserBtnPanel);

					myButtonsLocation = value;

					// Horizontal and Vertical currently place the panels in the same cells, so the
					// setting changes no layout.
					switch (this.myButtonsLocation)
					{
						case Orientation.Horizontal:
							{
								userButtonsLayoutPanel.Controls.Add(this.myDialogButtonsLayout, 1, 1);
								userButtonsLayoutPanel.Controls.Add(myUserBtnPanel, 0, 1);
							} break;

						case Orientation.Vertical:
							{
								userButtonsLayoutPanel.Controls.Add(this.myDialogButtonsLayout, 1, 1);
								userButtonsLayoutPanel.Controls.Add(myUserBtnPanel, 0, 1);
							} break;
					}

					userButtonsLayoutPanel.ResumeLayout(true);
				}
			}
		}
		#endregion

		private bool hasButton(DialogButtons theButton)
		{
			return myButtons.IndexOf(theButton.ToString(), StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private void updateButtons()
		{
			this.SuspendLayout();

			// check if the buttons is defined at all
			if (String.IsNullOrEmpty(this.myButtons) == false)
			{
				// Matching is a substring test on the configured text, whatever its case ("OK;Cancel;",
				// "Ok Cancel"), so any string containing a button name shows that button; an empty or
				// null string leaves visibility and accept/cancel buttons unchanged.
				this.myOkBtn.Visible = hasButton(DialogButtons.Ok);
				this.myCancelBtn.Visible = hasButton(DialogButtons.Cancel);
				this.myApplyBtn.Visible = hasButton(DialogButtons.Apply);
				this.myCloseBtn.Visible = hasButton(DialogButtons.Close);

				if (hasButton(DialogButtons.Ok) == true)
				{
					this.AcceptButton = myOkBtn;
				}
				else if (hasButton(DialogButtons.Apply) == true)
				{
					this.AcceptButton = myApplyBtn;
				}
				else
				{
					this.AcceptButton = null;
				}

				if (hasButton(DialogButtons.Cancel) == true)
				{
					this.CancelButton = myCancelBtn;
				}
				else if (hasButton(DialogButtons.Close) == true)
				{
					this.CancelButton = myCloseBtn;
				}
				else
				{
					this.CancelButton = null;
				}

				// When neither Ok nor Apply is configured, Close becomes the accept button and is
				// drawn as the primary button, so Enter still has a target.
				if (this.AcceptButton != null)
				{
					this.myCloseBtn.PrimaryButton = false;
				}
				else
				{
					// dialog has no accept button
					this.AcceptButton = myCloseBtn;
					this.myCloseBtn.PrimaryButton = true;
				}
			}

			this.ResumeLayout();
		}

		#endregion
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.myMainPanel = new System.Windows.Forms.Panel();
			this.myDialogButtonsLayout = new System.Windows.Forms.TableLayoutPanel();
			this.myUserBtnPanel = new System.Windows.Forms.Panel();
			this.myApplyBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myOkBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myCloseBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.myCancelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			System.Windows.Forms.TableLayoutPanel mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.myBaseMainPanel.SuspendLayout();
			mainLayoutPanel.SuspendLayout();
			this.myDialogButtonsLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add(mainLayoutPanel);
			this.myBaseMainPanel.Size = new System.Drawing.Size(759, 445);
			// 
			// mainLayoutPanel
			// 
			mainLayoutPanel.AutoSize = true;
			mainLayoutPanel.ColumnCount = 3;
			mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			mainLayoutPanel.Controls.Add(this.myMainPanel, 0, 0);
			mainLayoutPanel.Controls.Add(this.myDialogButtonsLayout, 2, 1);
			mainLayoutPanel.Controls.Add(this.myUserBtnPanel, 0, 1);
			mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			mainLayoutPanel.Location = new System.Drawing.Point(0, 26);
			mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			mainLayoutPanel.Name = "mainLayoutPanel";
			mainLayoutPanel.RowCount = 2;
			mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			mainLayoutPanel.Size = new System.Drawing.Size(754, 419);
			mainLayoutPanel.TabIndex = 5;
			// 
			// myMainPanel
			//
			this.myMainPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.myMainPanel.Location = new System.Drawing.Point(0, 0);
			this.myMainPanel.Margin = new System.Windows.Forms.Padding(0);
			this.myMainPanel.Name = "myMainPanel";
			this.myMainPanel.Size = new System.Drawing.Size(754, 380);
			this.myMainPanel.BackColor = Color.Transparent;
			mainLayoutPanel.SetColumnSpan(this.myMainPanel, 4);
			this.myMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMainPanel.TabIndex = 4;
			this.myMainPanel.AutoSize = true;
            // 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.myUserBtnPanel.Location = new System.Drawing.Point(0, 380);
			this.myUserBtnPanel.Margin = new System.Windows.Forms.Padding(0);
			this.myUserBtnPanel.Name = "myUserBtnPanel";
			this.myUserBtnPanel.Size = new System.Drawing.Size(1, 39);
			this.myUserBtnPanel.BackColor = Color.Transparent;
			this.myUserBtnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myUserBtnPanel.TabIndex = 0;
			this.myUserBtnPanel.AutoSize = true;
			// 
			// myDialogButtonsLayout
			// 
			this.myDialogButtonsLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.myDialogButtonsLayout.ColumnCount = 5;
			this.myDialogButtonsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myDialogButtonsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myDialogButtonsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myDialogButtonsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.myDialogButtonsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.myDialogButtonsLayout.Controls.Add(this.myCloseBtn, 3, 0);
			this.myDialogButtonsLayout.Controls.Add(this.myOkBtn, 0, 0);
			this.myDialogButtonsLayout.Controls.Add(this.myCancelBtn, 2, 0);
			this.myDialogButtonsLayout.Controls.Add(this.myApplyBtn, 1, 0);
			this.myDialogButtonsLayout.Location = new System.Drawing.Point(72, 380);
			this.myDialogButtonsLayout.Margin = new System.Windows.Forms.Padding(0);
			this.myDialogButtonsLayout.Name = "myDialogButtonsLayout";
			this.myDialogButtonsLayout.RowCount = 2;
			this.myDialogButtonsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.myDialogButtonsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.myDialogButtonsLayout.Size = new System.Drawing.Size(736, 39);
			this.myDialogButtonsLayout.TabIndex = 6;
			this.myDialogButtonsLayout.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.myDialogButtonsLayout.AutoSize = true;
			// 
			// myApplyBtn
			// 
			this.myApplyBtn.BackColor = System.Drawing.Color.Transparent;
			this.myApplyBtn.PrimaryButton = false;
			this.myApplyBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myApplyBtn.FillColor = System.Drawing.Color.White;
			this.myApplyBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myApplyBtn.ForeColor = System.Drawing.Color.Black;
			this.myApplyBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.myApplyBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myApplyBtn.IsLocalizable = true;
			this.myApplyBtn.LocKey = "CoreUICommon.General.Apply";
			this.myApplyBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myApplyBtn.SizePolicy = CProButtonStdWidth.Fixed;
			this.myApplyBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myApplyBtn.UseVisualStyleBackColor = false;
			this.myApplyBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
			this.myApplyBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myApplyBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myApplyBtn.Location = new System.Drawing.Point(196, 5);
			this.myApplyBtn.Name = "myApplyBtn";
			this.myApplyBtn.Size = new System.Drawing.Size(160, 29);
			this.myApplyBtn.TabIndex = 2;
			this.myApplyBtn.Click += new System.EventHandler(this.onApplyPressed);
			// 
			// myOkBtn
			// 
			this.myOkBtn.BackColor = System.Drawing.Color.Transparent;
			this.myOkBtn.PrimaryButton = true;
			this.myOkBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myOkBtn.FillColor = System.Drawing.Color.White;
			this.myOkBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myOkBtn.ForeColor = System.Drawing.Color.White;
			this.myOkBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
			this.myOkBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
			this.myOkBtn.IsLocalizable = true;
			this.myOkBtn.LocKey = "CoreUICommon.General.Ok";
			this.myOkBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myOkBtn.SizePolicy = CProButtonStdWidth.Fixed;
			this.myOkBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myOkBtn.UseVisualStyleBackColor = false;
			this.myOkBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
			this.myOkBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myOkBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myOkBtn.Location = new System.Drawing.Point(12, 5);
			this.myOkBtn.Name = "myOkBtn";
			this.myOkBtn.Size = new System.Drawing.Size(160, 29);
			this.myOkBtn.TabIndex = 0;
			this.myOkBtn.Click += new System.EventHandler(this.onOkPressed);
			// 
			// myCloseBtn
			// 
			this.myCloseBtn.BackColor = System.Drawing.Color.Transparent;
			this.myCloseBtn.PrimaryButton = false;
			this.myCloseBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myCloseBtn.FillColor = System.Drawing.Color.White;
			this.myCloseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myCloseBtn.ForeColor = System.Drawing.Color.Black;
			this.myCloseBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.myCloseBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myCloseBtn.IsLocalizable = true;
			this.myCloseBtn.LocKey = "CoreUICommon.General.Close";
			this.myCloseBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myCloseBtn.SizePolicy = CProButtonStdWidth.Fixed;
			this.myCloseBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myCloseBtn.UseVisualStyleBackColor = false;
			this.myCloseBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
			this.myCloseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myCloseBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myCloseBtn.Location = new System.Drawing.Point(564, 5);
			this.myCloseBtn.Name = "myCloseBtn";
			this.myCloseBtn.Size = new System.Drawing.Size(160, 29);
			this.myCloseBtn.TabIndex = 3;
			this.myCloseBtn.Click += new System.EventHandler(this.onClosePressed);
			// 
			// myCancelBtn
			// 
			this.myCancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.myCancelBtn.PrimaryButton = false;
			this.myCancelBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
			this.myCancelBtn.FillColor = System.Drawing.Color.White;
			this.myCancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.myCancelBtn.ForeColor = System.Drawing.Color.Black;
			this.myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
			this.myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
			this.myCancelBtn.IsLocalizable = true;
			this.myCancelBtn.LocKey = "CoreUICommon.General.Cancel";
			this.myCancelBtn.Padding = new System.Windows.Forms.Padding(1);
			this.myCancelBtn.SizePolicy = CProButtonStdWidth.Fixed;
			this.myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myCancelBtn.UseVisualStyleBackColor = false;
			this.myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
			this.myCancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.myCancelBtn.Location = new System.Drawing.Point(380, 5);
			this.myCancelBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
			this.myCancelBtn.Name = "myCancelBtn";
			this.myCancelBtn.Size = new System.Drawing.Size(160, 29);
			this.myCancelBtn.TabIndex = 1;
			this.myCancelBtn.Click += new System.EventHandler(this.onCancelPressed);
			// 
			// OperationView
			// 
			this.ClientSize = new System.Drawing.Size(765, 455);
			this.Name = "OperationView";
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

			this.myBaseMainPanel.ResumeLayout(false);
			this.myBaseMainPanel.PerformLayout();
			mainLayoutPanel.ResumeLayout(false);
			mainLayoutPanel.PerformLayout();
			this.myDialogButtonsLayout.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Whether the view's texts are sized to fit; a setting the derived views set.
		/// </summary>
		public bool AutoSizeText { get; set; }

		/// <summary>
		/// Whether the view offers finding and centering (a fiducial); views that have the command show it accordingly.
		/// </summary>
		public bool FindAndCenterVisible { get; set; }

		#region Texts the derived views' designers set
		/// <summary>The view's title: its caption.</summary>
		public string Title { get { return Text; } set { Text = value; } }
		/// <summary>A short description of what the view does.</summary>
		public string Description { get; set; }
		/// <summary>The help topic of the view.</summary>
		public string HelpKeyword { get; set; }
		#endregion
	}
}
