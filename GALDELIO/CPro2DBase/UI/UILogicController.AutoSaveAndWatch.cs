namespace GALDELIO.CPro2DBase.UI
{
#region USING_DIRECTIVES

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.SystemInfo;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase;
using EventArgs=System.EventArgs;
using IContracts=GALDELIO.Core.IContracts;

#endregion USING_DIRECTIVES

/// <summary>
/// Initializes your own singleton instance, which acts as an interface between user interface and normal logic.
/// </summary>
public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
{
    #region AUTO SAVE and AUTO WATCH

    protected override bool isIdle()
    {
        // The second argument false is passed so the lookup is for the layout editor without
        // creating it.
        OperationGeomEditor geomEditor = OperationStack.GetOperation((int)OperationID.GeomEditor, false) as OperationGeomEditor;
        if (geomEditor != null)
        {
            // Idle if only edit3D is open (no unfinished geometry operation).
            if (geomEditor.IsEdit3D)
                return true;

            if (geomEditor.GeometryInCreation)
                return false;
        }

        // Without a geometry editor, or with one not creating geometry, the base rules decide.
        return base.isIdle();
    }
    protected override void connectAutoSave()
    {
        OperationGeomEditor geomEditor = OperationStack.GetOperation((int)OperationID.GeomEditor, false) as OperationGeomEditor;
        // Auto save fires when the geometry editor stops; without it the base hook is used.
        if (geomEditor != null)
            geomEditor.Stopped += new EventHandler<Core.IContracts.EventArgs.EventArgs>(this.autoSave);
        else
            base.connectAutoSave();
    }
    protected override void disconnectAutoSave(object theSender)
    {
        // A new delegate for the same method removes the handler added in connectAutoSave, as
        // delegate equality compares target and method.
        if (theSender is OperationGeomEditor)
            ((OperationGeomEditor) theSender).Stopped -= new EventHandler<Core.IContracts.EventArgs.EventArgs>(this.autoSave);
        else
            base.disconnectAutoSave(theSender);
    }

    /// <summary>
    /// Checks the imported files for modifications when idle, otherwise waits for the running operation to stop.
    /// </summary>
    protected void autoWatch(object theSender, EventArgs theArgs)
    {
        // The timer is stopped first so no second tick can arrive while the check or its message
        // box is running; it is restarted only after an idle check completed.
        this.myWatchModeTimer.Stop();
        // The sender may be an operation that raised Stopped; its handler is detached here so each
        // stop triggers one check only.
        this.disconnectAutoWatch(theSender);

        if (this.isIdle())
        {
            this.checkModificationTime();
            this.myWatchModeTimer.Start();
        }
        else
        {
            // Not idle: no timer restart, the next check happens when the running operation stops.
            this.connectAutoWatch();
        }
    }
    /// <summary>
    /// Waits for the active operation to stop before watching again.
    /// </summary>
    protected virtual void connectAutoWatch()
    {
        if (OperationStack.CurrentOperation != null)
        {
            Core.IContracts.IOperationController iOpController =
                OperationStack.CurrentOperation;

            // Only an active operation will raise Stopped later; hooking an inactive one would
            // leave watching stalled.
            if (iOpController.State == IContracts.OperationState.Active)
                iOpController.Stopped += new EventHandler<Core.IContracts.EventArgs.EventArgs>(autoWatch);
        }
    }

    /// <summary>
    /// Stops waiting for the given operation.
    /// </summary>
    protected virtual void disconnectAutoWatch(object theSender)
    {
        if (theSender is IContracts.IOperationController)
            (theSender as IContracts.IOperationController).Stopped -= new EventHandler<Core.IContracts.EventArgs.EventArgs>(autoWatch);
    }

    /// <summary>
    /// Relaunch timer with new interval or stop autoWatch.
    /// </summary>
    private void updateWatchMode()
    {
        if (this.myPrefController.GetBoolValue(null, 1050))
        {
            int vMinutes = this.myPrefController.GetIntegerValue(null, 1051);

            // Example: 5 minutes gives an interval of 300000 ms.
            this.myWatchModeTimer.Interval = vMinutes * 60000; // minute * 60 sec * 1000 msec
            // Setting Interval alone does not start a stopped timer, so the timer is started only
            // when it is not already running.
            if (!this.myWatchModeTimer.Enabled)
                this.myWatchModeTimer.Start();
        }
        else
        {
            this.myWatchModeTimer.Stop();
        }
    }

    /// <summary>
    /// Checks if imported files have been modified since importing them and offers then to reload.
    /// </summary>
    protected void checkModificationTime()
    {
        // Nothing is checked without a valid open project.
        if (this.CurrentProjectDocument != null && this.CurrentProjectDocument.IsValid)
        {
            ImportModel vImportModel = new ImportModel(this.CurrentProjectDocument);
            IList<Int32> vObjects = this.CurrentProjectDocument.GetObjects(ObjectType.Importer);
            // Stays null when no file changed, which is how the prompt is skipped.
            String vFileNames = null;
            foreach (Int32 vObject in vObjects)
            {
                String vImportFile = "";
                String vFileName = null;
                String vType = null;
                String vFileTime = null;
                String vOriginalFileName = null;
                IList<String> importFilter = null;
                vImportModel.GetImportProperties(vObject,
                                                 out vImportFile, out vFileName, out vType, out vFileTime,
                                                 out vOriginalFileName, out importFilter);

                // abort if there is no file
                if (vImportFile == "")
                    continue;

                // Importers without a stored time cannot be compared and are skipped.
                if (vFileTime == "")
                    continue;

                // check the modification time and creation time of the file 
                DateTime vFileCreation = new DateTime(Convert.ToInt64(vFileTime));
                FileInfo vFileInfo = new FileInfo(vImportFile);

                // The stored time is a tick count written back on every detected change, so a file
                // triggers the prompt once per modification and not again on the next timer tick,
                // even if the user cancels.
                if (vFileCreation != DateTime.MinValue && vFileInfo.LastWriteTime > vFileCreation)
                {
                    // refresh the modification time
                    vImportModel.SetFileCreationTime(vObject, vFileInfo.LastWriteTime.Ticks.ToString());

                    vFileNames += "'" + vFileInfo.Name + "'\n";
                }
            }

            if (vFileNames != null)
            {
                // Drops the trailing "\n" after the last quoted name, so "'a.dxf'\n'b.dxf'\n"
                // becomes "'a.dxf'\n'b.dxf'".
                vFileNames = vFileNames.Remove(vFileNames.Length - 1);

                CProMessageBox vReloadFilesMessageBox = new CProMessageBox();
                vReloadFilesMessageBox.MessageCaption = Core.Utility.TranslationController.tr("FORM_RELOAD_MODIFIED_FILES", this);
                vReloadFilesMessageBox.MessageText = Core.Utility.TranslationController.format("FORM_FILE_MODIFIED", this, new object[] { vFileNames });
                vReloadFilesMessageBox.UpdateIcon(MessageBoxIcon.Question);
                vReloadFilesMessageBox.SetMessageBoxButtons(MessageBoxButtons.OKCancel);
                vReloadFilesMessageBox.SetButtonText(CProStdButton.Cancel, Core.Utility.TranslationController.tr("FORM_SAVE_AS_FIRST", this));
                if (vReloadFilesMessageBox.UIShow() == DialogResult.OK)
                {
                    // reload the modified files
                    OperationStack.StartOperation((int)OperationID.Reimport);
                }
            }
        }
    }

    #endregion AUTO SAVE and AUTO WATCH

    /// <summary>
    /// Merges text objects with geometry objects as text objects are only containers for geometry objects. <br />
    /// The distinction between both has no meaning.
    /// </summary>
    /// <param name="aObjToType">IN: Objects to their types.</param>
    /// <param name="aTypeToObjs">IN/OUT: Types to their objects.</param>
    private void combineGeomAndTextObjects(Dictionary<Int32, ObjectType> aObjToType, ref Dictionary<ObjectType, IList<Int32>> aTypeToObjs)
    {
        // merge text or normal objects or both
        if (aTypeToObjs.ContainsKey(ObjectType.TextObject))
        {
            // When both keys exist, the text object ids are appended to the normal object list;
            // the cast assumes that list is a List<Int32>. Otherwise the normal object key shares
            // the same list instance as the text object key.
            if (aTypeToObjs.ContainsKey(ObjectType.NormalObject))
                (aTypeToObjs[ObjectType.NormalObject] as List<Int32>).AddRange(aTypeToObjs[ObjectType.TextObject]);
            else
                aTypeToObjs[ObjectType.NormalObject] = aTypeToObjs[ObjectType.TextObject];
        }
    }

    /// <summary>The open project's document, as the import check reads it.</summary>
    protected OccDocument CurrentProjectDocument
    {
        get { return Document as OccDocument; }
    }
}
}
