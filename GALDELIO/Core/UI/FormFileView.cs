/*
 * Shows a file's rich-text contents read-only in a dialog with a single OK button, and opens web
 * or mail links clicked inside that text. The caller creates the form and then calls loadFile with
 * a path. loadFile replaces the text box contents with either the loaded document or a translated
 * error message, and on success sets the window title to the file name. The rich text box sends
 * link clicks to onLinkClicked, which hands accepted links to the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

//******************************************************************

namespace GALDELIO.Core.UI
{
	internal sealed class FormFileView : CProBaseForm
		{
		//******************************************************************

		protected override void Dispose( bool disposing )
			{
			// Only a disposing call releases the component container; a finalizer call skips it
			// and goes straight to the base.
			if( disposing )
				{
				if( components != null )
					{
					components.Dispose();
					}
				}

			base.Dispose( disposing );
			}

		#region Komponenten-Designer generierter Code

		private System.ComponentModel.IContainer components;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox myRichTextBox;
		private System.Windows.Forms.Panel panel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCloseBtn;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		//******************************************************************

		private void InitializeComponent()
			{
			this.myRichTextBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProRichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.myCloseBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.myBaseMainPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Controls.Add( this.tableLayoutPanel1 );
			this.myBaseMainPanel.MinimumSize = new System.Drawing.Size( 300, 200 );
			this.myBaseMainPanel.Size = new System.Drawing.Size( 677, 617 );
			// 
			// myRichTextBox
			// 
			this.myRichTextBox.BackColor = System.Drawing.Color.White;
			this.myRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.myRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myRichTextBox.Font = new System.Drawing.Font( "Arial", 9F );
			this.myRichTextBox.ForeColor = System.Drawing.Color.Black;
			this.myRichTextBox.Location = new System.Drawing.Point( 10, 1 );
			this.myRichTextBox.LocKey = "";
			this.myRichTextBox.Margin = new System.Windows.Forms.Padding( 0 );
			this.myRichTextBox.Name = "myCreateLoc_mydxfPathBtn_dxfPathBtnTxtBox";
			this.myRichTextBox.ReadOnly = true;
			this.myRichTextBox.Size = new System.Drawing.Size( 632, 515 );
			this.myRichTextBox.TabIndex = 0;
			this.myRichTextBox.Text = "";
			this.myRichTextBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			this.myRichTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler( this.onLinkClicked );
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add( this.myRichTextBox );
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point( 15, 20 );
			this.panel1.Margin = new System.Windows.Forms.Padding( 15, 20, 15, 20 );
			this.panel1.Name = "myCreateLoc_mydxfPathBtn_panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding( 10, 1, 1, 1 );
			this.panel1.Size = new System.Drawing.Size( 647, 521 );
			this.panel1.TabIndex = 1;
			//******************************************************************
			// 
			// myCloseBtn
			// 
			this.myCloseBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.myCloseBtn.BackColor = System.Drawing.Color.Transparent;
			this.myCloseBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.myCloseBtn.DisableForeColor = System.Drawing.Color.FromArgb( 204, 204, 204 );
			this.myCloseBtn.FillColor = System.Drawing.Color.White;
			this.myCloseBtn.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F );
			this.myCloseBtn.ForeColor = System.Drawing.Color.White;
			this.myCloseBtn.GradientBottom = System.Drawing.Color.FromArgb( 22, 79, 142 );
			this.myCloseBtn.GradientTop = System.Drawing.Color.FromArgb( 0, 157, 224 );
			this.myCloseBtn.IsLocalizable = true;
			this.myCloseBtn.Location = new System.Drawing.Point( 554, 564 );
			this.myCloseBtn.LocKey = "LKC_General_OK";
			this.myCloseBtn.MinimumSize = new System.Drawing.Size( 120, 24 );
			this.myCloseBtn.Name = "myCreateLoc_mydxfPathBtn_dxfPathBtnKnopfOk";
			this.myCloseBtn.Padding = new System.Windows.Forms.Padding( 3 );
			this.myCloseBtn.PrimaryButton = true;
			this.myCloseBtn.Size = new System.Drawing.Size( 120, 24 );
			this.myCloseBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Wide;
			this.myCloseBtn.TabIndex = 2;
			this.myCloseBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myCloseBtn.UseVisualStyleBackColor = false;
			this.myCloseBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Office2010;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.tableLayoutPanel1.Controls.Add( this.panel1, 0, 0 );
			this.tableLayoutPanel1.Controls.Add( this.myCloseBtn, 0, 1 );
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 26 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanel1.Size = new System.Drawing.Size( 677, 591 );
			this.tableLayoutPanel1.TabIndex = 3;
			// 
			// FormFileView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 683, 627 );
			this.ControlBox = false;
			this.MaximumSize = new System.Drawing.Size( 1000, 800 );
			this.MinimumSize = new System.Drawing.Size( 500, 300 );
			this.Name = "TemplateBrowserForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.myBaseMainPanel.ResumeLayout( false );
			this.panel1.ResumeLayout( false );
			this.tableLayoutPanel1.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();
			}

		#endregion

		//******************************************************************

		public FormFileView()
			{
			// InitializeComponent creates myRichTextBox and wires its LinkClicked event, so
			// loadFile and the link handler depend on it having run here.
			InitializeComponent();
			}

		//******************************************************************
		/// <summary>
		/// Diese Methode läd die gewünschte Datei
		/// </summary>
		public void loadFile( string theFilePath )
			{
			// Clearing first means every path below, including the error paths, leaves no text
			// from an earlier file.
			myRichTextBox.Clear();

			// Null and empty paths both take this branch, so the message's argument carries no
			// file name.
			if( String.IsNullOrEmpty( theFilePath ) )
				{
				myRichTextBox.Text = TranslationController.format( "LKF_Recordable_Log_Message_Error_Arg1", this, theFilePath );

				return;
				}

			// A missing file shows the same message as an empty path, with the path as the
			// argument.
			if( !File.Exists( theFilePath ) )
				{
				myRichTextBox.Text = TranslationController.format( "LKF_Recordable_Log_Message_Error_Arg1", this, theFilePath );

				return;
				}

			try
				{
				myRichTextBox.LoadFile( theFilePath, RichTextBoxStreamType.RichText );

				// The title changes only after a successful load, so on failure it keeps whatever
				// it showed before.
				this.Text = Path.GetFileName( theFilePath );
				}
			//..............................................................
			catch( Exception e )
				{
				// Any load failure, such as a file that is not valid RTF or is locked, ends up as
				// text in the box instead of propagating to the caller.
				string aMessage = TranslationController.format( "LKF_Recordable_Log_Message_Error_Load_Failed", this, e.Message );

				// The exception's message is the only detail kept; the exception is neither
				// rethrown nor logged here.
				myRichTextBox.Text = aMessage;
				}
			}

		//******************************************************************

		void onLinkClicked( object theSender, LinkClickedEventArgs theArgs )
			{
			Uri aUri;

			if( Uri.TryCreate( theArgs.LinkText, UriKind.Absolute, out aUri )
				&& ( aUri.Scheme == Uri.UriSchemeHttp
					|| aUri.Scheme == Uri.UriSchemeHttps
					|| aUri.Scheme == Uri.UriSchemeMailto ) )
				{
				// Only absolute http, https and mailto links reach the shell; any other scheme or
				// a relative link text is ignored, so a crafted document cannot launch local files
				// or programs.
				Process.Start( aUri.AbsoluteUri );
				}
			}
		}
	}
