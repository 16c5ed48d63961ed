/*
 * Prepares job data for one machining run: it reads and dedupes the alignment fiducials for a
 * phase, and it builds the list of toolpath elements for a toolpath index. getToolpathElements
 * picks where the curves come from (2.5D curves for 3D phases, plain or already split curves
 * otherwise) and returns the depth mode. For 2D tools it may first raise every Z to a level set by
 * the material thickness. getToolpath2D then turns the curves into the shared myToolpathElements
 * list, widens the processing area and sums the cycle time. myToolpathIDs and myPhases are read by
 * the same toolpath index, so both must line up entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Returns POSSIBLE only when the source list exists and 1 to 4 distinct fiducials remain.
        /// theFiducials is set on every path, to null when the source list is null. When the
        /// alignment controller reports an obverse flip outside automatic mode, the user must
        /// confirm, and a Cancel ends the search with INVALID_DATA before any count check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FiducialSearchResult getFiducialDescriptions(PhaseDescriptorObject thePhase, bool theIsMirroredPhase, OperationAlignment theAlignmentController, out IList<FiducialDescription> theFiducials)
        {
            bool isObverseFlip = false;
            IList<FiducialDescription> fiducialsUnfilteredOriginal;
            string caption;
            string tr;
            DialogResult dialogResult;

            // isObverseFlip starts false and is only set through the ref argument by the alignment
            // controller.
            fiducialsUnfilteredOriginal = theAlignmentController.GetFiducialDescriptions(thePhase, theIsMirroredPhase, ref isObverseFlip);
            theFiducials = this.filterFiducials(fiducialsUnfilteredOriginal);

            if (isObverseFlip && this.Pritalio.ProcessingMode != ProcessingMode.Automatic)
            {
                caption = TranslationController.tr("", (object)this);
                tr = TranslationController.tr("", (object)this);
                dialogResult = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(caption, tr, TranslationController.tr(""), TranslationController.tr(""), MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Cancel)
                    return FiducialSearchResult.INVALID_DATA;
            }

            // The unfiltered list is tested here because filterFiducials turns null into an empty
            // list, which would otherwise be reported as "no fiducials in job" instead of a
            // missing project entry.
            if (fiducialsUnfilteredOriginal == null)
            {
                theFiducials = null;
                this.faultMonitoring(MachineLogicController.errorUnit.ReadFiducials, Result.Error, TranslationController.tr("Fiducials not found in pritalio project file. ({0})", (object)this), Type.InfoType.Error);
                return FiducialSearchResult.NOT_POSSIBLE;
            }
            // The count is taken after duplicates are removed. Any count from 1 up to 4 passes as
            // POSSIBLE.
            if (theFiducials.Count == 0)
            {
                this.faultMonitoring(MachineLogicController.errorUnit.ReadFiducials, Result.Error, TranslationController.tr("No alignment fiducials found in job. ({0})", (object)this), Type.InfoType.Error);
                return FiducialSearchResult.NOT_POSSIBLE;
            }
            if (theFiducials.Count > 4)
            {
                this.faultMonitoring(MachineLogicController.errorUnit.ReadFiducials, Result.Error, TranslationController.tr("More than 4 fiducials defined (number of fiducials: {0})!", (object)this), Type.InfoType.Error);
                return FiducialSearchResult.NOT_POSSIBLE;
            }
            return FiducialSearchResult.POSSIBLE;
        }

        /// <summary>
        /// Keeps the first fiducial of each group that matches within 0.001 in both position
        /// distance and diameter, and keeps input order. For example, (10, 20) with diameter 1.0
        /// followed by (10.0005, 20) with diameter 1.0 keeps only the first. Each candidate is
        /// compared against the kept ones only, so the cost grows with the square of the count. A
        /// null input gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<FiducialDescription> filterFiducials(IList<FiducialDescription> theFiducialsUnfiltered)
        {
            IList<FiducialDescription> fiducialDescriptionList = (IList<FiducialDescription>)new List<FiducialDescription>();
            if (theFiducialsUnfiltered != null)
            {
                foreach (FiducialDescription fiducialDescription in (IEnumerable<FiducialDescription>)theFiducialsUnfiltered)
                {
                    bool isDuplicate = false;
                    foreach (FiducialDescription listItem in (IEnumerable<FiducialDescription>)fiducialDescriptionList)
                    {
                        if (listItem.Position_mm.DistanceTo(fiducialDescription.Position_mm) < 0.001 && Math.Abs(listItem.Diameter_mm - fiducialDescription.Diameter_mm) < 0.001)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    if (!isDuplicate)
                        fiducialDescriptionList.Add(fiducialDescription);
                }
            }
            return fiducialDescriptionList;
        }

        /// <summary>
        /// Returns -1.0 for a null toolpath, and otherwise the summed cycle time, which is 0.0 when
        /// there are no elements. The shared element list and the processing area are reset first,
        /// so each call describes only this toolpath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double getToolpath2D(IList<IList<Toolpath2DElement>> theToolpath, int theToolpathID, DepthProcessMode theZMode)
        {
            if (theToolpath == null)
                return -1.0;
            myToolpathElements.Clear();
            this.clearProcessingArea();
            double cycleTime = 0.0;

            foreach (IList<Toolpath2DElement> toolpath2DElementList in (IEnumerable<IList<Toolpath2DElement>>) theToolpath)
            {
                foreach (Toolpath2DElement el in (IEnumerable<Toolpath2DElement>) toolpath2DElementList)
                {
                    MachineLogicController.sToolpathElement el2 = new MachineLogicController.sToolpathElement();
                    el2.Type = el.Type;
                    // Only the first and second points widen the processing area; the arc centre
                    // does not.
                    if (el.FirstPoint != null)
                    {
                        el2.Point1 = el.FirstPoint;
                        this.updateProcessingArea(el2.Point1);
                    }
                    if (el.SecondPoint != null)
                    {
                        el2.Point2 = el.SecondPoint;
                        this.updateProcessingArea(el2.Point2);
                    }
                    if (el.CenterPoint != null)
                        el2.Center = el.CenterPoint;
                    // The angle pair stores the start angle in X and the end angle in Y.
                    if (el.Angle != null)
                    {
                        el2.StartAngle = el.Angle.X;
                        el2.EndAngle = el.Angle.Y;
                    }
                    double length
                        = 0.0;
                    // A line's length is its end-to-end distance. An arc's length is the radius
                    // (Point1 to centre) times the absolute angle span: radius 5 with angles 0.2
                    // and 0.7 gives 5 × 0.5 = 2.5. Any other element type gets length 0.
                    if (el2.Type == Toolpath2DElementType.Line)
                    {
                        length = el2.Point2.DistanceTo(el2.Point1);
                    }
                    else if (el2.Type == Toolpath2DElementType.TypeArc)
                    {
                        double angleSpan =
                            Math.Abs(el2.StartAngle - el2.EndAngle);
                        length = el2.Point1.DistanceTo(el2.Center) * angleSpan;
                    }
                    el2.Length_mm = length;
                    el2.ZMode = theZMode;
                    el2.Z = el.ZLevel;
                    el2.ToolpathID = theToolpathID;
                    this.myToolpathElements.Add(el2);
                    // The cycle time is worked out from the source element, not from the copied
                    // entry.
                    cycleTime +=this.ProcessDatas.CalculateCycleOfElement(el);
                }
            }
            return cycleTime;
        }

        /// <summary>
        /// Returns LaserArea, leaving theElements null, for drill phases. It also returns LaserArea
        /// when no curves or an empty curve list come back. The depth mode is only checked when
        /// there are elements. Only 3D phases supply real Z bounds; for 2D phases both bounds stay
        /// 0.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DepthProcessMode getToolpathElements(int theToolpathIndex, out IList<IList<Toolpath2DElement>> theElements)
        {
            double lowestPos = 0.0;
            double highestPos = 0.0;
            PhaseID thePhaseID = (PhaseID) this.myPhases[theToolpathIndex].ID;
            int theID = this.myToolpathIDs[theToolpathIndex];
            if (this.ProcessDatas.Is3DPhase(theID))
            {
                theElements = this.getToolpath3DElements(theToolpathIndex);
                lowestPos = this.getLowestPosOfElements(theElements);
                highestPos = this.getHighestPosOfElements(theElements);
            }
            else if (this.ProcessDatas.IsDrillPhase(thePhaseID))
            {
                theElements = null;
                UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.INF_GENERAL, TranslationController.tr("There is nothing to drill in job ({0}).", this));
                return DepthProcessMode.LaserArea;
            }
            else
            {
                theElements = this.getToolpath2DElements(theToolpathIndex);
                // For 2D toolpaths the Z levels may be overwritten before the depth mode is
                // chosen.
                this.adaptToMaxMaterialThickess(ref theElements, theID);
            }
            if (theElements == null)
                return DepthProcessMode.LaserArea;
            if (theElements.Count > 0)
                return this.checkAndSetDepthMode(lowestPos, highestPos, thePhaseID, theID);
            else
                return DepthProcessMode.LaserArea;
        }

        /// <summary>
        /// Despite its name, this returns the largest ZLevel: levels 1, 3 and 2 give 3. It returns
        /// double.MinValue when there are no elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double getLowestPosOfElements(IList<IList<Toolpath2DElement>> theElements)
        {
            double a = double.MinValue;
            foreach (IList<Toolpath2DElement> toolpath2DElementList in (IEnumerable<IList<Toolpath2DElement>>) theElements)
            {
                foreach (Toolpath2DElement toolpath2DElement in (IEnumerable<Toolpath2DElement>) toolpath2DElementList)
                    a = Math.Max(toolpath2DElement.ZLevel, a);
            }
            return a;
        }

        /// <summary>
        /// Returns the smallest ZLevel, the mirror of getLowestPosOfElements: levels 1, 3 and 2
        /// give 1. It returns double.MaxValue when there are no elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double getHighestPosOfElements(IList<IList<Toolpath2DElement>> theElements)
        {
            double a = double.MaxValue;
            foreach (IList<Toolpath2DElement> toolpath2DElementList in (IEnumerable<IList<Toolpath2DElement>>) theElements)
            {
                foreach (Toolpath2DElement toolpath2DElement in (IEnumerable<Toolpath2DElement>) toolpath2DElementList)
                    a = Math.Min(toolpath2DElement.ZLevel, a);
            }
            return a;
        }

        /// <summary>
        /// Sets one Z level on every element of every curve, changing the list contents in place;
        /// the ref argument itself is never reassigned. Drilling tools and missing settings leave
        /// the elements untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void adaptToMaxMaterialThickess(ref IList<IList<Toolpath2DElement>> theElements, int aToolpathID)
        {
            Type.ToolType aTool = this.ProcessDatas.ToolModel.GetToolType(this.ProcessDatas.ToolpathModel.GetTool(aToolpathID));
            if (GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsDrillingTool(aTool))
                return;
            if (this.Pritalio == null || this.Pritalio.PritalioSettings == null)
                return;
            // The adaptation runs when the global flag is on, or when the material is thicker than
            // the 2D maximum by more than the tolerance after scaling by 1000. For example, 2 mm
            // against a 1.5 mm maximum compares 2000 > 1500.001, so it proceeds.
            if (!GALDELIO.Pritalio.Machines.Machine.PritalioController.AdaptZToMaterialThickness
                && !(this.Pritalio.PritalioSettings.Material.MaterialThickness_mm * 1000 > this.Pritalio.MaxMaterialThickness2D_mm * 1000 + 0.001))
                return;

            // The target level is (material thickness + focus height) × 1000, so 2 mm of material
            // with a 0.5 mm focus height gives 2500.
            double zLevel = this.Pritalio.PritalioSettings.Material.MaterialThickness_mm * 1000
                
                + this.Pritalio.PritalioSettings.Laser.FocusHeight_mm * 1000;
            
            for (int i = 0; i < theElements.Count; i++)
            {
                for (int j = 0; j < theElements[i].Count; j++)
                {
                    Toolpath2DElement toolpath2DElement = theElements[i][j];
                    toolpath2DElement.ZLevel = zLevel;
                    // Writing the element back into the list keeps the change whether
                    // Toolpath2DElement is a class or a struct.
                    theElements[i][j] = toolpath2DElement;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<Toolpath2DElement>> getToolpath3DElements(int theToolpathIndex)
        {
            int toolpathId = this.myToolpathIDs[theToolpathIndex];
            IList<IList<Toolpath2DElement>> curvesIn25DMode = this.ProcessDatas.PlacementConverter.GetCurves25DMode(toolpathId);
            // The list is returned even after ErrAbort, and getToolpathElements deals with a null
            // or empty result itself.
            if (curvesIn25DMode == null || curvesIn25DMode.Count <= 0)
                this.Messages.ErrAbort(TranslationController.tr("No toolpath elements found. ({0})", (object)this));
            return curvesIn25DMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<Toolpath2DElement>> getToolpath2DElements(int theToolpathIndex)
        {
            int toolpathId = this.myToolpathIDs[theToolpathIndex];
            // Without auto-split the curves for this one toolpath ID come straight from the
            // placement converter.
            if (this.myProcessTask != ProcessTask.WITH_MF_AUTOSPLIT)
            {
                IList<IList<Toolpath2DElement>> curves = this.ProcessDatas.PlacementConverter.GetCurves(toolpathId);
                if (curves == null || curves.Count <= 0)
                    this.Messages.ErrAbort(TranslationController.tr("No toolpath elements found. ({0})", (object)this));
                return curves;
            }
            // With auto-split, the toolpath IDs are scanned from the requested index onward, and
            // each ID is looked up in the element dictionaries in list order. The first non-empty
            // match is returned as a single-curve list.
            IList<IList<Toolpath2DElement>> theCurves = (IList<IList<Toolpath2DElement>>)new List<IList<Toolpath2DElement>>();
            for (int index = theToolpathIndex; index < this.myToolpathIDs.Count; ++index)
            {
                toolpathId = this.myToolpathIDs[index];
                for (int thePathIndex = 0; thePathIndex < this.myElementList.Count; ++thePathIndex)
                {
                    IList<Toolpath2DElement> theElements;
                    if (this.myElementList[thePathIndex].TryGetValue(toolpathId, out theElements) && theElements != null && theElements.Count > 0)
                    {
                        theCurves.Add(theElements);
                        return theCurves;
                    }
                }
                // Each toolpath ID with no split elements moves myToolpathInProcess forward by
                // one, so that shared counter skips it. Starting at index 2 with elements only
                // under index 3's ID gives one increment and returns index 3's elements.
                ++this.myToolpathInProcess;
            }
            // Reached only when no later toolpath ID has split elements; null is returned after
            // the abort message.
            this.Messages.ErrAbort(TranslationController.tr("Failed to get Toolpath elements which already have been split.", (object)this));
            return (IList<IList<Toolpath2DElement>>)null;
        }

        /// <summary>
        /// Gives the position of a toolpath within its run of consecutive entries sharing the same
        /// phase ID, counting from 0. For phases A, A, B, B, B, toolpath 4 gives 2 and toolpath 2
        /// gives 0. It returns -1 when there are no phases or the number is out of range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int toolpathNoOfPhase(int theToolpathNo)
        {
            int samePhaseCount = 0;
            if (this.myPhases != null && theToolpathNo >= 0 && theToolpathNo < this.myPhases.Count)
            {
                for (int index1 = 1; index1 <= theToolpathNo; ++index1)
                {
                    if (this.myPhases[index1].ID == this.myPhases[index1 - 1].ID)
                    {
                        ++samePhaseCount;
                    }
                    else
                    {
                        // A change of phase ID restarts the count, so only the unbroken run ending
                        // at theToolpathNo counts.
                        samePhaseCount = 0;
                    }
                }
                return samePhaseCount;
            }
            return -1;
        }
    }
}
