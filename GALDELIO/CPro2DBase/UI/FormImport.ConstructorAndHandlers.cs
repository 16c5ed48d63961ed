using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// This form is used to import some data.
    /// </summary>
    public partial class FormImport : OperationView
    {
        #region Constructors

        static FormImport()
        {
            // The order of these images must match the ApertureType values, because a type is used
            // directly as an index. Some entries share the macro image on purpose, so the length
            // is not the number of distinct pictures.
            ApertureTypeImages = new Image[]
            {
                Resources.Images.Aperture_Round,
                Resources.Images.Aperture_Rectangle,
                Resources.Images.Aperture_Oval,
                Resources.Images.Aperture_Diamond,
                Resources.Images.Aperture_Octagon,
                Resources.Images.Aperture_Annulus,
                Resources.Images.Aperture_Thermal,
                Resources.Images.Aperture_Polygon,
                Resources.Images.Aperture_Moire,
                Resources.Images.Aperture_Macro,
                Resources.Images.Aperture_Macro,
                Resources.Images.Aperture_Simple,
                Resources.Images.Aperture_Macro,
            };

            // One name for each ApertureType value, in its order and as many as ApertureTypeImages
            // holds, so that both arrays can be indexed by the same aperture type. The entries are
            // resource keys, looked up later with the current UI culture.
            ApertureTypeNames = new string[]
            {
                "IT_UNKNOWN", "IT_CIRCLE", "IT_SQUARE", "IT_RECTANGLE", "IT_OVAL", "IT_REGULAR_POLYGON",
                "IT_OCTAGON", "IT_ROUND_RECTANGLE", "IT_BEVEL_RECTANGLE", "IT_CUSTOM", "IT_FIDUCIAL",
                "IT_SEGMENT", "IT_COMPLEX",
            };
            ApertureModeImages = new Image[4];

            ApertureModeImages[0] = Resources.Images.ApertureBias_Unchanged;
            ApertureModeImages[1] = Resources.Images.ApertureBias_PositiveLines;
            ApertureModeImages[2] = Resources.Images.ApertureBias_NegativeLines;
            ApertureModeImages[3] = Resources.Images.ApertureBias_NegativeRunLengths;

            ApertureModeNames = new string[4];

            ApertureModeNames[0] = Resources.Application.ModeKeep;
            ApertureModeNames[1] = Resources.Application.ModePositive;
            ApertureModeNames[2] = Resources.Application.ModeNegative;
            ApertureModeNames[3] = Resources.Application.ModeDynamicCirc;

            ErrorIcon = Resources.Images.Image_MessageError;
            WarningIcon = Resources.Images.Image_MessageWarning;
            InfoIcon = Resources.Images.Image_MessageInfo;

            // Tolerance below which an aperture dimension counts as unset.
            Eps = 1e-7;
        }

        #endregion Constructors

        #region Events

        #region Implementation

        /// <summary>
        /// This event is called if the selection of an aperture within the list changed.
        /// </summary>
        /// <param name="theSender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onApertureSelectionChanged(object theSender, EventArgs theArgs)
        {
            // Only the first selected row is used. With nothing selected, row is null and the
            // aperture page is removed below.
            DataGridViewRow row = ((myApertureTable.SelectedRows != null) && (myApertureTable.SelectedRows.Count > 0)) ? myApertureTable.SelectedRows[0] : null;

            // Rows without a Tag or without a shape are treated as having no aperture to edit, so
            // the editor page is hidden for them.
            if ((row != null) && (row.Tag != null) && !string.IsNullOrEmpty(row.Cells[myApertureTypeColumn.Index].ToolTipText))
            {
                ApertureDefinitionPanel.Aperture ad = new ApertureDefinitionPanel.Aperture();
                ad.Type = row.Cells[myApertureTypeColumn.Index].ToolTipText;
                // StringToDouble writes through out parameters, so a cell that cannot be parsed
                // still overwrites the field with whatever value the call leaves there.
                NumberProvider.StringToDouble(row.Cells[myApertureRotateColumn.Index].Value as string, out ad.Rotate);
                NumberProvider.StringToDouble(row.Cells[myApertureDataColumn1.Index].Value as string, out ad.A);
                NumberProvider.StringToDouble(row.Cells[myApertureDataColumn2.Index].Value as string, out ad.B);
                NumberProvider.StringToDouble(row.Cells[myApertureDataColumn3.Index].Value as string, out ad.C);
                NumberProvider.StringToDouble(row.Cells[myApertureDataColumn4.Index].Value as string, out ad.D);

                myAperturePage.Value = ad;

                // Guard against adding the same tab page twice when the selection moves between
                // aperture rows.
                if (!myParameterTabs.TabPages.Contains(myAperturePage))
                {
                    myParameterTabs.TabPages.Add(myAperturePage);
                }
            }
            else
            {
                myParameterTabs.TabPages.Remove(myAperturePage);
            }

            // The tab control is hidden once its last page has been removed, so no empty tab strip
            // is shown.
            myParameterTabs.Visible = myParameterTabs.TabPages.Count > 0;
        }

        /// <summary>
        /// This event is called if the user wants to add a new file to import.
        /// </summary>
        /// <param name="theSender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onAddFileClicked(object theSender, EventArgs theArgs)
        {
            if (myAddFilePressed != null)
            {
                myAddFilePressed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is called if the user wants to remove a file from the import list.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onRemoveFileClicked(object sender, EventArgs theArgs)
        {
            // Removal is only forwarded while a file is selected. The original sender is passed
            // on, not this form.
            if ((CurrentFile != null) && (myRemoveFilePressed != null))
            {
                myRemoveFilePressed(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is called if the user request for start of ATE.
        /// </summary>
        /// <param name="theSender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onRunATEClicked(object theSender, EventArgs theArgs)
        {
            if (myRunATEPressed != null)
            {
                myRunATEPressed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This method is called if the form is about to be closed.
        /// </summary>
        /// <param name="e">Contains relevant information about the closing event.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The current file, format and aperture list are cleared before updateFormat, so that
            // it runs with nothing selected as the form closes.
            myCurrentFile = null;
            myCurrentFormat = null;
            myCurrentApertureList = null;

            updateFormat();

            base.OnClosing(e);
        }

        /// <summary>
        /// This event is called if the size of the preview tabs changed.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onPreviewTabsSizeChanged(object sender, EventArgs theArgs)
        {
            if (myPreviewTabsResized != null)
            {
                myPreviewTabsResized(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is called if the user changes some gerber option.
        /// </summary>
        /// <param name="theSender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onParametersChanged(object theSender, EventArgs theArgs)
        {
            if (myCurrentParametersChanged != null)
            {
                myCurrentParametersChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This event is called if the user selects a gerber option.
        /// </summary>
        /// <param name="theSender">Ignored.</param>
        /// <param name="theArgs">Ignored.</param>
        private void onGerberOptionsChanged(object theSender, EventArgs theArgs)
        {
            // May the option be removed if something changed?
            if (myOptionsPage.ApplyAllGerber)
            {
                if (myCurrentGerberOptionsChanged != null)
                {
                    myCurrentGerberOptionsChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                if (myCurrentParametersChanged != null)
                {
                    myCurrentParametersChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This event is called if the user changed some aperture value in the list.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void onApertureChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = ((myApertureTable.SelectedRows != null) && (myApertureTable.SelectedRows.Count > 0)) ? myApertureTable.SelectedRows[0] : null;
            // Uses the same row check as the selection handler, so edits only reach a row that has
            // a descriptor in its Tag.
            if ((row == null) || (row.Tag == null) || string.IsNullOrEmpty(row.Cells[myApertureTypeColumn.Index].ToolTipText))
            {
                return;
            }

            // Used without a null check, so the Tag of every row that has a shape must be an
            // ApertureDescriptorObject.
            ApertureDescriptorObject ado = row.Tag as ApertureDescriptorObject;
            ApertureDefinitionPanel.Aperture panel = myAperturePage.Value;

            int type = 0;
            // The index found here is cast to ApertureType, so ApertureTypeNames must keep the
            // same order as that enum. If no name matches the panel's shape text, type stays 0,
            // the first entry.
            for (int index = 0; index < ApertureTypeNames.Length; index++)
            {
                // Compares the localized name with the shape text shown in the panel, so the
                // result depends on Thread.CurrentThread.CurrentUICulture being the same culture
                // that filled the table.
                if (Resources.Application.ResourceManager.GetString(ApertureTypeNames[index], Thread.CurrentThread.CurrentUICulture) == panel.Type)
                {
                    type = index;
                    break;
                }
            }

            ado.Type = (ApertureType)type;
            ado.Rotation = panel.Rotate;

            List<double> dimensions = new List<double>();
            foreach (double dimension in new double[] { panel.A, panel.B, panel.C, panel.D })
            {
                // Dimensions are taken in order and stop at the first one not above Eps, so a zero
                // in B drops C and D even if they are set. Written as !(x > Eps) so that NaN also
                // ends the list.
                if (!(dimension > Eps))
                {
                    break;
                }

                dimensions.Add(dimension);
            }

            ado.Dimension = dimensions;

            // The row is redrawn before listeners are told, so they see the table already showing
            // the new values.
            updateApertureTableRow(row);

            if (myApertureChanged != null)
            {
                // The changed descriptor is passed as the sender, not this form.
                myApertureChanged(ado, EventArgs.Empty);
            }
        }

        #endregion Implementation

        #endregion Events

        #region Methods

        private void SortFilesAlphabetically()
        {
            AlphabeticalFileSort AlphabeticalSort = new AlphabeticalFileSort(); // creates object of comparer class
            myTableView.Sort(AlphabeticalSort);
        }

        private void OnCurrentApertureListChanged()
        {
            if (myCurrentApertureListChanged != null)
            {
                myCurrentApertureListChanged(this, EventArgs.Empty);
            }
        }

        private void OnCurrentLayerChanged()
        {
            if (myCurrentLayerChanged != null)
            {
                myCurrentLayerChanged(this, EventArgs.Empty);
            }
        }

        #endregion Methods
    }
}
