/*
 * Runs the print operation: it copies the print document's printer, source, custom and calibration
 * settings into a dialog, shows it, and on OK writes the dialog values back into the document and
 * prints. While the dialog is open, its Apply, Preview and calibration buttons use the same apply
 * path, so the document can change before OK is pressed. The show-and-print loop repeats while
 * myIsPrintCancel is true, and its last pass decides between Commit and Abort. Parameters passed
 * through SetParameter only choose the starting tab. Abort raises SettingsChanged once if any
 * apply happened during the operation.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Print;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>
    /// Uniqueness: GALDELIO.Core.IContracts.OPERATION_CONST.OP_PRINT
    /// </summary>
    public class OperationPrint : OperationPrintBase, IParameterizable
    {
        /// <summary>
        /// Определяет диалог пользовательского интерфейса.
        /// </summary>
        private FormPrintDialog myDlg;
        /// <summary>
        /// Определяет параметры быстрой печати.
        /// </summary>
        private PrintQuiteParams myQuiteParams;
        /// <summary>
        /// Представляет класс, определяющий параметры быстрой печати.
        /// </summary>
        public class PrintQuiteParams
        {
            /// <summary>
            /// Определяет номер активной вкладки.
            /// </summary>
            public int ActiveTab;
            /// <summary>
            /// Создает класс.
            /// </summary>
            public PrintQuiteParams()
            {
                // Tab index zero is selected unless the caller sets another value before passing
                // the object to SetParameter.
                ActiveTab = 0;
            }
        }

        #region Constructor

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="theTypes">
        /// Типы активных видов.
        /// </param>
        public OperationPrint(params ViewType[] theTypes)
            : base((int)OperationID.Print, theTypes)
        {
            // The dialog is created once per operation instance and reused on every start, so its
            // handlers are attached only here; values from an earlier run remain in it until the
            // read methods overwrite them.
            myDlg = new FormPrintDialog();
            myQuiteParams = null;
            // Choosing a view type only makes sense with several active types: OperationPrint(a)
            // gives a size of 1 and the choice is disabled, while OperationPrint(a, b) gives 2 and
            // enables it.
            int aSize = theTypes.GetLength(0);
            myDlg.EnableViewType = aSize > 1;
            myDlg.ApplyPressed += new EventHandler(onApplyPressed);
            myDlg.PreviewPressed += new EventHandler(onPreviewPressed);
            myDlg.PrintCalibration += new EventHandler(onPrintCalibration);
        }

        #endregion Constructor

        #region StartOperation

        /// <inheritdoc/>
        protected override void startOperation()
        {
            // Stays false when the dialog is cancelled or printing fails, which makes the
            // operation end with Abort.
            bool aIsPrinted = false;

            base.startOperation();

            // The reads fill the dialog from myDoc before it is shown, so it opens with the
            // document's current state and not with values left from the last run.
            readPrinterSettings();
            readSource();
            readCustomSettings();
            readCalibration();

            // Quick-print parameters only pick the tab; when they are null, the dialog keeps
            // whatever tab it already has.
            if (myQuiteParams != null)
            {
                myDlg.ActiveTab = myQuiteParams.ActiveTab;
            } // if

            // In Text mode the output is an exported file, so the layout controls are disabled.
            bool aEnableControls = myDoc.PrintMode != ViewPrintDocument.Mode.Text;

            myDlg.SetControlsAbility(aEnableControls);

            do
            {
                // Cleared before each showing, so the loop runs again only if the flag becomes
                // true during that showing or the printing that follows it.
                this.myIsPrintCancel = false;
                if (myDlg.ShowDialog(UILogicController.MainFrame as IWin32Window) == DialogResult.OK)
                {
                    // Settings are written back before printing so that Print uses the dialog
                    // values; this also sets mySettingsChanged.
                    applyAll();

                    aIsPrinted = printDocument();
                } // if OK
            }
            while (myIsPrintCancel);

            // If the loop ran several times, only the result of the last print decides between
            // Commit and Abort.
            if (aIsPrinted)
            {
                Commit();
            }
            else
            {
                Abort();
            } // else
        }

        #endregion StartOperation

        #region printDocument

        /// <summary>
        /// Выполняет печать.
        /// </summary>
        /// <returns>
        /// Признак успешного завершения операции.
        /// </returns>
        private bool printDocument()
        {
            // Records whether onBeginPrint is currently attached, so the catch block detaches it
            // only when the try block left it attached.
            bool aIsSubscribe = false;
            try
            {
                // In Text mode the viewer is exported to a file first, and the document then
                // prints that file using the model size that Export reports.
                if (myDoc.PrintMode == ViewPrintDocument.Mode.Text)
                {
                    string aFileName = getFileName();
                    SizeF aModelSize = SizeF.Empty;
                    if (Export(aFileName, false, out aModelSize))
                    {
                        myDoc.FileToPrint = aFileName;
                        myDoc.ModelSize = aModelSize;
                    } // if
                    else
                    {
                        _ = MessageBox.Show("It is impossible to export viewer in file.",  //SKIPTRANSLATION
                          Application.ProductName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                        // Returns before BeginPrint is subscribed, so nothing needs to be detached
                        // here.
                        return false;
                    } // else
                } // if

                // The handler is attached only for this Print call and removed right after it, so
                // repeated passes of the loop do not stack subscriptions.
                myDoc.BeginPrint += onBeginPrint;
                aIsSubscribe = true;
                Cursor aCurrCursor = Cursor.Current;
                _ = Cursors.WaitCursor;
                myDoc.Print();
                _ = Cursors.Default;
                myDoc.BeginPrint -= onBeginPrint;
                aIsSubscribe = false;
            } // try
            catch (Exception e)
            {
                if (aIsSubscribe)
                {
                    myDoc.BeginPrint -= onBeginPrint;
                } // if
                // The error is reported when the failure came before subscribing or while the
                // document still reports printing; in every case the method returns false.
                if (!aIsSubscribe || myDoc.IsPrinting)
                {
                    UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_PRINTING_ERROR", this), e);
                }

                return false;
            } // catch

            return true;
        }
        #endregion printDocument

        #region Stop/Abort Operation

        /// <inheritdoc/>
        protected override void stopOperation()
        {
            // Resets the mode to Metafile when the operation stops, so a Text mode set for one run
            // does not carry over into later ones.
            myDoc.PrintMode = ViewPrintDocument.Mode.Metafile;
        }

        /// <summary>
        /// Set by applyAll and cleared once abortOperation has reported it.
        /// </summary>
        private bool mySettingsChanged;
        /// <inheritdoc/>
        protected override void abortOperation()
        {
            base.abortOperation();
            // Apply, Preview or calibration may already have written dialog values into the
            // document even when the user then cancels, so listeners are still told that the
            // layout changed.
            if (mySettingsChanged)
            {
                if (SettingsChanged != null)
                {
                    SettingsChanged(this, null);
                }
                mySettingsChanged = false;
            }
        }

        #endregion Stop/Abort Operation

        #region SubItems

        /// <summary>
        /// Возвращает Операцию.
        /// </summary>
        public ViewPrintDocument PrintDocument => myDoc;

        #endregion SubItems

        #region ToString

        ///<inheritdoc/>
        public override string ToString() => OperationStack.ToString(this);
        #endregion ToString

        #region Settings

        #region ReadSource

        /// <summary>
        /// Считывает исходные данные.
        /// </summary>
        private void readSource()
        {
            myDlg.ViewType = ViewType;
            myDlg.PrintArea = PrintArea;
        }
        #endregion ReadSource

        #region ApplySource

        /// <summary>
        /// Применяет исходные данные.
        /// </summary>
        private void applySource()
        {
            ViewType = myDlg.ViewType;
            PrintArea = myDlg.PrintArea;
        }
        #endregion ApplySource

        #region ReadPrinterSettings

        /// <summary>
        /// Считывает настройки принтера.
        /// </summary>
        private void readPrinterSettings()
        {
            // The dialog receives a clone, so edits made in the dialog leave the document's
            // printer settings untouched until applyPrinterSettings copies them back.
            PrinterSettings aTemp = myDoc.PrinterSettings.Clone() as PrinterSettings;
            myDlg.PrinterSettings = aTemp;
        }
        #endregion ReadPrinterSettings

        #region ApplyPrinterSettings

        /// <summary>
        /// Возвращает настройки принтера.
        /// </summary>
        private void applyPrinterSettings()
        {
            // A second clone keeps the dialog and the document from sharing one PrinterSettings
            // object after the apply.
            myDoc.PrinterSettings = myDlg.PrinterSettings.Clone() as PrinterSettings;
        }

        #endregion ApplyPrinterSettings

        #region SettingsChanged

        /// <summary>
        /// Происходит при изменении настроек компоновки печати.
        /// </summary>
        public event EventHandler SettingsChanged;
        #endregion SettingsChanged

        #region applyAll

        /// <summary>
        /// Применяет все настройки.
        /// </summary>
        private void applyAll()
        {
            // Every button handler and the OK path call this, so all four groups always reach the
            // document together.
            applyPrinterSettings();
            applySource();
            applyCustomSettings();
            applyCalibration();
            mySettingsChanged = true;
        }
        #endregion applyAll

        #region readCustomSettings()

        /// <summary>
        /// Считывает пользовательские настройки.
        /// </summary>
        private void readCustomSettings()
        {
            myDlg.EnableColors = myDoc.EnableColors;
            myDlg.Inverse = myDoc.Inverse;
            myDlg.AutoRotate = myDoc.AutoRotate;
            myDlg.MirrorY = myDoc.MirrorY;
            myDlg.UsePath = myDoc.UsePath;
            myDlg.ScalingType = myDoc.ScalingType;
            myDlg.PagesType = myDoc.PagesType;
            myDlg.Overlap = myDoc.Overlap;

            // The coefficient stays 1 when there is no source view controller or viewport;
            // otherwise it is taken from the viewport's current scaling.
            float aScalingCoef = 1.0f;

            var aController = this.GetSrcViewController();
            if (aController != null)
            {
                ViewPort aPort = aController.VPort;
                if (aPort != null)
                {
                    aScalingCoef = (float)aPort.CalculateScaling();
                } // if
            } // if

            myDlg.ScalingCoef = aScalingCoef;
        }
        #endregion readCustomSettings()

        #region applyCustomSettings

        /// <summary>
        /// Применяет пользовательские настройки.
        /// </summary>
        private void applyCustomSettings()
        {
            myDoc.EnableColors = myDlg.EnableColors;
            myDoc.Inverse = myDlg.Inverse;
            myDoc.AutoRotate = myDlg.AutoRotate;
            myDoc.MirrorY = myDlg.MirrorY;
            myDoc.UsePath = myDlg.UsePath;
            myDoc.ScalingType = myDlg.ScalingType;
            myDoc.ScalingCoef = myDlg.ScalingCoef;
            myDoc.PagesType = myDlg.PagesType;
            myDoc.Overlap = myDlg.Overlap;

            // Only when UsePath is on is the current document's file name stored as the text to
            // print; otherwise StringToPrint keeps its earlier value.
            if (myDlg.UsePath)
            {
                myDoc.StringToPrint = UILogicController.Document.FileName;
            }
        }
        #endregion applyCustomSettings

        #region readCalibration

        /// <summary>
        /// Считывает настройки калибровки.
        /// </summary>
        private void readCalibration()
        {
            // Handlers are blocked so that the dialog's own change handlers do not react to values
            // set from code; the previous state is restored afterwards instead of simply
            // unblocking, which keeps an outer block in place.
            bool aState = myDlg.BlockEventHandlers(true);

            myDlg.IsLandscape = myDoc.IsLandscape;
            myDlg.XRect = myDoc.XRect;
            myDlg.YRect = myDoc.YRect;
            myDlg.XPrint = myDoc.XPrint;
            myDlg.YPrint = myDoc.YPrint;
            myDlg.XCorrect = myDoc.XCorrect;
            myDlg.YCorrect = myDoc.YCorrect;
            myDlg.UseCalibration = myDoc.UseCalibration;

            myDlg.BlockEventHandlers(aState);
        }
        #endregion readCalibration

        #region applyCalibration

        /// <summary>
        /// Применяет настройки калибровки.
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
            myDoc.IsLandscape = myDlg.IsLandscape;
        }
        #endregion applyCalibration

        #region onApplyPressed

        /// <summary>
        /// Обрабатывает событие нажатия кнопки "Применить".
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        private void onApplyPressed(object sender, EventArgs e)
        {
            // Writes the settings into the document while the dialog stays open, so the user can
            // keep editing.
            applyAll();
        }
        #endregion onApplyPressed

        #region onPreviewPressed

        /// <summary>
        /// Обрабатывает событие нажатия на кнопку "Предпросмотр печати".
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        private void onPreviewPressed(object sender, EventArgs e)
        {
            applyAll();
            // Preview starts only when the stack has a preview operation; IsValid lets it run
            // while this operation is active.
            IOperationController aOp = UILogicController.OperationStack.GetOperation((int)OperationID.PrintPreview);
            if (aOp != null)
            {
                UILogicController.OperationStack.StartOperation((int)OperationID.PrintPreview);
                // Afterwards ViewType and PrintArea are read back, so the dialog shows the values
                // the operation holds once the preview returns.
                myDlg.ViewType = ViewType;
                myDlg.PrintArea = PrintArea;
            } // if
        }
        #endregion onPreviewPressed

        #region onPrintCalibration

        /// <summary>
        /// Обрабатывает событие печати калибровчного прямоугольника.
        /// </summary>
        /// <param name="sender">
        /// Источник события.
        /// </param>
        /// <param name="e">
        /// Параметры события.
        /// </param>
        private void onPrintCalibration(object sender, EventArgs e)
        {
            applyAll();

            // The previous mode is restored after the calibration print whether it succeeded or
            // threw, so the next normal print uses that mode again.
            ViewPrintDocument.Mode aOldMode = myDoc.PrintMode;
            try
            {
                myDoc.PrintMode = ViewPrintDocument.Mode.Calibration;
                myDoc.Print();
            } // try
            catch (Exception eL)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_ERROR_DURING_PRINTING", this), eL);
            } // catch
            myDoc.PrintMode = aOldMode;
        }
        #endregion onPrintCalibration
        #endregion Settings

        #region IOperationController Members

        /// <inheritdoc/>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the print preview operation may start while this operation is active. Every other ID is
            // refused.
            return theOtherOperationID == (int)OperationID.PrintPreview;
        }
        #endregion IOperationController Members

        #region IParameterizable Members

        /// <inheritdoc/>
        public void SetParameter(object theParameter)
        {
            // Parameters of any other type are ignored, and myQuiteParams keeps its previous
            // value.
            if (theParameter is PrintQuiteParams)
            {
                myQuiteParams = (PrintQuiteParams)theParameter;
            }
        }
        #endregion IParameterizable Members
    }
}
