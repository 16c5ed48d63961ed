/*
 * Exports the drawing to an image file that the user chooses in a file dialog. startOperation
 * fills the dialog's two combo boxes, one with the view types passed to the constructor and one
 * with the four print areas, and preselects the current ViewType and PrintArea when they are set.
 * After the user confirms, the chosen values are written back to those properties, the base Export
 * writes a temporary file, and that file is moved onto the chosen path. Every path ends in Commit
 * or Abort, and both of those run removeEMF before the base handling.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Core.UI.Print
{
    /// <summary>
    /// Operation for exporting the graphics into an image-file.
    /// </summary>
    public sealed class OperationExportToImage : OperationPrintBase
    {
        /// <summary>
        /// Folder the dialog opens in; it starts as a relative path and is replaced by the folder
        /// of each chosen file, so later runs of this instance reopen there.
        /// </summary>
        private string myInitialDir;
        /// <summary>
        /// Default ctor.
        /// </summary>
        public OperationExportToImage(params ViewType[] theTypes)
            : base((int)OperationID.ExportToImage, theTypes)
        {
            myInitialDir = @"..\data";
        }
        /// <inherit cref="OperationPrintBase.startOperation"/>
        protected override void startOperation() {
            IMessageController messageController = UILogicController.MessageController;
            FileDialogEx dlg = new FileDialogEx();
            // With no view types the first combo box would have nothing to choose, so the
            // operation aborts before any dialog is shown.
            if (myViewTypes.Count == 0)
            {
                messageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_FAILED_TO_INIT_DIALOG", this));
                Abort();
                return;
            }
            dlg.UseCombo2 = true;
            dlg.Title = TranslationController.tr("MSG_EXPORT_TO_IMAGE", this);
            dlg.InitialDirectory = myInitialDir;
            dlg.Filter = @"Bitmap (*.bmp)|*.bmp|JPEG(*.JPG;*.JPEG)|*.JPG;*.JPEG";
            dlg.Filter += @"|Metafile(*.emf)|*.emf";
            dlg.Filter += @"|Portable Network Graphics(*.png)|*.png";
            dlg.FilterIndex = 0;
            dlg.DefaultExt = "bmp";
            dlg.RestoreDirectory = true;
            // -- Add combobox items
            BaseDescriptorObject[] objects = new BaseDescriptorObject[myViewTypes.Count];
            // Index into objects, advanced once per view type so each descriptor keeps the same
            // order as myViewTypes.
            int i = 0;
            foreach(ViewType viewType in myViewTypes) {
                string name = TranslationController.tr(Tool.ToName(viewType), this);
                objects[i] = new BaseDescriptorObject((int)viewType, name);
                i++;
            }
            dlg.LabelText = TranslationController.tr("MSG_PARAMETERS", this);
            dlg.InitCustomObjects(objects);
            // The array is reused for the second combo box, which always lists the same four print
            // areas.
            objects = new BaseDescriptorObject[4];
            objects[0] = new BaseDescriptorObject((int)PrintArea.All, TranslationController.tr("MSG_ALL_VISIBLE", this));
            objects[1] = new BaseDescriptorObject((int)PrintArea.View, TranslationController.tr("MSG_VIEW", this));
            objects[2] = new BaseDescriptorObject((int)PrintArea.Visible, TranslationController.tr("MSG_FULL_LAYOUT", this));
            objects[3] = new BaseDescriptorObject((int)PrintArea.Selection, TranslationController.tr("MSG_SELECTION", this));
            dlg.InitCustomObjects2(objects);
            {
                // SelectedObject
                if(ViewType != ViewType.None) {
                    // Preselects the view type from an earlier run or from the base settings, and
                    // only when one is set.
                    BaseDescriptorObject descriptorObject = new BaseDescriptorObject((int)ViewType, Tool.ToName(ViewType));
                    dlg.SelectedObject = descriptorObject;
                }
                {
                    // SelectedObject2
                    if(PrintArea != PrintArea.Undefined) {
                        BaseDescriptorObject bdo = new BaseDescriptorObject((int)PrintArea, Tool.ToName(PrintArea));
                        dlg.SelectedObject2 = bdo;
                    }
                    // Cancelling the dialog is reported as information, not as an error, and
                    // aborts.
                    if (!dlg.ShowDialog(UILogicController.MainFrame))
                    {
                        messageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("MSG_DIALOG_CLOSED_WITHOUT_SAVING_IMAGE", this));
                        Abort();
                        return;
                    }
                    {
                        try
                        {
                            string path = dlg.FileName;
                            if (path == "")
                                MessageBox.Show(TranslationController.tr("MSG_FILE_NAME_IS_NOT_SELECTED", this), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            myInitialDir = Directory.GetParent(path).FullName;
                            // The dialog's choices replace the stored PrintArea and ViewType, so
                            // getFileName and Export below use the values the user picked.
                            PrintArea = (PrintArea)((BaseDescriptorObject)dlg.SelectedObject2).ID;
                            ViewType = (ViewType)((BaseDescriptorObject)dlg.SelectedObject).ID;
                            string fileName = getFileName();
                            // Adds the extension of the chosen file: choosing board.png gives
                            // getFileName() plus ".png".
                            fileName += new FileInfo(path).Extension;
                            SizeF size = SizeF.Empty;
                            // A false result from Export aborts at once, so the file checks below
                            // run only after a successful export.
                            if (!Export(fileName, true, out size))
                            {
                                messageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_IMPOSSIBLE_TO_EXPORT_VIEWER_IN_FILE", this));
                                Abort();
                                return;
                            }
                            // Export can report success without the file existing, so that case
                            // aborts with the same error message.
                            if (File.Exists(fileName))
                            {
                                // File.Move throws if the target already exists, so an older file
                                // at the chosen path is deleted first.
                                if (File.Exists(path))
                                    File.Delete(path);
                                File.Move(fileName, path);
                                messageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("MSG_EXPORT_TO_IMAGE_IS_DONE", this));
                                Commit();
                            }
                            else
                            {
                                messageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_IMPOSSIBLE_TO_EXPORT_VIEWER_IN_FILE", this));
                                Abort();
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception in these steps, from path handling, export or the file
                            // move, is reported as severe together with its text, and the
                            // operation aborts.
                            messageController.AddMessage(MSG_TYPE.MSG_SEVERE, TranslationController.tr("MSG_EXCEPTION_EXPORTING_TO_IMAGE", this) + e.ToString());
                            Abort();
                        }
                    }
                }
            }
        }
        /// <inherit cref="OperationPrintBase.stopOperation"/>
        protected override void stopOperation() { }
        /// <inherit cref="OperationPrintBase.abortOperation"/>
        protected override void abortOperation()
        {
            // removeEMF runs before the base handling here and in commitOperation, so both ways of
            // ending the operation do the same cleanup.
            removeEMF();
            base.abortOperation();
        }
        /// <inherit cref="OperationPrintBase.commitOperation"/>
        protected override void commitOperation()
        {
            removeEMF();
            base.commitOperation();
        }
        /// <inherit cref="OperationPrintBase.resumeOperation"/>
        protected override void resumeOperation() { }
        /// <inherit cref="OperationPrintBase.suspendOperation"/>
        protected override void suspendOperation() { }
    }
}
