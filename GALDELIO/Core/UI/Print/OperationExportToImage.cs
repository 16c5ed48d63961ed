/*
 * Shows a save dialog where the user picks an image file plus a view type and print area, then
 * exports that view to an image and moves it to the chosen path. The base class's operation
 * lifecycle drives it: startOperation does all the work and reports through Commit or Abort, and
 * the commit and abort overrides both call removeEMF before handing over to the base.
 * myInitialDir, ViewType and PrintArea stay on the instance, so the next dialog reopens with the
 * last folder and selections.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.Print
{
    using Utility = GALDELIO.Core.Utility.TranslationController;
    using UtilityDescriptor = GALDELIO.Core.Utility.BaseDescriptorObject;

    /// <summary>
    /// Export to image.
    /// </summary>
    public sealed class OperationExportToImage : OperationPrintBase
    {
        #region operation methods

        protected override void startOperation()
        {
            IMessageController messageController = UILogicController.MessageController;

            #region set dialog
            FileDialogEx fd = new FileDialogEx();
            if (myViewTypes.Count == 0)
            {
                messageController.AddMessage(MSG_TYPE.Warning,
                    Utility.tr("exportNoViewTypesStr", this));
                Abort();
            }
            // Turns on the second combo, which is filled below with the print-area choices.
            fd.UseCombo2 = true;
            fd.Title = Utility.tr("exportImageTitle", this);
            fd.InitialDirectory = myInitialDir;
            fd.Filter = "BMP *.bmp|*.bmp|GIF *.gif|*.gif|";
            fd.Filter = fd.Filter + "JPEG *.jpeg;*.jpg|*.jpg;*.jpeg|";
            fd.Filter = fd.Filter + "PNG *.png|*.png";
            fd.FilterIndex = 0;
            fd.DefaultExt = "png";
            fd.RestoreDirectory = true;

            // Each descriptor's ID is the enum's integer value and its text is the translated
            // name, so the selection can be cast straight back to ViewType after the dialog
            // closes.
            UtilityDescriptor[] combo1Objects = new UtilityDescriptor[myViewTypes.Count];
            int index = 0;
            foreach (ViewType theType in myViewTypes)
            {
                string theTypeName = (String)Utility.tr(Tool.ToName(theType), this);
                combo1Objects[index] = new UtilityDescriptor((int)theType, theTypeName);
                index++;
            }
            fd.LabelText = Utility.tr("exportPrintArea", this);
            fd.InitCustomObjects(combo1Objects);

            // Print-area choices in a fixed order: undefined, selected, current viewport, project.
            UtilityDescriptor[] combo2Objects = new UtilityDescriptor[4];
            combo2Objects[0] = new UtilityDescriptor(
                (int)PrintArea.Undefined, Utility.tr("printarea_undefined", this));
            combo2Objects[1] = new UtilityDescriptor(
                (int)PrintArea.Selected, Utility.tr("printarea_selected", this));
            combo2Objects[2] = new UtilityDescriptor(
                (int)PrintArea.CurrentViewPort, Utility.tr("printarea_currentviewport", this));
            combo2Objects[3] = new UtilityDescriptor(
                (int)PrintArea.Project, Utility.tr("printarea_project", this));
            fd.InitCustomObjects2(combo2Objects);

            // Earlier choices are preselected only when set; Undefined leaves the dialog's default
            // selection.
            if (ViewType != ViewType.Undefined)
            {
                fd.SelectedObject = new UtilityDescriptor((int)ViewType, Tool.ToName(ViewType));
            }
            if (PrintArea != PrintArea.Undefined)
            {
                fd.SelectedObject2 = new UtilityDescriptor((int)PrintArea, Tool.ToName(PrintArea));
            }

            if (!fd.ShowDialog(UILogicController.MainFrame))
            {
                messageController.AddMessage(MSG_TYPE.Info,
                    Utility.tr("exportImageCancelStr", this));
                Abort();
                return;
            }
            #endregion

            try
            {
                #region export process
                string fileName = (string)fd.FileName;
                if (fileName == "")
                {
                    MessageBox.Show(Utility.tr("exportNoFileNameStr", this), Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Directory.GetParent gives the folder holding the chosen file, for example a
                // folder path for a file inside it.
                myInitialDir = Directory.GetParent(fileName).FullName; // store for next dialog
                // IDs come back from the descriptors built above and are cast to their enums to
                // become the operation's current settings.
                PrintArea = (PrintArea)((UtilityDescriptor)fd.SelectedObject2).ID;
                ViewType = (ViewType)((UtilityDescriptor)fd.SelectedObject).ID;

                // The export is written under getFileName() plus the dialog's extension, then
                // renamed to the user's path. Picking a file ending ".jpg" makes
                // FileInfo.Extension return ".jpg", so theName becomes getFileName() + ".jpg".
                string theName = getFileName();
                theName = theName + new FileInfo(fileName).Extension; // use extension from saveFileDialogue
                SizeF mySize = SizeF.Empty;
                if (Export(theName, true, out mySize) == false)
                {
                    messageController.AddMessage(MSG_TYPE.Warning,
                        Utility.tr("printNotPossible", this));
                    Abort();
                    return;
                }
                
                // Success is judged by the exported file existing on disk, not only by Export's
                // return value.
                if (File.Exists(theName))
                {
                    // File.Move throws IOException when the destination exists, so any earlier
                    // file at the chosen path is removed first.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName); // fileName is just for confirmation
                    }
                    File.Move(theName, fileName);

                    messageController.AddMessage(MSG_TYPE.Info,
                        Utility.tr("dataSaveOk", this));
                    Commit();
                }
                else
                {
                    messageController.AddMessage(MSG_TYPE.Warning,
                        Utility.tr("dataSaveFailed", this));
                    Abort();
                }
                #endregion
            }
            catch (IOException)
            {
                // I/O failures from the delete or move become a warning; any other exception is
                // logged as an error with its text appended; both abort.
                messageController.AddMessage(MSG_TYPE.Warning,
                    Utility.tr("dataSaveFailed", this));
                Abort();
            }
            catch (Exception ex)
            {
                messageController.AddMessage(MSG_TYPE.Error,
                    Utility.tr("dataSaveFailed", this) + ex);
                Abort();
            }
        }


        /// <summary>
        /// Stop, resume and suspend do nothing, as the whole export runs inside startOperation.
        /// </summary>
        protected override void stopOperation()
        {
        }


        protected override void abortOperation()
        {
            // Runs before the base abort so the same cleanup happens on failure as on commit.
            removeEMF();
            base.abortOperation();
        }

        protected override void commitOperation()
        {
            // Same cleanup as abort, run before the base commit.
            removeEMF();
            base.commitOperation();
        }

        protected override void resumeOperation()
        {
        }

        protected override void suspendOperation()
        {
        }

        #endregion
    }
}
