using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
	/// <summary>
	/// this is a base class for the GALDELIOWizard
	/// it provides elements general to the wizard
	/// reimplemented are some default methods for a resizable window
	/// panels for the Logo as well as the main wizard panel are provided
	/// it also provides a set of message boxes
	/// </summary>
	public class FormWizardWindow : CProBaseForm
	{
		/// <summary>
		/// Panel for the Logo
		/// </summary>
		protected System.Windows.Forms.PictureBox Logo;

		/// <summary>
		/// Message Box for various messages
		/// </summary>
		private CProMessageBox myMessageBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The Main Panel where all other Panels are drawn
		/// </summary>
		protected System.Windows.Forms.Panel myMainWizardPanel;

		#region constructor

		/// <summary>
		/// creates a new GALDELIOWizardWindow
		/// is initializes the Components from design
		/// and preloads the standard messageboxes
		/// </summary>
		public FormWizardWindow()
		{
			// Required for Methods InitializeComponent
			this.InitializeComponent();
				
			// One shared box serves both ShowMessage overloads, so each call must set header,
			// info, icon, buttons and texts again to clear what the last call left.
			myMessageBox = new CProMessageBox();
		}
		#endregion


		#region Methodes
		#region messages
		/// <summary>
		/// Display a message with one button
		/// </summary>
		/// <param name="theHeadLine">Zeile oben groß</param>
		/// <param name="theInfo">Zeile unten klein</param>
		/// <param name="theButtonText">text des Buttons</param>
		/// <returns>int 1 is first button</returns>
		public int ShowMessage(string theHeadLine, string theInfo, string theButtonText)
		{
			
			myMessageBox.HeaderText = theHeadLine;
			myMessageBox.InfoText = theInfo;
			myMessageBox.MessageIcon = CoreResources.Icons.Messages_ShowInfoMessages;
			// UpdateButtons runs before UpdateButtonText, so the label lands on the button set
			// just chosen.
			myMessageBox.UpdateButtons(CProStdButton.Ok);
			myMessageBox.UpdateButtonText(CProStdButton.Ok,theButtonText);
			// The DialogResult is cast to int; the caller compares it with the DialogResult
			// values, not with a button number.
			return (int)myMessageBox.ShowDialog(this);
			
		}

		/// <summary>
		/// Display a Message with two Buttons 
		/// </summary>
		/// <param name="theHeadLine">such as "format"</param>
		/// <param name="theInfo">such as "as is"</param>
		/// <param name="theButtonText1">Ok Buttontext</param> 
		/// <param name="theButtonText2">Abbort Buttontext</param>
		/// <returns>int you pressed the Ok Button (fist Button) or Abbort</returns>
		public int ShowMessage(string theHeadLine, string theInfo, string theButtonText1, string theButtonText2)
		{
			myMessageBox.HeaderText = theHeadLine;
			myMessageBox.InfoText = theInfo;
			myMessageBox.MessageIcon = CoreResources.Icons.Messages_ShowInfoMessages;
			// Both labels are written after the Ok/Abort layout is chosen, in the same order as
			// the one-button overload.
			myMessageBox.UpdateButtons(CProStdButton.OkAbort);
			myMessageBox.UpdateButtonText(CProStdButton.Ok,theButtonText1);
			myMessageBox.UpdateButtonText(CProStdButton.Abort,theButtonText2);
			return (int)myMessageBox.ShowDialog(this);
		}

		/// <summary>
		/// displays a message window with a certain text in the middle in one line and a title above
		/// with on ok button
		/// </summary>
		/// <param name="theCaption">the title of the messagebox</param>
		/// <param name="theInfo">the text shown</param>
		/// <param name="theButton">the ok Button text</param>
		/// <returns>Dialogresult (pressing ok on the form)</returns>
		/// <remarks>this is a modal dialog</remarks>
		public DialogResult ShowBlockingMessage(string theCaption,string theInfo,string theButton)
		{
			// A new box per call, so these blocking messages never share the header, texts or
			// buttons the ShowMessage box keeps.
			CProMessageBox myThisMessageBox = new CProMessageBox();
			myThisMessageBox.HeaderText = theCaption;			
			myThisMessageBox.InfoText = theInfo;
			myThisMessageBox.UpdateButtons(CProStdButton.Ok);
			myThisMessageBox.UpdateButtonText(CProStdButton.Ok,theButton);

			// CenterParent takes effect because the box is shown with this window as owner.
			myThisMessageBox.StartPosition = FormStartPosition.CenterParent;
			myThisMessageBox.MessageIcon = CoreResources.Icons.Messages_ShowInfoMessages;
			// ShowDialog blocks until the box closes and hands back its DialogResult without a
			// cast.
			return myThisMessageBox.ShowDialog( this );
		}

		/// <summary>
		/// displays a message window with a certain text in the middle in one line and a title above
		/// with on ok and cancel button
		/// </summary>
		/// <param name="theCaption">the title of the messagebox</param>
		/// <param name="theInfo">the text shown</param>
		/// <param name="theLeftButton">ok Button text</param>
		/// <param name="theRightButton">cancel button text</param>
		/// <returns>Dialogresult (pressing ok on the form)</returns>
		/// <remarks>this is a modal dialog</remarks>
		public DialogResult ShowBlockingMessage(string theCaption, string theInfo, string theLeftButton, string theRightButton)
		{
			CProMessageBox myThisMessageBox = new CProMessageBox();
			myThisMessageBox.HeaderText = theCaption;			
			myThisMessageBox.InfoText = theInfo;
			myThisMessageBox.UpdateButtons(CProStdButton.OkAbort);
			myThisMessageBox.UpdateButtonText(CProStdButton.Ok,theLeftButton);
			myThisMessageBox.UpdateButtonText(CProStdButton.Abort,theRightButton);

			myThisMessageBox.StartPosition = FormStartPosition.CenterParent;
			myThisMessageBox.MessageIcon = CoreResources.Icons.Messages_ShowInfoMessages;
			return myThisMessageBox.ShowDialog( this );
		}
		#endregion

		/// <summary>
		/// standard close
		/// can be reimplemented for specific close conditions
		/// </summary>
		/// <param name="sender">any objetc that called it</param>
		/// <param name="e">Ecentargs</param>
		protected virtual void closeButtonClick(object sender, EventArgs e)
		{
			// Wired to CloserPressed in InitializeComponent; an override replaces this Close call,
			// so it must close the window itself when closing is allowed.
			this.Close();
		}

		/// <summary>
		/// StandardMethod for disposing the components
		/// 
		/// </summary>
		/// <param name="disposing">if windowform is disposing specific objects</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					// Only designer components are disposed here; the shared message box is left
					// alone.
					components.Dispose();
				}
			}
			// base.Dispose runs for both values of disposing so the base form can free its own
			// resources.
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.Logo = new System.Windows.Forms.PictureBox();
            this.myMainWizardPanel = new System.Windows.Forms.Panel();
            this.myBaseMainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
            this.myBaseMainPanel.Controls.Add(this.myMainWizardPanel);
            this.myBaseMainPanel.Controls.Add(this.Logo);
			this.myBaseMainPanel.Size = new System.Drawing.Size(800, 590);
			// 
			// Logo
			// 
			this.Logo.Dock = System.Windows.Forms.DockStyle.Top;
			this.Logo.Image = GALDELIO.Core.UI.Common.CoreResources.Pictures.Logo;
			this.Logo.Location = new System.Drawing.Point(0, 26);
			this.Logo.Name = "Logo";
			this.Logo.Size = new System.Drawing.Size(800, 125);
			this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.Logo.TabIndex = 1;
			this.Logo.TabStop = false;
			// 
			// myMainWizardPanel
			// 
			this.myMainWizardPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMainWizardPanel.Location = new System.Drawing.Point(0, 151);
			this.myMainWizardPanel.Name = "myMainWizardPanel";
			this.myMainWizardPanel.Size = new System.Drawing.Size(800, 439);
			this.myMainWizardPanel.TabIndex = 2;
			// 
			// FormWizardWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(806, 600);
			this.Name = "FormWizardWindow";
			this.Text = "GALDELIOWizard";
			this.CloserPressed += new System.EventHandler<EventArgs>(this.closeButtonClick);
			this.myBaseMainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
