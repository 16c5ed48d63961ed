/*
 * Switches the paired Z1/Z2 axis buttons of the frame positioning view, chooses the mouse-move
 * button image by machine type, and adjusts the Z step box bounds. The Z buttons are always set as
 * opposites, so at most one reads as toggled after a change. Both image methods write the same
 * button and differ only in picking the on or off image.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using TD.SandDock;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Utility;
using System.Runtime.CompilerServices;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.Machines;


namespace GALDELIO.Pritalio.UI
{
    #region ViewFramePositioning

    /// <summary>
    /// Class to indicate sizing window of frame view
    /// </summary>
    public partial class ViewFramePositioning : UserDockableWindow, ILocalizableForm
    {
        /// <summary>
        /// Toggeling the Z Buttons
        /// </summary>
        /// <param name="theButton">Int: 0 indicates Z1 Axis, 1 indicates Z2</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleZButton(int theButton)
        {
            // 0 selects Z1; any other value selects Z2, but only if the null-conditional chain
            // reaches a non-null ZAxis1, otherwise neither button changes.
            if (theButton == 0)
            {
                this.myZ1AxisBtn.Toggled = true;
                this.myZ2AxisBtn.Toggled = false;
            }
            else if (UILogicController.InstanceRP?.MachineControllerPritalio?.Machine?.ZAxis1 != null)
            {
                this.myZ1AxisBtn.Toggled = false;
                this.myZ2AxisBtn.Toggled = true;
            }
        }

        /// <summary>
        /// Show mouse move image
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMouseMoveImage()
        {
            // This chain has no null checks, so InstanceRP, MachineControllerPritalio and Pritalio
            // must all be set or a NullReferenceException is thrown.
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType != PritalioTypes.PritalioM60)
            {
                this.myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMouse;
            }
            else
            {
                // Only the PritalioM60 type gets the PW image variant.
                this.myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMousePW;
            }
        }

        /// <summary>
        /// Show mouse Lift image
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMouseLiftImage()
        {
            // Same machine-type split as ShowMouseMoveImage, choosing the Off variants of the same
            // images.
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.MachineType != PritalioTypes.PritalioM60)
            {
                this.myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMouseOff;
            }
            else
            {
                this.myMouseMoveButton.ThePushImage = ControlPush.PushImage.MoveByMousePWOff;
            }
        }


        /// <summary>
        /// Numeric Box to Maximum
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetZStepBoxToMaximum()
        {
            // The upper bound comes from the stored myMaxZStep field, so that field must be set
            // before this runs.
            this.myZStepBox.Maximum = this.myMaxZStep;
        }


        /// <summary>
        /// numeric Box to Minimum
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetZStepBoxToMinimum()
        {
            this.myZStepBox.SetToMinimum();
        }
    }
    #endregion
}
