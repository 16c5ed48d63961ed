/*
 * Provides the Pritalio versions of three camera operations inherited from the 2D base controller:
 * opening the spiral fiducial search, storing the camera focus distance, and choosing overlay
 * colors. Every method reaches the machine through the base field m_Machine, or through m_Pritalio
 * when it needs Pritalio-specific members such as settings, pen and messages. The spiral search
 * controller is kept on the machine's Camera object, so it is shared state that outlives each
 * call. Picking an overlay color first moves to the UI thread, then asks which element to change,
 * then asks for a color. Cancelling either dialog ends the operation without changes.
 */
using System;
using System.Drawing;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// This class contains camera operations for the Pritalio machines.
    /// </summary>
    public class CameraOperationController : CameraOperationController2DBase
    {
        /// <summary>
        /// Both arguments go unchanged to the base constructor; the class adds no state of its own.
        /// </summary>
        public CameraOperationController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio, GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.ICameraView theCameraView)
            : base(thePritalio, theCameraView)
        {
        }

        /// <summary>
        /// This property returns the reference of the machine object as
        /// Pritalio machine object.
        /// </summary>
        protected Machine.PritalioController m_Pritalio
        {
            get
            {
                // The as cast gives null instead of throwing when m_Machine is not a
                // PritalioController, and any member access through m_Pritalio would then fail.
                return m_Machine as Machine.PritalioController;
            }
        }

        /// <summary>
        /// This method executes the spiral search with the defined parameters
        /// for the Pritalio machines.
        /// </summary>
        protected override void executeSpiralSearch()
        {
            // While a search is running, a second request returns here, so the running controller
            // is not replaced. A stored controller that has finished is overwritten below.
            if ((m_Machine.Camera.SpiralFiducialSearchController != null) &&
                (m_Machine.Camera.SpiralFiducialSearchController.IsOperationRunning))
            {
                return;
            }

            // A new controller with fixed positional parameters (10, false, 0, 0.01, false) is
            // built on every request, so no state carries over from an earlier search.
            m_Machine.Camera.SpiralFiducialSearchController =
                new SpiralSearchControllerPritalio(
                    m_Pritalio,
                    new SpiralSearchParameters(10d,
                                               false,
                                               0d,
                                               0.01,
                                               false));

            // The dialog is parented to the camera's sub-dialog owner control.
            m_Machine.Camera.SpiralFiducialSearchController.Show(m_Machine.Camera.SubDialogOwnerControl);
        }

        /// <summary>
        /// This method stores the distance between the current Z value and the surface height
        /// as focus distance of the camera.
        /// </summary>
        protected override void setCurrentHeightAsFocusHeight()
        {
            Point2D expectedPosition = m_Pritalio.Movement.GetExpectedPosition();

            // The null test comes first so that the later calls never dereference a missing
            // working area. All values must be positive, and the expected position must lie inside
            // the area.
            if ((null == m_Pritalio.PritalioSettings.WorkingArea_mm) ||
                (false == m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive()) ||
                (false == m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(expectedPosition)))
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm,
                                                       TranslationWrapper.tr("The machine's working area is not defined. Please define the working area first.", this));

                return;
            }

            double floatingZPosition     = m_Machine.ZAxis.ExpectedZPosition_mm;
            double floatingSurfaceHeight = m_Pritalio.Pen.SurfaceHeight_mm;

            // Z must lie in the range from 0 up to but not including the surface height. A Z equal
            // to the surface height is rejected, so the stored distance is always greater than
            // zero.
            if ((floatingZPosition < 0) || (floatingZPosition >= floatingSurfaceHeight))
            {
                m_Pritalio.EventsAndMessages.ShowError(m_Pritalio.InvokableForm,
                                                       TranslationWrapper.tr("Camera focus level determined wrongly. Please move manually to a spot in which no part of another pen is extending further.", this));

                return;
            }

            // For example, Z 12.5 with a surface height of 40 gives a focus distance of 27.5.
            double floatigtZPositionRange = floatingSurfaceHeight - floatingZPosition;

            // The setting is written only on this success path; every error return keeps the
            // previous value.
            m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm = floatigtZPositionRange;
        }

        /// <summary>
        /// This method picks the overlay color of the camera's display control by asking for
        /// the element to change and opening up a color picker dialog.
        /// This method will be executed in the UI thread, if the calling thread is not the UI
        /// thread.
        /// </summary>
        protected override void pickOverlayColor()
        {
            // On a non-UI thread the method calls itself again through the view's Invoke and then
            // returns. In that second call InvokeRequired is false, so the dialogs below always
            // run on the UI thread.
            if (true == m_Machine.Camera.CameraView.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate invokeHandler = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(pickOverlayColor);

                m_Machine.Camera.CameraView.Invoke(invokeHandler);

                return;
            }

            // -1 stands for no selection and stays -1 when either dialog is cancelled.
            Int32 selectedIndex = -1;

            String title    = TranslationController.tr("The determination of the camera focus level is not possible at the current position of the machine. Please move manually to a position that fits inside the machine's working area.", this);
            String infoText = TranslationWrapper.tr("Please select the element to change overlay color for:", this);

            // The array order fixes the indexes that the switch at the end maps to overlay
            // setters. Reordering these entries requires the same change in the switch cases.
            String[] overlayColorStrings = new String[3];

            overlayColorStrings[0] = TranslationController.tr("Camera Overlays", this);
            overlayColorStrings[1] = TranslationController.tr("Custom Circles", this);
            overlayColorStrings[2] = TranslationController.tr("Measure", this);

            // The host application decides which dialog is used: the standard Windows Forms
            // dialogs for Alcyone, the CPro dialogs otherwise.
            if (HostApplication.Alcyone == m_Machine.Host)
            {
                PickFromStringsDialog pickFromStringsDialog = new PickFromStringsDialog(title, infoText, overlayColorStrings);

                if (DialogResult.OK == pickFromStringsDialog.ShowDialog(m_Machine.Camera.SubDialogOwnerControl))
                {
                    selectedIndex = pickFromStringsDialog.SelectedIndex;
                }
            }
            else
            {
                CProComboBoxDialog comboBoxDialog = new CProComboBoxDialog();

                comboBoxDialog.ComboBoxStyle = ComboBoxStyle.DropDownList;
                comboBoxDialog.UpdateButtons(CProStdButton.Cancel | CProStdButton.Ok);
                comboBoxDialog.Text          = title;
                comboBoxDialog.InfoText      = infoText;
                comboBoxDialog.ComboBoxTextList = overlayColorStrings;
                // -1 makes the combo box start with no entry preselected.
                comboBoxDialog.ComboBoxSelectedIndex = -1;
                comboBoxDialog.AutoSize      = true;

                if (DialogResult.OK == comboBoxDialog.ShowDialog(m_Machine.Camera.SubDialogOwnerControl))
                {
                    selectedIndex = comboBoxDialog.ComboBoxSelectedIndex;
                }
            }

            // No element was chosen, so the color dialog is never shown.
            if (-1 == selectedIndex)
            {
                return;
            }

            // Color.Empty stands for no color chosen and stays empty when the color dialog is
            // cancelled.
            Color selectedColor = Color.Empty;

            if (HostApplication.Alcyone == m_Machine.Host)
            {
                ColorDialog colorDialog = new ColorDialog();

                if (DialogResult.OK == colorDialog.ShowDialog(m_Machine.Camera.SubDialogOwnerControl))
                {
                    selectedColor = colorDialog.Color;
                }
            }
            else
            {
                CProColorDialog colorDialog1 = new CProColorDialog();

                if (DialogResult.OK == colorDialog1.ShowDialog(m_Machine.Camera.SubDialogOwnerControl))
                {
                    selectedColor = colorDialog1.Color;
                }
            }

            if (Color.Empty == selectedColor)
            {
                return;
            }

            // Only indexes 0 to 2 match a case; any other value leaves all overlay colors
            // unchanged.
            switch (selectedIndex)
            {
                case 0:
                    m_Pritalio.Camera.SetOverlayColor(selectedColor);
                    break;

                case 1:
                    m_Pritalio.Camera.SetCircleOverlayColor(selectedColor);
                    break;

                case 2:
                    m_Pritalio.Camera.SetMeasureOverlayColor(selectedColor);
                    break;
            }
        }
    }
}
