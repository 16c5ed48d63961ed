using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>
    /// The operation class to use to print the current document
    /// </summary>
    public partial class OperationPrint : OperationPrintBase, IParameterizable
    {
#region Printing
        /// <summary>
        /// Starts the print operation
        /// </summary>
        protected override void startOperation()
        {
            bool bPrinted = false;

            base.startOperation();

            // read the printer settings
            readPrinterSettings();

            // read the source
            readSource();

            // read the custom settings
            readCustomSettings();

            // read the calibration settings
            readCalibration();

            // Parameters set through SetParameter only choose the tab that opens first; every
            // other value still comes from the document.
            if (myQuiteParams != null)
            {
                myDlg.ActiveTab = myQuiteParams.ActiveTab;
            }

            // the controls are disabled in text mode
            myDlg.SetControlsAbility(myDoc.PrintMode != ViewPrintDocument.Mode.Text);

            // The dialog is shown again for as long as myIsPrintCancel is set during a round; it
            // is cleared before each showing so a round that does not set it ends the loop after
            // one pass.
            do
            {
                myIsPrintCancel = false;
                // Settings are copied from the dialog to the document only on OK, so closing the
                // dialog any other way leaves the document unchanged by this round.
                if (myDlg.ShowDialog(UILogicController.MainFrame) == DialogResult.OK)
                {
                    // apply all now, to make it really usable
                    applyAll();
                    bPrinted = printDocument();
                }
            }
            while (myIsPrintCancel);

            // Only a successful print commits; a cancelled dialog, a failed export or a print
            // exception all end in Abort, which still reports changed settings.
            if (bPrinted)
            {
                Commit();
            }
            else
            {
                Abort();
            }
        }

        /// <summary>
        /// Prints the current document
        /// </summary>
        private bool printDocument()
        {
            string strFileToPrint = null;
            SizeF sizeSource = SizeF.Empty;
            bool bRet = false;
            bool bHandlerAttached = false;

            try
            {
                // Only metafile mode exports the model to a file first; the file name and model
                // size are handed to the document before Print, which needs them.
                if (myDoc.PrintMode == ViewPrintDocument.Mode.Metafile)
                {
                    strFileToPrint = getFileName();
                    sizeSource = SizeF.Empty;

                    // export the model into the file to print
                    if (!Export(strFileToPrint, false, out sizeSource))
                    {
                        MessageBox.Show("An error occurred trying to print", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Returning here skips attaching the BeginPrint handler, so the catch
                        // block never sees a half-attached state from this path.
                        return false;
                    }

                    myDoc.FileToPrint = strFileToPrint;
                    myDoc.ModelSize = sizeSource;
                }

                // The handler is attached only for the length of this Print call, so a calibration
                // print or a preview started from the dialog does not run onBeginPrint.
                myDoc.BeginPrint += new PrintEventHandler(onBeginPrint);
                bHandlerAttached = true;

                Cursor.Current = Cursors.WaitCursor;
                myDoc.Print();
                // The cursor is reset only on success; an exception leaves it at the wait cursor.
                Cursor.Current = Cursors.Default;

                myDoc.BeginPrint -= new PrintEventHandler(onBeginPrint);
                bHandlerAttached = false;

                bRet = true;
            }
            catch (Exception theException)
            {
                // The flag tracks whether the handler is still attached, so an exception thrown
                // during Print cannot leave onBeginPrint subscribed for the next print.
                if (bHandlerAttached)
                {
                    myDoc.BeginPrint -= new PrintEventHandler(onBeginPrint);
                }

                // An error is reported when the failure came before the handler was attached, or
                // when printing had already started; a failure with the handler attached while
                // nothing is printing is dropped silently.
                if (!(bHandlerAttached) || (myDoc.IsPrinting))
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("OperationPrint.PrintDocument.005", this), theException);
                }
                bRet = false;
            }
            return bRet;
        }
#endregion

#region Runtime

        /// <summary>
        /// Stops the print operation
        /// </summary>
        protected override void stopOperation()
        {
            // The document is always left in metafile mode once the operation stops, whatever mode
            // the dialog used.
            myDoc.PrintMode = ViewPrintDocument.Mode.Metafile;
        }

        /// <summary>
        /// Aborts the print operation
        /// </summary>
        protected override void abortOperation()
        {
            base.abortOperation();

            // Settings are reported as changed even on abort, because applyAll may already have
            // written to the document from Apply, Preview or Calibration before the user
            // cancelled.
            if (mySettingsChanged)
            {
                if (SettingsChanged != null)
                {
                    SettingsChanged(this, null);
                }
                mySettingsChanged = false;
            }
        }

#endregion

#region Event handling

        /// <summary>
        /// Is being called when the user opens a new document. After a new document is opened the print
        /// operation is notified and takes the document's file name as the text to print.
        /// </summary>
        /// <param name="theSender">The sender of the event</param>
        /// <param name="theArgs">The event's data</param>
        private void onNewDocument(object theSender, DocumentEventArgs theArgs)
        {
            // The document path is printed only when the path option is enabled and the new
            // document has a file name; otherwise the print text is cleared instead of keeping the
            // previous document's path.
            if (myDlg.UsePath == false
                || theArgs.Document == null
                || theArgs.Document.FileName == null)
            {
                myDoc.StringToPrint = string.Empty;
            }
            else
            {
                myDoc.StringToPrint = theArgs.Document.FileName;
            }
        }

#endregion

        /// <summary>
        /// Returns the content of this operation's class in a string
        /// </summary>
        /// <returns>Returns the content of this operation's class in a string</returns>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        /// <summary>
        /// Gets the print document that has been attached to the operation
        /// </summary>
        public ViewPrintDocument PrintDocument
        {
            get
            {
                return myDoc;
            }
        }

        /// <summary>
        /// Writes the source settings from the properties into the GUI
        /// </summary>
        private void readSource()
        {
            myDlg.ViewType = ViewType;
            myDlg.PrintArea = PrintArea;
        }

        /// <summary>
        /// Reads the source setting from the GUI and stores it in the properties
        /// </summary>
        private void applySource()
        {
            ViewType = myDlg.ViewType;
            PrintArea = myDlg.PrintArea;
        }

        /// <summary>
        /// Writes a copy of the document's printer settings into the GUI
        /// </summary>
        private void readPrinterSettings()
        {
            // The dialog works on a clone, so edits made in the dialog reach the document only
            // through applyPrinterSettings.
            PrinterSettings settings = myDoc.PrinterSettings.Clone() as PrinterSettings;
            myDlg.PrinterSettings = settings;
        }

        /// <summary>
        /// Reads the printer settings from the GUI and stores a copy of them in the document
        /// </summary>
        private void applyPrinterSettings()
        {
            // A clone is stored so that later edits in the dialog cannot change the document's
            // settings without another apply.
            PrinterSettings settings = myDlg.PrinterSettings.Clone() as PrinterSettings;
            myDoc.PrinterSettings = settings;
        }

        public event EventHandler SettingsChanged;

        /// <summary>
        /// Applies all settings including GUI read settings and changes the document accordingly
        /// </summary>
        private void applyAll()
        {
            // apply the printer settings
            applyPrinterSettings();

            // apply the source
            applySource();

            // apply the rest
            applyCustomSettings();
            // The calibration is applied after the custom settings; both only write into the
            // document and do not read each other's values.
            applyCalibration();

            // the settings have been changed
            mySettingsChanged = true;
        }

        /// <summary>
        /// Reads the custom settings into the members
        /// </summary>
        private void readCustomSettings()
        {
            // Reading enabled colors
            myDlg.EnableColors = myDoc.EnableColors;

            // Reading inverse option
            myDlg.Inverse = myDoc.Inverse;

            // Reading rotate and mirror options
            myDlg.AutoRotate = myDoc.AutoRotate;
            myDlg.MirrorY = myDoc.MirrorY;

            // Reading print path option
            myDlg.UsePath = myDoc.UsePath;

            // Reading scaling type
            myDlg.ScalingType = myDoc.ScalingType;

            // Reading pages type
            myDlg.PagesType = myDoc.PagesType;

            // Reading overlapping
            myDlg.Overlap = myDoc.Overlap;

            // Calculating scaling factor
            float fValue = 1.0F;
            ViewController srcControl = GetSrcViewController();
            if (srcControl != null)
            {
                ViewPort srcViewport = srcControl.VPort;
                if (srcViewport != null)
                {
                    fValue = (float)srcViewport.CalculateScaling();
                }
            }

            myDlg.ScalingCoef = fValue;
        }

        /// <summary>
        /// Applies the custom settings into the member variables
        /// </summary>
        private void applyCustomSettings()
        {
            // Applying enabled colors
            myDoc.EnableColors = myDlg.EnableColors;

            // Applying inverse option
            myDoc.Inverse = myDlg.Inverse;

            // Applying rotate and mirror options
            myDoc.AutoRotate = myDlg.AutoRotate;
            myDoc.MirrorY = myDlg.MirrorY;

            // Applying print path option
            myDoc.UsePath = myDlg.UsePath;

            // Applying scaling type
            myDoc.ScalingType = myDlg.ScalingType;

            // Applying scaling factor
            myDoc.ScalingCoef = myDlg.ScalingCoef;

            // Applying pages type
            myDoc.PagesType = myDlg.PagesType;

            // Applying overlapping
            myDoc.Overlap = myDlg.Overlap;

            // When the path option is off the print text is left as it was; onNewDocument clears
            // it when the next document opens.
            if (myDlg.UsePath)
            {
                myDoc.StringToPrint = UILogicController.Document.FileName;
            }
        }

        /// <summary>
        /// Reads the plot calibration settings out of the view
        /// </summary>
        private void readCalibration()
        {
            // Event handlers are blocked while the values are loaded so the dialog does not react
            // to each value as it is set; the earlier state is restored afterwards so nested
            // blocking is kept.
            bool bOldState = myDlg.BlockEventHandlers(true);

            // reads the values for calibration and stores them in the dialog
            myDlg.XRect = myDoc.XRect;
            myDlg.YRect = myDoc.YRect;

            myDlg.XPrint = myDoc.XPrint;
            myDlg.YPrint = myDoc.YPrint;

            myDlg.XCorrect = myDoc.XCorrect;
            myDlg.YCorrect = myDoc.YCorrect;

            myDlg.UseCalibration = myDoc.UseCalibration;

            myDlg.BlockEventHandlers(bOldState);
        }

        /// <summary>
        /// Applies the calibration settings into the document class
        /// </summary>
        private void applyCalibration()
        {
            myDoc.XRect = myDlg.XRect;
            myDoc.YRect = myDlg.YRect;

            myDoc.XPrint = myDlg.XPrint;
            myDoc.YPrint = myDlg.YPrint;

            myDoc.XCorrect = myDlg.XCorrect;
            myDoc.YCorrect = myDlg.YCorrect;

            myDoc.UseCalibration = myDlg.UseCalibration;
        }

        /// <summary>
        /// Handles the ApplyPressed event of the myDlg control
        /// and recalculates the print area
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">The event arguments</param>
        private void onApplyPressed(object sender, System.EventArgs e)
        {
            applyAll();
        }

        /// <summary>
        /// Handles the PreviewPressed event of the myDlg control
        /// and starts the preview
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">The event arguments</param>
        private void onPreviewPressed(object sender, System.EventArgs e)
        {
            applyAll();

            IOperationController oper = (IOperationController)UILogicController.OperationStack.GetOperation((int)OPERATION_ID.ID_PRINT_PREVIEW);
            if (oper != null)
            {
                // Once the preview has run, the source settings are written back into the dialog
                // so it shows the view type and print area that are now current.
                UILogicController.OperationStack.StartOperation((int)OPERATION_ID.ID_PRINT_PREVIEW);

                myDlg.ViewType = ViewType;
                myDlg.PrintArea = PrintArea;
            }
        }

        /// <summary>
        /// Handles the PrintCalibration event of the myDlg control
        /// and prints CalibrationRect and Measure Rect
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">The event arguments</param>
        private void onPrintCalibration(object sender, System.EventArgs e)
        {
            applyAll();

            // The previous mode is restored after the calibration print whether or not it failed,
            // so the next normal print keeps its mode.
            ViewPrintDocument.Mode lastPrintMode = myDoc.PrintMode;

            try
            {
                myDoc.PrintMode = ViewPrintDocument.Mode.Calibration;
                myDoc.Print();
            }
            catch (Exception exception)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("OperationPrint.onPrintCalibration.005", this), exception);
            }

            myDoc.PrintMode = lastPrintMode;
        }

#region Controller Implementation

        /// <summary>
        /// Asks the operation if it is valid to start another operation at the same time. In case the specified operation does
        /// not allow another operation to start the operation has to return false, true otherwise.
        /// </summary>
        /// <param name="theOtherOperationID">The operation identificator of the operation to start</param>
        /// <returns>Returns true in case of the operation can run parallel to this operation, false otherwise</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the print preview may run while this operation is active, which is what lets
            // the Preview button start it from inside the dialog.
            return theOtherOperationID == (int)OPERATION_ID.ID_PRINT_PREVIEW;
        }

        /// <summary>
        /// Sets the parameter for printing
        /// </summary>
        /// <param name="theParameter">The parameter, an OperationPrint.PrintQuiteParams</param>
        public void SetParameter(object theParameter)
        {
            // Any other parameter type is ignored, and the previous parameters are kept.
            if (theParameter is PrintQuiteParams)
            {
                myQuiteParams = (PrintQuiteParams)theParameter;
            }
        }
#endregion

        /// <summary>
        /// used for parameterizable
        /// </summary>
        public partial class PrintQuiteParams
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public PrintQuiteParams()
            {
                ActiveTab = 0;
            }
        }
    }
}
