using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using TD.SandDock;

namespace GALDELIO.Core.UI
{
    // +---------------------------------------------------+
    // |                 class OperationShowView           |
    // +---------------------------------------------------+
    /// <summary>
    /// Shows a view, that is associated with a specified Operation.
    /// </summary>
    public class OperationShowView : OperationController, IVariform
    {
        public OperationShowView()
            : base((int)OperationID.SHOW_VIEWDIALOG)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SwitchModeOnOff(int theMode, bool theOn)
        {
            // This only opens or closes the view; menu items are refreshed only when
            // SynchronizeViewMenuItems is called.
            ActivatedOrHiddenView(theMode, theOn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsModeOnOff(int theMode)
        {
            // A mode without a docked view is passed on as null; the result then depends on how
            // IsDockableVisible handles null.
            DockControl myView = getView(theMode);

            return FormUtilities.IsDockableVisible(myView, true);
        }

        /// <summary>
        /// Returning true for any operation ID lets this be started on top of any running
        /// operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid(int theOtherOperationID)
        {
            // In this implementation this Operation can always started on top
            // of another Operation. So, just returns true.

            return true;
        }

        /// <summary>
        /// The lifecycle overrides are empty because showing or hiding a view keeps no state
        /// between steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void commitOperation()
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
        protected override void abortOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivatedOrHiddenView(int theMode, bool theChecked)
        {
            // Get the view

            DockControl myView = getView(theMode);

            if (myView != null)
            {
                // A null view makes the switch a silent no-op; no exception reaches the caller.
                if (theChecked)
                {
                    // The view is opened before localization, so LocalizeObject runs on a view
                    // that is already shown.
                    myView.Open();

                    // Ensure localization !
                    if (myView is ILocalizableForm)
                        (myView as ILocalizableForm).LocalizeObject();
                }
                else
                {
                    myView.Close();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DockControl getView(int theMode)
        {
            DockControl myResultView = null;

            // Natively supported Views...
            ViewType myType = (ViewType) Enum.ToObject(typeof (ViewType), theMode);
            // The mode number is converted to ViewType without a range check, so an undefined value
            // still reaches GetView.
            Control myView = (Control) UILogicController.MainFrame.GetView(myType);

            // Views that are not DockControl yield null, so callers treat them like a missing
            // view.
            if (myView != null && myView is DockControl)
                myResultView = myView as DockControl;

            return myResultView;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SynchronizeViewMenuItems()
        {
            // Notifies all View to update the menu items according to the current visibility state.
            UILogicController.OperationTracker.UpdateOperationModes((int)OperationID.ShowView);
        }
    }
}
