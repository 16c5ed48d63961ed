/*
 * Binds the shared material parameter object, reached through parameters(), to the dialog's
 * controls in both directions. setDefaults gives each numeric control its units, allowed range and
 * step increments. UpdateView copies the stored values into the controls, maps the material type
 * to a combo box entry and the surface application to one of two buttons, and then triggers the
 * size-change handler. ApplyValues reads the controls back into the same properties and reports
 * whether anything differs from what was stored.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// GUI-Dialog for defining material properties
    /// </summary>
    public partial class FormMaterialParameters : GALDELIO.Core.UI.Common.OperationView
    {
        /// <summary>
        /// Document Title of this view
        /// </summary>
        public override String ViewTitle
        {
            // The title text comes from the localized string resources rather than being a
            // literal.
            get { return Strings.MaterialParametersTitle; }
        }

        /// <summary>
        /// Returns the help file name for this form
        /// </summary>
        public override string HelpFileName
        {
            get { return Constants.HelpFileName; }
        }


        /// <summary>
        /// set the default values for the UI controls
        /// </summary>
        private void setDefaults()
        {
            // Size X
            mySizeX.UnitData = parameters().UnitSizeData;
            mySizeX.UnitInfo = parameters().UnitInfoSize;
            mySizeX.MinValue = parameters().GuiSizeMinimum;
            mySizeX.MaxValue = parameters().GuiSizeMaximum;
            // Steps are appended to the control's existing list, giving three increments of 0.1,
            // 1.0 and 10.0; the same three are used for every spin control below.
            mySizeX.StepValues.Add(0.1);
            mySizeX.StepValues.Add(1.0);
            mySizeX.StepValues.Add(10.0);

            // Size Y
            mySizeY.UnitData = parameters().UnitSizeData;
            mySizeY.UnitInfo = parameters().UnitInfoSize;
            mySizeY.MinValue = parameters().GuiSizeMinimum;
            mySizeY.MaxValue = parameters().GuiSizeMaximum;
            mySizeY.StepValues.Add(0.1);
            mySizeY.StepValues.Add(1.0);
            mySizeY.StepValues.Add(10.0);

            // Corner Setter
            myCornerSetter.CornerSetup.UnitData = parameters().UnitSizeData;
            myCornerSetter.CornerSetup.UnitInfo = parameters().UnitInfoSize;
            myCornerSetter.CornerSetup.MinValue = parameters().GuiSizeMinimum;
            myCornerSetter.CornerSetup.MaxValue = parameters().GuiSizeMaximum;

            // Material Thickness
            myMaterialThicknessSpn.UnitData = parameters().UnitSizeData;
            myMaterialThicknessSpn.UnitInfo = parameters().UnitInfoSize;
            // Thickness and underlay are limited by the material range, not the layout size range
            // used above.
            myMaterialThicknessSpn.MinValue = parameters().GuiMaterialMinimum;
            myMaterialThicknessSpn.MaxValue = parameters().GuiMaterialMaximum;
            myMaterialThicknessSpn.StepValues.Add(0.1);
            myMaterialThicknessSpn.StepValues.Add(1.0);
            myMaterialThicknessSpn.StepValues.Add(10.0);

            // Underlay Plate
            myUnderlayPlateSpn.UnitData = parameters().UnitSizeData;
            myUnderlayPlateSpn.UnitInfo = parameters().UnitInfoSize;
            myUnderlayPlateSpn.MinValue = parameters().GuiMaterialMinimum;
            myUnderlayPlateSpn.MaxValue = parameters().GuiMaterialMaximum;
            myUnderlayPlateSpn.StepValues.Add(0.1);
            myUnderlayPlateSpn.StepValues.Add(1.0);
            myUnderlayPlateSpn.StepValues.Add(10.0);

            // Surface Level
            mySurfaceLevelLbl.UnitData = parameters().UnitSizeData;
            mySurfaceLevelLbl.UnitInfo = parameters().UnitInfoSize;

            // Surface Thickness
            mySurfaceThicknessSpn.UnitData = parameters().UnitSizeData;
            mySurfaceThicknessSpn.UnitInfo = parameters().UnitInfoSize;
            mySurfaceThicknessSpn.MinValue = 0.0;
            // The upper limit is derived from the material minimum, for example a minimum of 0.01
            // gives a maximum of 10; the lower limit of 0.0 allows no surface layer at all.
            mySurfaceThicknessSpn.MaxValue = parameters().GuiMaterialMinimum * 1000;
            mySurfaceThicknessSpn.StepValues.Add(0.1);
            mySurfaceThicknessSpn.StepValues.Add(1.0);
            mySurfaceThicknessSpn.StepValues.Add(10.0);
        }

        /// <summary>
        /// Upadate all values of the UI-elemnents
        /// </summary>
        public override void UpdateView()
        {
            mySizeX.Value = parameters().LayoutSize.X;
            mySizeY.Value = parameters().LayoutSize.Y;
            myCornerSetter.CornerSetup.LocationX = parameters().LayoutBaseLeft.X;
            myCornerSetter.CornerSetup.LocationY = parameters().LayoutBaseLeft.Y;
            myMaterialThicknessSpn.Value = parameters().MaterialThickness;
            myUnderlayPlateSpn.Value = parameters().MaterialUnderlay;
            mySurfaceThicknessSpn.Value = parameters().SurfaceThickness;
            mySurfaceLevelLbl.Value = parameters().MaterialHeight;
            // Translates the stored material into a combo box entry; any material without its own
            // case is shown as FR4.
            switch (parameters().MaterialType)
            {
                case ePcbMaterials.eMaterialFR4:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eFR4;
                    break;
                case ePcbMaterials.eMaterialTeflon:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eTeflon;
                    break;
                case ePcbMaterials.eMaterialPE:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.ePE;
                    break;
                case ePcbMaterials.eMaterialAlu:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eAlu;
                    break;
                default:
                    myMaterialTypeComboBox.SelectedIndex = eComboBoxEntries.eFR4;
                    break;
            }

            // Only the PCB application selects the PCB button; every other value selects the front
            // panel button.
            if (parameters().SurfaceApplication == ePcbMaterialApplication.eApplicationPcb)
                myApplicationPCBBtn.Checked = true;
            else
                myApplicationFrontPanelBtn.Checked = true;

            // Enable/Disable controls
            CallOnSizeChanged(this, new EventArgs());
        }


        /// <summary>
        /// Refreshes the Values from the UI-Controls
        /// </summary>
        /// <returns>Returns true, if the value of any property has changed</returns>
        public override bool ApplyValues()
        {
            // The |= operator does not short-circuit, so every PropertyChanged call runs with its
            // control value even after an earlier one has already reported a change.
            bool hasChanged = false;

            hasChanged |= parameters().LayoutBaseLeft.X.PropertyChanged(myCornerSetter.CornerSetup.LocationX);
            hasChanged |= parameters().LayoutBaseLeft.Y.PropertyChanged(myCornerSetter.CornerSetup.LocationY);
            hasChanged |= parameters().LayoutSize.X.PropertyChanged(mySizeX.Value);
            hasChanged |= parameters().LayoutSize.Y.PropertyChanged(mySizeY.Value);
            hasChanged |= parameters().MaterialThickness.PropertyChanged(myMaterialThicknessSpn.Value);
            hasChanged |= parameters().MaterialUnderlay.PropertyChanged(myUnderlayPlateSpn.Value);
            hasChanged |= parameters().SurfaceThickness.PropertyChanged(mySurfaceThicknessSpn.Value);

            // Starting from the stored type means a combo box index with no matching case leaves
            // the material unchanged.
            ePcbMaterials newMaterial = parameters().MaterialType;
            switch (myMaterialTypeComboBox.SelectedIndex)
            {
                case eComboBoxEntries.eFR4:
                    newMaterial = ePcbMaterials.eMaterialFR4;
                    break;
                case eComboBoxEntries.ePE:
                    newMaterial = ePcbMaterials.eMaterialPE;
                    break;
                case eComboBoxEntries.eTeflon:
                    newMaterial = ePcbMaterials.eMaterialTeflon;
                    break;
                case eComboBoxEntries.eAlu:
                    newMaterial = ePcbMaterials.eMaterialAlu;
                    break;
                default:
                    break;
            }

            // An unchecked PCB button is read as front panel, mirroring the choice made in
            // UpdateView.
            ePcbMaterialApplication newApplication = myApplicationPCBBtn.Checked ?
                ePcbMaterialApplication.eApplicationPcb : ePcbMaterialApplication.eApplicationFrontpanel;

            // Material and application are compared before they are written below; comparing
            // afterwards would always find them equal and miss the change.
            if (!hasChanged)
            {
                hasChanged = parameters().MaterialType != newMaterial || parameters().SurfaceApplication != newApplication;
            }
            // Both values are assigned whether or not they differ, so the stored state always
            // matches the controls after this call.
            parameters().SurfaceApplication.Value = newApplication;
            parameters().MaterialType.Value = newMaterial;

            // True if any size, thickness, corner position, material or application differs from
            // the value stored before this call.
            return hasChanged;
        }
    }
}
