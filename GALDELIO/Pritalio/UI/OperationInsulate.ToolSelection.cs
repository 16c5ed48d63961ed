/*
 * Picks the cutting tools for an insulation milling operation from the material type, the RF flag
 * and the insulation mode, and keeps the pad width and pad channel count on the parameters panel
 * consistent with the primary tool. When the material changes, onMaterialChanged refreshes the
 * panel's available tools and then calls selectTools. selectTools builds a search list, turns it
 * into tool classes, keeps only those applicable to the material, and writes the primary and
 * selected tools to the panel. The width and channel handlers recompute each other from the tool
 * diameter and an overlap fraction. All panel access casts myParametersPanel to FormInsulateBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Utility.Collection;
using GALDELIO.CPro2DBase.OCC.Model;
using System.Linq.Expressions;

namespace GALDELIO.Pritalio.UI
{
    internal sealed class OperationInsulate : OperationMillingBase
    {
        /// <summary>
        /// Returns false for Ceramic and HighFrequency materials and true for any other material;
        /// selectTools only adds MicroCutter when this is true.
        /// </summary>
        private bool checkMicCutter()
        {
            if (this.MaterialType == StandardMaterials.Ceramic
                || this.MaterialType == StandardMaterials.HighFrequency)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Starts from EngravingCutter. In the RF case Silver, Ceramic and HighFrequency give
        /// StandardMill and every other material gives RfEngravingCutter. Outside RF only Silver
        /// changes it, to StandardMill, so non-RF Ceramic keeps EngravingCutter.
        /// </summary>
        private StandardTools getPrimaryTool(bool isRfApplication)
        {
            StandardTools primaryTool = StandardTools.EngravingCutter;

            if (isRfApplication == true)
            {
                if (this.MaterialType == StandardMaterials.Silver
                    || this.MaterialType == StandardMaterials.Ceramic
                    || this.MaterialType == StandardMaterials.HighFrequency)
                {
                    primaryTool = StandardTools.StandardMill;
                }
                else
                {
                    primaryTool = StandardTools.RfEngravingCutter;
                }
            }
            else if (this.MaterialType == StandardMaterials.Silver)
            {
                primaryTool = StandardTools.StandardMill;
            }

            return primaryTool;
        }
        private void selectTools(bool isRfApplication, OperationTechDialog.InsulateMode theMode)
        {
            List<StandardTools> lSearchTools = new List<StandardTools>();

            StandardTools lPrimaryTool = getPrimaryTool(isRfApplication);

            if (isRfApplication)
            {
                lSearchTools.Add(lPrimaryTool);
                lSearchTools.Add(StandardTools.RfCutter);

                // The extra mills and thickeners are skipped only when the mode is the zero value
                // or Normal and the material is Standard; any other mode or material adds all
                // five.
                if (!((theMode == 0 || theMode == OperationTechDialog.InsulateMode.Normal)
                    && this.MaterialType == StandardMaterials.Standard))
                {
                    lSearchTools.Add(StandardTools.RfMill);
                    lSearchTools.Add(StandardTools.SmallMill);
                    lSearchTools.Add(StandardTools.StandardMill);
                    lSearchTools.Add(StandardTools.Thickener1);
                    lSearchTools.Add(StandardTools.Thickener2);
                }
            }
            else
            {
                // Thin and Normal search only the primary tool and possibly MicroCutter, while
                // Precise and Full also add the mills and thickeners; any other mode returns
                // before the panel is touched.
                switch (theMode)
                {
                    case OperationTechDialog.InsulateMode.Thin:
                    case OperationTechDialog.InsulateMode.Normal:
                        lSearchTools.Add(lPrimaryTool);

                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter);
                        }

                        break;
                    case OperationTechDialog.InsulateMode.Precise:
                    case OperationTechDialog.InsulateMode.Full:
                        lSearchTools.Add(lPrimaryTool);

                        if (checkMicCutter())
                        {
                            lSearchTools.Add(StandardTools.MicroCutter);
                        }

                        lSearchTools.Add(StandardTools.SmallMill);
                        lSearchTools.Add(StandardTools.StandardMill);
                        lSearchTools.Add(StandardTools.Thickener1);
                        lSearchTools.Add(StandardTools.Thickener2);
                        break;
                    default:
                        return;
                }
            }

            // The search list is built before this check, but without a panel nothing is applied.
            if (this.myParametersPanel == null)
            {
                return;
            }

            OperationTools operationTools = new OperationPritalioTools();
            ToolClass lPrimaryClass = operationTools.StandardToolToClass(lPrimaryTool, true);

            IList<ToolClass> lToolsTranslated = operationTools.StandardToolsToClasses(
                        lSearchTools, true);
            IList<ToolClass> lToolsNormal = OperationPritalioTools.ApplicableTools(this.MaterialType);

            HashSet<ToolClass> lTools = new HashSet<ToolClass>(lToolsTranslated);
            // The HashSet drops duplicate classes, and the intersection keeps only translated
            // classes that are also applicable to the current material.
            lTools.IntersectWith(lToolsNormal);

            // This uses the IsRfApplication property, not the parameter. Outside RF, a primary
            // class that was filtered out is replaced by the first class the set enumerates; if
            // the set is empty the translated primary stays. In RF the translated primary is kept
            // either way.
            if ((!IsRfApplication) && ((lTools.Contains(lPrimaryClass)) == false))
            {
                foreach (ToolClass t in lTools)
                {
                    lPrimaryClass = t;
                    break;
                }
            }

            ((FormInsulateBase)this.myParametersPanel).PrimaryTool = lPrimaryClass;
            ((FormInsulateBase)this.myParametersPanel).SelectedTools = new List<ToolClass>(lTools);
        }

        /// <summary>
        /// Ignores null arguments and values that are not a ToolClass. A standard mill fixes the
        /// channel count at 2 and returns; any other tool derives the channels from the current pad
        /// width.
        /// </summary>
        private void onPrimaryToolChanged(object sender, ObjectEventArgs theArgs)
        {
            if (theArgs == null)
            {
                return;
            }

            ToolClass lTool = theArgs.Value as ToolClass;

            if (lTool == null)
            {
                return;
            }

            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;
            lPanel.PrimaryWidth = lTool.Diameter;

            if (lTool.Type.IsStandardMill())
            {
                lPanel.PadsChannels = 2;
                return;
            }

            this.setPadsChannels();
        }

        private void onPadsWidthChanged(object sender, System.EventArgs theArgs)
        {
            this.setPadsChannels();
        }

        private void onPadsChannelsChanged(object sender, System.EventArgs theArgs)
        {
            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsWidthChanged -= (this.onPadsWidthChanged);

            // onPadsWidthChanged is detached above so writing PadsWidth here does not feed back
            // into setPadsChannels until it is reattached.
            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lToolMinOverlap = this.getToolOverlap(lTool);

            // Each extra channel adds a diameter less the overlap. For example, overlap 0.15, 3
            // channels and diameter 0.2 give (0.15 + 0.85 * 3) * 0.2 = 0.54.
            lPanel.PadsWidth = (lToolMinOverlap + (1 - lToolMinOverlap) * lPanel.PadsChannels) * lTool.Diameter;

            lPanel.PadsWidthChanged += (this.onPadsWidthChanged);            
        }

        private void setPadsChannels()
        {
            FormInsulateBase lPanel = (FormInsulateBase)this.myParametersPanel;

            if (lPanel.PrimaryTool == null)
            {
                return;
            }

            // To avoid this becoming recursive.
            lPanel.PadsChannelsChanged -= (this.onPadsChannelsChanged);

            ToolClass lTool = (lPanel.PrimaryTool as ToolClass);
            double lDiameter = lTool.Diameter;
            double lToolMinOverlap = getToolOverlap(lTool);

            // This inverts the width formula, so width 0.54, diameter 0.2 and overlap 0.15 give
            // (0.54 - 0.03) / 0.17 = 3. A fractional result such as 3.4 rounds up to 4.
            double lChannels = (lPanel.PadsWidth - lToolMinOverlap * lDiameter) /
                ((1 - lToolMinOverlap) * lDiameter);

            // A value within a small tolerance above an integer counts as that integer.
            lPanel.PadsChannels = (lChannels - (int)lChannels < 0.0000001)
                ? (int)(lChannels)
                : (int)(lChannels) + 1;

            // Reattached only after PadsChannels is written, so the write does not recompute the
            // width.
            lPanel.PadsChannelsChanged += (this.onPadsChannelsChanged);
        }

        /// <summary>
        /// The overlap is the fraction of the diameter shared by neighbouring channels. It is 0.25
        /// for the three listed drill types, 0 for standard mills (width then equals channels times
        /// diameter) and 0.15 for every other tool.
        /// </summary>
        private double getToolOverlap(ToolClass theTool)
        {
            double toolOverlap = 0.15;

            switch (theTool.Type)
            {
                case ToolType.DrillEP113:
                case ToolType.DrillEP112:
                case ToolType.DrillEP117:
                    toolOverlap = 0.25;
                    break;

                default:
                    if (theTool.Type.IsStandardMill())
                    {
                        toolOverlap = 0;
                    }
                    break;
            }

            return toolOverlap;
        }

        protected override void onMaterialChanged()
        {
            // Without a panel, neither the available tools nor the selection are updated.
            if (myParametersPanel != null)
            {
                ((FormInsulateBase)this.myParametersPanel).SetAvailableTools(OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), this.MaterialType));

                // Select the correct primary tool.
                this.selectTools(this.IsRfApplication, ((FormInsulateBase)this.myParametersPanel).InsulationMode);
            }
        }
    }
}
