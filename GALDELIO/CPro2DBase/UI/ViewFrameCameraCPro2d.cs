/*
 * Adapts the base camera view frame for the 2D module by routing two of its settings to shared
 * static state. Setting IsLightChangePossible enables or disables the light-change dialog
 * operation on the operation tracker held by UILogicController. CurrentMeasureMode reads and
 * writes OperationCamera's measure mode, so every instance sees the same value. The internal
 * static helpers do the actual lookups and writes.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ViewFrameCameraCPro2d : ViewFrameCamera
    {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ViewFrameCameraCPro2d()
        {
            InitializeCameraView(this);
        }

        /// <summary>
        /// Only the setter is overridden: assigning true or false marks the light-change dialog
        /// operation available or unavailable on the shared tracker.
        /// </summary>
        public override bool IsLightChangePossible
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                OperationTracker operationTracker = (OperationTracker)GetOperationTracker();
                // Casting a null tracker yields null without throwing, so the assignment is
                // ignored when no tracker exists.
                if (operationTracker != null)
                    SetOperationAvailability(operationTracker, value, (int)OperationID2DBase.CAM_ShowLightChangeDialog);
            }
        }

        /// <summary>
        /// Backed by static state on OperationCamera, so setting it through one frame changes it
        /// for all frames.
        /// </summary>
        public override global::GALDELIO.Core.IContracts.CameraMeasureMode CurrentMeasureMode { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
        {
            return GetCurrentMeasureMode();
        } [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
        {
            SetCurrentMeasureMode(value);
        }
        }

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetOperationTracker()
        {
            return UILogicController.OperationTracker;
        }
        /// <summary>
        /// Casts the tracker back to OperationTracker, so callers must pass a non-null tracker of
        /// that type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOperationAvailability(object tracker, bool available, int operationId)
        {
            ((OperationTracker)tracker).SetAvailabilityOfOperation(available, operationId);
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::GALDELIO.Core.IContracts.CameraMeasureMode GetCurrentMeasureMode()
        {
            return OperationCamera.CurrentMeasureMode;
        }
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCurrentMeasureMode(global::GALDELIO.Core.IContracts.CameraMeasureMode value)
        {
            OperationCamera.CurrentMeasureMode = value;
        }
    }
}
