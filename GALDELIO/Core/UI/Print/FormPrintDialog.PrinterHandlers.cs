/*
 * Event handlers and public properties of a print dialog that keep the printer settings
 * (mySettings), the page settings (myPageSettings), the page preview panel (myDrawPanel) and the
 * input controls in step. Choosing a printer replaces mySettings and reloads the dialog from it.
 * The paper size, paper source, orientation and margin handlers write into myPageSettings and pass
 * bounds and margins on to the panel. While mySyncSettings is set, those handlers return without
 * writing anything. Preview, Print and Apply each call saveSettings first and act only if it
 * returns true.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;


namespace GALDELIO.Core.UI.Print {
    public partial class FormPrintDialog : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPrinterNameSelected(object theSender, System.Windows.Forms.TreeViewEventArgs e) {
            // The selected node's Tag holds the printer name. A null or empty tag clears the
            // status, location and comment labels, shows an exclamation box and leaves mySettings
            // unchanged.
            string printerName = (string)myPrinterList.SelectedNode.Tag;
            if (String.IsNullOrEmpty(printerName)) {
                myStatusLbl.Text = "";
                myLocationLbl.Text = "";
                myCommentLbl.Text = "";
                MessageBox.Show(this, TranslationController.tr("GALDELIO.Core.FormPrintDialog.DefaultPrinter", this),
                    TranslationController.tr("GALDELIO.Core.FormPrintDialog.Info", this), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Settings are rebuilt only when the name differs, so selecting the current printer
            // again keeps its settings, including anything changed through Properties.
            if (mySettings.PrinterName != printerName) {
                mySettings = new PrinterSettings();
                mySettings.PrinterName = printerName;
                initSettings();
                // Validity is checked after initSettings has run, so an invalid printer still
                // becomes the current settings; the error box only reports the problem.
                if (!mySettings.IsValid) {
                    MessageBox.Show(this, String.Format(TranslationController.tr("GALDELIO.Core.FormPrintDialog.SelectPrinter", this), printerName),
                        TranslationController.tr("GALDELIO.Core.FormPrintDialog.Error", this), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onCopyNumberChanged(object sender, EventArgs e) {
            // Collation only matters for more than one copy. At one copy the checkbox is disabled,
            // but its checked state is kept.
            bool collate = myCopyNumber.Value > 1;
            myCollateCheck.Enabled = collate;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onCollateCheckedChanged(object sender, EventArgs e) {
            // The picture follows the checkbox, showing the enabled or disabled collate image.
            if (myCollateCheck.Checked) {
                myCollatePicture.Image = imageCollateEnabled;
            } else {
                myCollatePicture.Image = imageCollateDisabled;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPageRangeCheckedChanged(object theSender, EventArgs theArgs) {
            // Checking the range option moves focus into the range edit and selects its text.
            // Focusing the edit sets Checked to true, which is already true, so these two handlers
            // do not call each other in a loop.
            if (myPageRangeBtn.Checked) {
                myPageRangeEdit.Focus();
                myPageRangeEdit.SelectAll();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPageRangeFocused(object theSender, EventArgs theArgs) {
            // Clicking or tabbing into the range edit selects the page-range option on its own.
            myPageRangeBtn.Checked = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onNumericKeyPress(object theSender, System.Windows.Forms.KeyPressEventArgs theArgs) {
            // Digits, the culture separator, backspace and any key pressed with Alt or Control
            // held all pass. Anything else is marked handled and dropped. For example, '5' passes,
            // 'a' is dropped and Ctrl+V passes. The separator is compared with a one-character
            // string, so only a single-character separator can match.
            if (Char.IsDigit(theArgs.KeyChar)) {
                return;
            }
            String separator = myCultureSeparator;
            if (separator == theArgs.KeyChar.ToString()) {
                return;
            }
            if (theArgs.KeyChar == '\b') {
                return;
            }
            if ((ModifierKeys & (Keys.Alt | Keys.Control)) != Keys.None) {
                return;
            }
            theArgs.Handled = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPreviewPressed(object sender, EventArgs e) {
            // Preview passes false to saveSettings, unlike Print and Apply. The event is raised
            // only if saving succeeds and a subscriber exists.
            if (saveSettings(false) && PreviewPressed != null) {
                PreviewPressed(this, new EventArgs());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPrintPressed(object sender, EventArgs e) {
            // Setting DialogResult to OK ends a modal ShowDialog. If saving fails, the dialog
            // stays open.
            if (saveSettings(true)) {
                this.DialogResult = DialogResult.OK;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onApplyPressed(object sender, EventArgs e) {
            // Apply saves the same way as Print but keeps the dialog open and raises ApplyPressed
            // instead.
            if (saveSettings(true) && ApplyPressed != null) {
                ApplyPressed(this, new EventArgs());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onProperties(object sender, EventArgs e) {
            // The current mySettings object is passed to the properties dialog.
            // initPageSettings(false) then refreshes the page controls so they show any changes.
            PrintPropertiesDialog.ShowDialog(this, mySettings);
            initPageSettings(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onFindPrinter(object sender, EventArgs e) {
            // The printer list and settings are reloaded only when the preferences dialog returns
            // true.
            bool result = PrintPreferencesDialog.ShowDialog(this);
            if (result) {
                initPrinters();
                initSettings();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPaperSizeChanged(object theSender, EventArgs e) {

            // The as-cast yields null for any item that is not a PaperSize. After storing the
            // size, the panel bounds and the calibration rectangle are recomputed.
            PaperSize paperSize = myPaperSizeCombo.SelectedItem as PaperSize;
            if (mySyncSettings) {
                return;
            }

            myPageSettings.PaperSize = paperSize;
            myDrawPanel.PageBounds = myPageSettings.Bounds;
            updateCalibrationRect(false, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onPaperSourceChanged(object theSender, EventArgs e) {
            PaperSource paperSource;

            if (!mySyncSettings) {
                // The paper source is only stored; nothing is redrawn for it.
                paperSource = myPaperSourceCombo.SelectedItem as PaperSource;
                myPageSettings.PaperSource = paperSource;
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onOrientationChanged(object theSender, EventArgs e) {

            bool landscapeChanged = false;
            Margins margins;

            if (mySyncSettings) {
                return;
            }

            // Nothing is rotated unless the landscape option and the stored orientation disagree.
            // The sync flag stops the margin edits changed below from re-entering onMarginChanged
            // while the swap is only half done.
            if (myPageSettings.Landscape != myLandscapeBtn.Checked) {
                landscapeChanged = true;
                mySyncSettings = true;

                // Margins take (left, right, top, bottom). Going from landscape to portrait with
                // L10 R20 T30 B40 gives L30 R40 T20 B10. Going back the other way restores L10 R20
                // T30 B40, so the two branches are exact inverses.
                if (myPageSettings.Landscape) {
                    margins = new Margins(myPageSettings.Margins.Top, myPageSettings.Margins.Bottom,
                        myPageSettings.Margins.Right, myPageSettings.Margins.Left);
                } else {
                    margins = new Margins(myPageSettings.Margins.Bottom, myPageSettings.Margins.Top,
                        myPageSettings.Margins.Left, myPageSettings.Margins.Right);
                }

                myPageSettings.Margins = margins;
                // convert the unit from hundredths of a mm to 1000th of an inch
                margins = PrinterUnitConvert.Convert(margins,
                    PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch);
                // The panel gets a tenth of the converted margin. For example, 100 becomes 10.
                myDrawPanel.PageMarginsLeft = (int)Math.Round(0.1 * margins.Left);
                myDrawPanel.PageMarginsRight = (int)Math.Round(0.1 * margins.Right);
                myDrawPanel.PageMarginsTop = (int)Math.Round(0.1 * margins.Top);
                myDrawPanel.PageMarginsBottom = (int)Math.Round(0.1 * margins.Bottom);

                // The edit values are rotated in the same direction as the Margins above. When
                // leaving landscape, left takes top, top takes right, right takes bottom and
                // bottom takes the old left. This keeps the edits matching the stored margins.
                double temp = myMarginLeftEdt.Value;
                if (myPageSettings.Landscape) {
                    myMarginLeftEdt.Value = myMarginTopEdt.Value;
                    myMarginTopEdt.Value = myMarginRightEdt.Value;
                    myMarginRightEdt.Value = myMarginBottomEdt.Value;
                    myMarginBottomEdt.Value = temp;
                } else {
                    myMarginLeftEdt.Value = myMarginBottomEdt.Value;
                    myMarginBottomEdt.Value = myMarginRightEdt.Value;
                    myMarginRightEdt.Value = myMarginTopEdt.Value;
                    myMarginTopEdt.Value = temp;
                }

                // The flag is cleared before Landscape is updated. Landscape must change only
                // after the rotation, because both branches above test its old value.
                mySyncSettings = false;

                myPageSettings.Landscape = myLandscapeBtn.Checked;
            }

            // refresh GUI
            myDrawPanel.PageBounds = myPageSettings.Bounds;

            // The calibration rectangle is recomputed only when the orientation actually flipped,
            // and with true as its second argument, unlike the paper size handler.
            if (landscapeChanged) {
                updateCalibrationRect(false, true);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onMarginChanged(object theSender, EventArgs e) {
            if (mySyncSettings) {
                return;
            }
            // Margin edits can fire while myPageSettings is still null, so this guard skips them.
            if (myPageSettings == null) {
                return;
            }

            // Edit values are multiplied by 100 and truncated, giving hundredths of a millimetre,
            // which the conversion below expects. For example, 12.345 becomes 1234.
            int left = (int)(myMarginLeftEdt.Value * 100);
            int right = (int)(myMarginRightEdt.Value * 100);
            int top = (int)(myMarginTopEdt.Value * 100);
            int bottom = (int)(myMarginBottomEdt.Value * 100);

            Margins margins = new Margins(left, right, top, bottom);
            myPageSettings.Margins = margins;

            // convert the unit from hundredths of a mm to 1000th of an inch
            margins = PrinterUnitConvert.Convert(margins,
                PrinterUnit.HundredthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch);

            // A tenth of thousandths of an inch is hundredths of an inch. For example, 1000
            // hundredths of a millimetre converts to about 394, which the panel receives as 39.
            myDrawPanel.PageMarginsLeft = (int)Math.Round(0.1 * margins.Left);
            myDrawPanel.PageMarginsRight = (int)Math.Round(0.1 * margins.Right);
            myDrawPanel.PageMarginsTop = (int)Math.Round(0.1 * margins.Top);
            myDrawPanel.PageMarginsBottom = (int)Math.Round(0.1 * margins.Bottom);
        }

        /// <summary>
        /// Color output and inverse are kept mutually exclusive by these setters. Setting this to
        /// true unchecks and disables inverse; setting it to false re-enables inverse but leaves it
        /// unchecked.
        /// </summary>
        public bool EnableColors {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return myEnableColorsChk.Checked;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                myEnableColorsChk.Checked = value;
                myInverseChk.Enabled = !value;
                if (value) {
                    myInverseChk.Checked = false;
                }
            }
        }
        /// <summary>
        /// This mirrors EnableColors: setting inverse to true unchecks and disables the color
        /// checkbox.
        /// </summary>
        public bool Inverse {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return myInverseChk.Checked;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                myInverseChk.Checked = value;
                myEnableColorsChk.Enabled = !value;
                if (value) {
                    myEnableColorsChk.Checked = false;
                }
            }
        }
        /// <summary>
        /// Auto-rotate is a plain pass-through to its checkbox and has no coupling to the other
        /// options.
        /// </summary>
        public bool AutoRotate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return myAutoRotateChk.Checked;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                myAutoRotateChk.Checked = value;
            }
        }
    }
}
