/*
 * Lets the user define the dispenser's size-measurement rectangle inside the dispenser's working
 * area. On start it checks that the controller exists, is connected and has a dispenser head. It
 * then gives the base define area a boundary, the stored rectangle and a color before handing over
 * to the base operation, and aborts if any check fails. On stop it copies the edited rectangle
 * into the dispenser settings and saves its width and height as preferences 1024 and 1025. The
 * auxiliaryRectangle property reads those preferences back to size the rectangle the next time the
 * operation starts.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Drawing;
using Point2D = GALDELIO.Core.Utility.Point2D;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Define-area operation registered under OperationID.ServiceArea; the boundary, area and color
    /// it edits live in OperationDefineArea.
    /// </summary>
    class OperationServiceArea : OperationDefineArea
    {
        public OperationServiceArea()
           : base((int)OperationID.ServiceArea)
        {
        }

        /// <summary>
        /// The machine and head checks run before any property that reads the controller, because
        /// those properties dereference it without null checks.
        /// </summary>
        protected override void startOperation()
        {
            if (isMachineOK)
            {
                // These are set before base.startOperation() so the base operation starts with
                // them already in place.
                BoundaryRectangle = dispenseBoundaryRectangle;
                AreaRectangle = auxiliaryRectangle;
                AreaColor = auxiliaryRectangleColor;

                base.startOperation();
            }
            else
            {
                // Each failed check in isMachineOK has already shown its error box, so aborting
                // needs no further message.
                this.Abort();
            }
        }
      
        /// <summary>
        /// Stops this service operation.
        /// </summary>
        protected override void stopOperation()
        {
            var pritalioController =
              UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            var settings = pritalioController.PritalioSettings;
            var settingsdispenser = settings.Dispenser;
            // Settings change only when dispenser settings exist and IsValidArea() succeeds; the
            // preference writes below run in every case.
            if (settingsdispenser != null && IsValidArea())
            {
                if (settingsdispenser.DispenseSizeMeasurementArea_mm == null)
                {
                    // A missing area becomes an empty rectangle so the bounds and center can be
                    // copied into it field by field.
                    settingsdispenser.DispenseSizeMeasurementArea_mm = new Rect2D(0, 0, 0, 0);
                }
                var area = settingsdispenser.DispenseSizeMeasurementArea_mm;
                area.XMax = AreaRectangle.XMax;
                area.XMin = AreaRectangle.XMin;
                area.YMax = AreaRectangle.YMax;
                area.YMin = AreaRectangle.YMin;
                area.Center.X = AreaRectangle.Center.X;
                area.Center.Y = AreaRectangle.Center.Y;
            }

            // Width and height are stored as differences, for example XMin 10 and XMax 50 store 40
            // under 1024.
            var unit = UILogicController.PreferencesController;
            unit.SetValue(null, 1024,
                          AreaRectangle.XMax - AreaRectangle.XMin);
            unit.SetValue(null, 1025,
                          AreaRectangle.YMax - AreaRectangle.YMin);
        }

        /// <summary>
        /// Retrieves, if the machine controller is set and the head is available.
        /// </summary>
        private bool isMachineOK
        {
            get
            {
                PritalioController pritalioController;

                // A missing controller and a disconnected one show the same message.
                if ((pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio) == null)
                {
                    CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
                      TranslationController.tr("Initialization error"),
                      TranslationController.tr("The machine controller is not initialized."));
                    return false;
                }

                if (!pritalioController.IsConnected)
                {
                    CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
                      TranslationController.tr("Initialization error"),
                      TranslationController.tr("The machine controller is not initialized."));
                    return false;
                }

                // Only the availability of a Dispenser head decides success here; otherwise the
                // "Minipen is not inserted" error is shown.
                if (pritalioController.Head.IsHeadAvailableForMachine(
                    HeadTypes.Dispenser))
                {
                    return true;
                }
                CProMessageBox.ShowErrorOn(UILogicController.MainFrame,
                  TranslationController.tr("Initialization error"),
                  TranslationController.tr("Minipen is not inserted."));
                return false;
            }
        }

        /// <summary>
        /// Gets the boundary rectangle of the dispenser in the machine.
        /// </summary>
        private Rect2D dispenseBoundaryRectangle
        {
            get
            {
                PritalioController pritalioController =
                  UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

                Rect2D result = null;

                // The head's working area is replaced by the machine's WorkingArea if the call is
                // not Ok, yields null, or is centered more than 1500 from the origin; a center at
                // (1200, 1000) lies about 1562 away and falls back.
                if (pritalioController.Head.GetWorkingArea(HeadTypes.Dispenser, out result) !=
                   GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok ||
                   result == null ||
                   result.Center.DistanceTo(new Point2D(0d, 0d)) > 1500d)
                {
                    result = UILogicController.InstanceRP.MachineControllerPritalio.WorkingArea;
                }
                else if (result.IsVoid())
                {
                    // A void head area falls back the same way, so callers always get a usable
                    // boundary unless WorkingArea itself is empty.
                    result = UILogicController.InstanceRP.MachineControllerPritalio.WorkingArea;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the active area rectangle of the dispenser.
        /// </summary>
        private Rect2D auxiliaryRectangle
        {
            get
            {
                PritalioController pritalioController =
                  UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

                var result =
                  pritalioController.PritalioSettings.Dispenser.
                    DispenseSizeMeasurementArea_mm;

                // A missing or void stored area is replaced by a default rectangle built from 0,
                // 40, 0, 40.
                if (result == null || result.IsVoid())
                    result = new Rect2D(0, 40, 0, 40);

                var pref = UILogicController.PreferencesController;

                if (pref.IsValueFound(null, 1024))
                {
                    // A saved width moves only XMax and keeps XMin, so XMin 5 with a stored 30
                    // gives XMax 35.
                    result.XMax = result.XMin +
                      pref.GetDoubleValue(null, 1024);
                }

                if (pref.IsValueFound(null, 1025))
                {
                    // The saved height is applied to YMax in the same way.
                    result.YMax = result.YMin +
                      pref.GetDoubleValue(null, 1025);
                }

                return result;
            }
        }

        private Color auxiliaryRectangleColor
        {
            get
            {
                // Preference 1023 overrides the rectangle color; without it the area is drawn
                // orange.
                if (UILogicController.PreferencesController.IsValueFound(null, 1023))
                {
                    return UILogicController.PreferencesController.GetColorValue(null, 1023);
                }
                return Color.Orange;
            }
        }
    }
}
