using System;
using System.Collections.Generic;
using System.IO;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using System.Reflection;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Operation to save the messsages.
	/// </summary>
 		public sealed partial class OperationSaveMessages : OperationController, IParameterizable
	{
		/// <summary>
		/// Startup case
		/// </summary>
		protected override void startOperation()
		{
			MessageScope scope;//the scope from the last selected messages files
			string fileName;

			// A quiet-mode parameter skips the dialog and is used only once, since it is cleared
			// right after reading.
			if (myQuiteModeParameter != null)
			{
				scope = myQuiteModeParameter.Scope;
				fileName = myQuiteModeParameter.FileName;
				myQuiteModeParameter = null;
			}
			else
			{
				FileDialogEx fileDlg = new FileDialogEx();
				fileDlg.Filter = "clear message history (Text Files)|*.log";
				fileDlg.FilterIndex = 0;//active messages as default filter
				fileDlg.DefaultExt = "log";
				fileDlg.RestoreDirectory = true;
				fileDlg.LabelText = "Attachment File Name";

				// The list order follows the message scopes; the last entry passes the raw value 6
				// instead of a named scope.
				object[] customObjects = new object[]{
					new BaseDescriptorObject((int)MessageScope.message_job, "current job"),
					new BaseDescriptorObject((int)MessageScope.message_machine, "current machine"),
					new BaseDescriptorObject((int)MessageScope.message_process, "current process"),
					new BaseDescriptorObject((int)MessageScope.message_preferences, "preferences"),
					new BaseDescriptorObject((int)MessageScope.message_user, "current user"),
					new BaseDescriptorObject((int)MessageScope.message_reset, "all"),
					new BaseDescriptorObject(6, "global")
				};
				fileDlg.InitCustomObjects(customObjects);

				// Cancelling the dialog aborts the operation and nothing is written.
				bool ok = fileDlg.ShowDialog(UILogicController.MainFrame);
				if (!ok)
				{
					Abort();
					return;
				}
				// The selected object's ID is cast back to a scope, so each entry's ID must match
				// a MessageScope value.
				scope = (MessageScope)(fileDlg.SelectedObject as BaseDescriptorObject).ID;
				fileName = fileDlg.FileName;
			}


			StreamWriter myStream = null;
			bool ok2;
			try
			{
				// The StreamWriter constructor overwrites any existing file at this path.
				myStream = new StreamWriter(fileName);
				string text = Assembly.GetEntryAssembly().FullName;
				myStream.WriteLine(text);
				// Example header: "[05-03-2024 14:07:09] - message_job", using the scope's enum
				// name.
				text = String.Format("[{0}] - {1}", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"), scope);
				myStream.WriteLine(text);
				myStream.WriteLine();
				text = UILogicController.MessageController.GetMessagesAsText(scope);
				// A null or empty history still leaves a file with the two header lines and a
				// blank line.
				if (text != null && text.Length > 0)
					myStream.Write(text);
				ok2 = true;
			}
			catch (Exception ex)
			{
				// Any failure while opening or writing is reported as an error and aborts the
				// operation, not rethrown.
				UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.format("Error while saving messages to '{0}'!", this, new object[] { fileName }), ex);
				ok2 = false;
			}
			finally
			{
				if (myStream != null)
				{
					try
					{
						// Close flushes buffered text, so a write failure can first show up here.
						myStream.Close();
					}
					catch (IOException)
					{
						UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARN, TranslationController.format("Warning while closing '{0}', messages may be read-only!", this, new object[] { fileName }));

						// A file that could not be closed is deleted, and the operation is
						// aborted.
						if (File.Exists(fileName))
							File.Delete(fileName);

						ok2 = false;
					}
				}
			}

			if (!ok2)
				Abort();
			else
				Commit();
		}

		/// <summary>
		/// set the granted to true for this operation.
		/// </summary>
		/// <returns>Always true.</returns>
		public override bool IsGranted()
		{
			return true;
		}

		/// <summary>
		/// Not supported
		/// </summary>
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Not supported
		/// </summary>
		protected override void commitOperation()
		{
		}

		/// <summary>
		/// Not supported
		/// </summary>
		protected override void stopOperation()
		{
		}

		/// <summary>
		/// Not supported
		/// </summary>
		protected override void resumeOperation()
		{
		}

		/// <summary>
		/// Not supported
		/// </summary>
		protected override void suspendOperation()
		{
		}

		/// <summary>
		/// string representation of stack information
		/// </summary>
		/// <returns>Stack and toolbars dump.</returns>
		public override string ToString()
		{
			return OperationStack.ToString(this);
		}

		#region IParameterizable Member

		/// <summary>
		/// A parameter for invisible execution.
		/// </summary>
		public void SetParameter(object theParameter)
		{
			// Any other parameter type clears the quiet mode, so the dialog is shown.
			myQuiteModeParameter = theParameter as QuiteModeParameter;
		}

		/// <summary>
		/// A paramter wich the UI shoud be invisible.
		/// </summary>
		public partial class QuiteModeParameter
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="theScope">The scope of the messages.</param>
			/// <param name="theFileName">The filename for the messages.</param>
			public QuiteModeParameter (MessageScope theScope, string theFileName)
			{
				Scope = theScope;
				FileName = theFileName;
			}
		}
		#endregion
	}
}
