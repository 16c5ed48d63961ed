#region Using directives

using System;
using System.Windows.Forms;
using System.IO;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Client;

#endregion

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Class <c>OperationDocument</c> is the base of the operations that work on the whole document.
	/// </summary>
	public abstract class OperationDocument : OperationTransaction,
											  IObjectsCreator,
											  IParameterizable
	{
		/// <summary>
		/// File filter for loading documents.
		/// </summary>
		public static string FileFilter;
		
		/// <summary>
		/// File filter for saving documents.
		/// </summary>
		public static string SaveAsFilter;
		
		/// <summary>
		/// File extension of the documents.
		/// </summary>
		public static string FileExtension;
		
		/// <summary>
		/// Directory of the application data.
		/// </summary>
		public static string DataDirectory;
		
		private static bool mySaveForbidden = false;
		
		/// <summary>
		/// Parameter that switches the operation into quiet mode.
		/// </summary>
		public static readonly object QuiteModeParameter = new object();
		
		/// <summary>
		/// <c>true</c>, if the operation runs without asking the user.
		/// </summary>
		protected bool myQuietMode;

		protected string myInitialDir;

		/// <summary>
		/// Contructor.
		/// </summary>
		/// <param name="theOperationId">Operation ID.</param>
		protected OperationDocument(int theOperationId)
			: base(theOperationId)
		{
			myInitialDir = "..\\data";
			myQuietMode = false;
		}
		
		static OperationDocument()
		{                                                                         
			FileExtension = SupportedFileExtensions.CbfExtension;
			DataDirectory = Path.Combine(SettingsConfiguration.GetApplicationDir(), "data");
			
									
			// The filters are built here because they depend on the current translation; call
			// again after the language changes.
			UpdateFileFilters();
			
		}
		
		public static void UpdateFileFilters()
		{
			FileFilter = TranslationController.format("File filter for loading {0}", "GALDELIO.Core.UI.OperationDocument", new object[] { "GALDELIO CircuitPro" }) + "*.cbf|*.cbf";
			
			
			// The save filter repeats the load filter and then adds a board entry.
			SaveAsFilter = FileFilter + "|" + TranslationController.format("File filter for saving {0}", "GALDELIO.Core.UI.OperationDocument", new object[] { "GALDELIO CircuitPro Board" }) + "*.cbf (Version %1)|*.cbf";
			
		}
		
		///<summary>
		/// Event is beeing created when new objects are written to the document.
		///</summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
		
		/// <summary>
		/// Tells it this operation can hadle this operation ID.
		/// </summary>
		/// <param name="theOperationId">Operation ID.</param>
		/// <returns>True, if this operation object can handle this operation ID.
		///		     False, if not.</returns>
		public override bool IsValid(int theOperationId)
		{
			// Of the document operations, this base handles only the save.
			return (theOperationId == (int)OperationID.Save);
		}
		/// <summary>
		/// Checks, if the current document has been modified. 
		/// If modified, ask te user about any old modifications are to be saved.
		/// </summary>
		/// <returns><c>true</c>, if the current document has been saved or its changes may be dropped, <c>false</c> if not.</returns>
		protected bool saveCurrentDocument()
		{
			IDocument aDocument = UILogicController.Document;
			
			if (aDocument == null) return true;
			
			// While saving is forbidden, the document may be replaced without asking and its
			// changes are dropped.
			if (mySaveForbidden) return true;
			
			// Yes is the default, so a modified document in quiet mode is saved without a prompt.
			DialogResult aResult = DialogResult.Yes;
			
			if (aDocument.IsModified())
			{
				if (!myQuietMode)
				{
					string aMessage = TranslationController.tr("Save chages in \"%1\"?\nOtherwise changes will be lost!", this);
					string aTitle = TranslationController.tr("Save file", this);
					
					// A minimized main window is maximized first so the question does not appear
					// over a hidden frame; only the first minimized container is changed.
					foreach (Form aWindow in Application.OpenForms)
						if (aWindow.IsMdiContainer)
						{
							if (aWindow.WindowState == FormWindowState.Minimized)
							{
								aWindow.WindowState = FormWindowState.Maximized;
								break;
							}
						}
					
					aResult = CProMessageBox.ShowDialog(aMessage, aTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				}
				
				if (aResult == DialogResult.Yes)
				{
					// In quiet mode the save operation also runs without asking, because the quiet
					// parameter is passed on to it.
					bool aResultFromSaveDocument = UILogicController.OperationStack.StartOperation((int)OperationID.Save, myQuietMode ? QuiteModeParameter : null);
					
					if (aResultFromSaveDocument)
					{
						IOperationController aController = UILogicController.OperationStack.GetOperation((int)OperationID.Save);
						// Starting the save is not enough: a save the user abandons, such as a
						// cancelled file dialog, leaves the status unfinished and is treated as a
						// cancel.
						aResultFromSaveDocument = (aController.ExecutionStatus == ExecutionStatus.Finished);
					}
					
					if (!aResultFromSaveDocument)
						aResult = DialogResult.Cancel;
				}
			}
			
			// No means the changes may be dropped; Cancel, or a save that did not finish, keeps
			// the current document.
			if (aResult == DialogResult.No) return true;
			
			return (aResult == DialogResult.Yes);
		}
		
		/// <summary>
		/// Calls all subscribed event handler that new objects were created.
		/// </summary>
		protected void raiseNewObjectsCreated()
		{
			// The views are refitted only when someone listens for new objects.
			if(NewObjectsCreated != null)
			{
				NewObjectsCreated.Invoke(this, new ObjectCollectionEventArgs(UILogicController.Document.GetObjects(ObjectType.MasterStructure)));
				
				foreach (IDisplayView aView in UILogicController.DisplayController.DisplayViews(ViewType.DisplayViewType_3DView))
				{
					((ViewController)aView).VPort.FitAll();
				}
				
				// These views are reset before fitting so the new objects are framed from the
				// default orientation.
				foreach (IDisplayView aView in UILogicController.DisplayController.DisplayViews(ViewType.DisplayViewType_GALDELIO3DView))
				{
					((ViewController)aView).VPort.ResetView();
					((ViewController)aView).VPort.FitAll();
				}
			}
		}
		
		public virtual void SetParameter(object theParameter)
		{
			// Any other parameter, including null, turns quiet mode off.
			myQuietMode = (theParameter  == QuiteModeParameter);
		}
		
		protected override void stopOperation()
		{
			// Quiet mode lasts for one run only and must not carry over to the next start.
			myQuietMode = false;
		}
		
		protected override void commitOperation()
		{
			UILogicController.MainFrame.UpdateMainFrameName();
		}

		public static bool SaveForbidden { 
			set 
			{
				mySaveForbidden = value;
			}
		}

		/// <summary>
		/// Set document name to title bar.
		/// </summary>
		public static void SetDocumentNameToTitleBar()
		{
			Int32 MaxLen = 128;

			var text = GetMainFrameText( MaxLen );
			UILogicController.MainFrame.Text = text;

			// The title may come back shortened; if so, retry with a path budget 8 smaller, stopping at
			// 64 (128, 120, ... 64).
			while ( UILogicController.MainFrame.Text.Length != text.Length && MaxLen > 60 )
			{
				MaxLen -= 8;

				text = GetMainFrameText( MaxLen );
				UILogicController.MainFrame.Text = text;
			}
		}

		public static string GetMainFrameText( Int32 MaxLen )
		{
			const string domain = "GALDELIO.Core.UI.OperationDocument";

			// Get document name.
			var name = UILogicController.Document.FileName;
			// A document without a file name shows the translated untitled name.
			if ( String.IsNullOrEmpty( name ) )
			{
				name = TranslationController.tr( Strings.Main.MSG_DOC_NAME_UNTITLED, domain );
			}
			var MSG_DOC_NAME_TITLE = TranslationController.tr( Strings.Main.MSG_DOC_NAME_TITLE, domain );

			var ApplicationName = UILogicController.Instance.GetApplicationName();
			var ApplicationVersion = OperationAbout.GetVersionInfo();

			var DocumentName = IOUtilities.GetShortFilePath( name, MaxLen );

			// The translated title format receives application name, version and the shortened document
			// path as {0}, {1} and {2}.
			return String.Format( MSG_DOC_NAME_TITLE, ApplicationName, ApplicationVersion, DocumentName );
		}
	}
}
