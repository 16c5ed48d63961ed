/*
 * Preview operation that renders the model to a temporary EMF and shows it in a maximized modal
 * dialog bound to the shared print document. startOperation exports the file in Metafile mode,
 * shows the dialog, copies its view type and print area back into the shared state and commits; an
 * export failure or exception aborts instead. While the dialog is open, changing view type or
 * print area deletes the old EMF and exports a new one. The print button prints with onBeginPrint
 * attached. If the dialog requested print settings, the Print operation is started on tab 2 once
 * the dialog closes.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;


namespace GALDELIO.Core.UI.Print
{
	/// <summary>
	/// The Print Preview Operation
	/// </summary>
	public class OperationPrintPreview : OperationPrintBase
	{
		//---------------------------------------------------------------------------------------
		#region "Attributes";
		//---------------------------------------------------------------------------------------

		private FormPrintPreview myDlg;
		/// <summary>
		/// Set by the dialog's settings event while the modal dialog is open and checked after it
		/// closes.
		/// </summary>
		private bool mySettingsIsActive = false;

        private List<String> myPrintText;
		#endregion
        public List<String> PrintText
        {
            get { return myPrintText; }
            set { myPrintText = value; }
        }

        /// <summary>
        /// The print operation is the one this operation can hand over to (see
        /// CanBeReplaced).
        /// </summary>
        public OperationPrintPreview(params ViewType[] theTypes)
			: base((int)OperationID.PrintPreview, theTypes)
		{
            myDlg = new FormPrintPreview();
            // The dialog edits the static shared document, so its changes are what writePrefences
            // stores on commit or abort.
            myDlg.Document = myDoc;
            myDlg.WindowState = FormWindowState.Maximized;
            // events
            myDlg.PrintAreaChanged += onPrintAreaChanged;
            myDlg.ViewTypeChanged += onViewTypeChanged;
            myDlg.PrintSettingsActivated += onPrintSettingsActivated;
            myDlg.PrintPressed += onPrintStarted;
		}

		//-----------------------------------------------------------------------
		#region "OperationStack event functions";
		//-----------------------------------------------------------------------

        protected override void startOperation()
		{
			try
			{
				// first, set the Control's ability
				base.startOperation();

				// Controls are disabled only in Text mode, and only Metafile mode exports an EMF
				// before the dialog is shown.
				bool aIsActivated = (myDoc.PrintMode == ViewPrintDocument.Mode.Text) ? false : true;
				myDlg.SetControlsAbility(aIsActivated);
				myDlg.ViewType = ViewType;
				myDlg.PrintArea = PrintArea;

				if (myDoc.PrintMode == ViewPrintDocument.Mode.Metafile)
				{
					// The Image modus
					String aSourceFile = getFileName();
					SizeF aModelSize = SizeF.Empty;     // must be!
					bool aIsSaved = Export(aSourceFile, false, out aModelSize);
					if (aIsSaved)
					{
						// init, what's necessary for printing !
						myDoc.FileToPrint = aSourceFile;
						myDoc.ModelSize = aModelSize;
					}
					else
					{
						MessageBox.Show(TranslationController.tr("MSG_IMPOSSIBLE_TO_EXPORT_VIEWER", this),
							Application.ProductName,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Abort removes any EMF and saves the settings; returning skips the Commit
						// at the end.
						Abort();
						return;
					}
				}

				mySettingsIsActive = false;
				// Blocks until the dialog closes; the handlers below may replace the EMF in the
				// meantime.
				myDlg.ShowDialog(UILogicController.MainFrame);
				ViewType = myDlg.ViewType;
				PrintArea = myDlg.PrintArea;

				if (mySettingsIsActive)
				{
					// exit immediately
					IOperationController op = UILogicController.OperationStack.GetOperation((int)OperationID.Print);
					// Print is started only if it exists and is inactive; Commit still runs
					// afterwards either way.
					if (op != null &&
						op.State == OperationState.Inactive)
					{
						OperationPrint.PrintQuiteParams args = new OperationPrint.PrintQuiteParams();
						args.ActiveTab = 2;
						UILogicController.OperationStack.StartOperation((int)OperationID.Print, args);
					}
				}
			}
			catch (Exception ex)
			{
				String aMessage = TranslationController.tr("MSG_ERROR_PREVIEW_CRITICAL_ERROR", this);
				UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, aMessage, ex);
				Abort();
				return;
			}
			// Reached only on the normal path, since export failures and exceptions return right
			// after Abort.
			Commit();
        }

		#endregion

        //---------------------------------------------------------------------------------------
        public override String ToString()
        {
            return OperationStack.ToString(this);
        }

        #region "Event forming functions";
		//---------------------------------------------------------------------------------------
		// Event forming functions
		//---------------------------------------------------------------------------------------
        
        private void onViewTypeChanged(object sender, EventArgs e)
		{
			ViewType aType = myDlg.ViewType;

			if (aType == ViewType)
				return;

			myDlg.Cursor = Cursors.WaitCursor;

			// prepare new EMF
			removeEMF();
			String aFName = getFileName();
			SizeF aModelSize = SizeF.Empty;
			// ViewType must change before Export, because the auxiliary viewer and the source view
			// lookup read it; if export fails, FileToPrint stays empty after removeEMF.
			ViewType = aType;
			if (Export(aFName, false, out aModelSize))
			{
				myDoc.FileToPrint = aFName;
				myDoc.ModelSize = aModelSize;
			}
			
			myDlg.UpdatePreview();
			myDlg.Cursor = Cursors.Default;
		}

        private void onPrintAreaChanged(object sender, EventArgs e)
		{
			PrintArea aArea = myDlg.PrintArea;

			if (aArea == PrintArea)
				return;

			myDlg.Cursor = Cursors.WaitCursor;
			// prepare new EMF
			removeEMF();
			// Set before Export, which picks the objects, camera copy and fitting from PrintArea.
			PrintArea = aArea;

			String aFName = getFileName();
			SizeF aModelSize = SizeF.Empty;
			if (Export(aFName, false, out aModelSize))
			{
				myDoc.FileToPrint = aFName;
				myDoc.ModelSize = aModelSize;
			}
			
			myDlg.UpdatePreview();
			myDlg.Cursor = Cursors.Default;
		}

        // exiting the Print & Preview operation,
        // we have the option to start the Print & Ouput operation immediately 
        private void onPrintSettingsActivated(object sender, EventArgs theArgs)
        {
            mySettingsIsActive = true;
        }

        private void onPrintStarted(object sender, EventArgs theArgs)
		{
			// The handler is attached for this Print call only, so the page-limit prompt applies
			// to jobs started from the dialog.
			myDoc.BeginPrint += onBeginPrint;

			myDoc.Print();
			myDoc.BeginPrint -= onBeginPrint;
		}

        #endregion

        public override bool CanBeReplaced(int theOtherOperationID)
		{
			// Only the Print operation may replace this one.
			return (theOtherOperationID == (int)OperationID.Print);
		}
	}
}
