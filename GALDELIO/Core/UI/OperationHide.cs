/*
 * Hides the current selection by erasing the selected object IDs from the display for every view
 * type in myViewTypes, then redisplaying each layout view with those same IDs and the shared
 * progress reporter. The operation commits itself at the end of its start step, so it completes in
 * one pass.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

using GALDELIO.Core.IContracts;

using GALDELIO.Core.Utility;

using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This operation marks the selection of objects as hidden.
    /// </summary>
    public class OperationHide : OperationController
    {
        /// <summary>
        /// Always returns true, so this operation is granted in every state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean IsGranted()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // The selection is read once, and the same ID list drives both the erase and the
            // redisplay.
            IList<Int32> selectionIDs = ((SelectionController)UILogicController.SelectionController).Selected();
            DisplayController displayController = (DisplayController)UILogicController.DisplayController;

            // If myViewTypes is empty, nothing is erased, but layout views are still redisplayed.
            foreach (ViewType viewType in myViewTypes)
            {
                displayController.EraseObjects(selectionIDs, viewType);
            }

            IProgressable progressable = (IProgressable)UILogicController.Progressable;

            DisplayController layoutDisplayController = (DisplayController)UILogicController.DisplayController;
            foreach (IDisplayView dispView in layoutDisplayController.DisplayViews(ViewType.ILayoutView))
            {
                dispView.Redisplay(selectionIDs, progressable);
            }

            // Committing here ends the operation straight after it starts.
            this.Commit();
        }

        /// <summary>
        /// These hooks are empty because the operation keeps no state of its own to undo or pause.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            return OperationStack.ToString(this);
        }
    }
}
