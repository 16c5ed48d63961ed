/*
 * Chooses the fiducial phase type for a given phase and maps 2D points through a transformation
 * builder. getCorrespondingFiducialPhase tries three ways in turn: a fiducial phase directly
 * before the first phase of the same technology, then a fixed technology-to-fiducial table, and
 * for technologies 1, 56 and 61 a scan of the phases that follow on the same mirrored side.
 * transformPoint rewrites a point in place and folds any transform failure into a caller-owned
 * flag.
 */
namespace GALDELIO.Pritalio.UI
{
    using System.Collections.Generic;
    using GALDELIO.CPro2DBase.UI;
    using GALDELIO.Core.OCC.Common;

    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Sentinel meaning no fiducial phase; it is also what gets returned when nothing matches.
        /// </summary>
        private const int NoFiducialPhase = 53;

        private PhaseID getCorrespondingFiducialPhase(PhaseDescriptorObject theCurrentPhase)
        {
            // Fallback result for the following-phase search, overwritten by fiducial-type phases
            // met along the way.
            PhaseID aFiducialPhase = (PhaseID)NoFiducialPhase;
            int aPhaseType = theCurrentPhase.Technology;

            // For technologies 1000 and 1002 the real phase comes from myToolpathIDs[0], which
            // must exist. The caller's descriptor is overwritten with that phase's ID and
            // technology.
            if (aPhaseType == 1000 || aPhaseType == 1002)
            {
                int aPhaseID = ProcessDatas.PhaseModel.GetPhaseOfToolpath(myToolpathIDs[0]);
                aPhaseType = ProcessDatas.PhaseModel.GetPhaseInfo(aPhaseID).Technology;
                theCurrentPhase.ID = aPhaseID;
                theCurrentPhase.Technology = aPhaseType;
            }

            IList<PhaseDescriptorObject> aPhases = ProcessDatas.PhaseModel.GetPhases(false);

            // the fiducial phase directly preceding the first phase of the same type
            int aPreviousFiducial = NoFiducialPhase;
            // Remembers only the phase immediately before, since any non-fiducial phase resets it.
            // With technologies [37, 26] and current type 26 this returns 37; with [37, 5, 26] the
            // 5 resets it and the table below decides.
            foreach (PhaseDescriptorObject aPhase in aPhases)
            {
                int aType = aPhase.Technology;
                if (aType == aPhaseType)
                {
                    if (aPreviousFiducial != NoFiducialPhase)
                    {
                        return (PhaseID)aPreviousFiducial;
                    }
                    break;
                }

                // Fiducial phase types are 34 and 36 through 42.
                if (aType == 34 || (aType >= 36 && aType <= 42))
                {
                    aPreviousFiducial = aType;
                }
                else
                {
                    aPreviousFiducial = NoFiducialPhase;
                }
            }

            int aFiducialType = NoFiducialPhase;
            bool aSearchFollowingPhases = false;
            // Technologies not listed leave aFiducialType at 53, so "no fiducial" is returned.
            switch (aPhaseType)
            {
                case 1:
                case 56:
                case 61:
                    aSearchFollowingPhases = true;
                    break;
                case 23:
                case 65:
                case 82:
                case 85:
                    aFiducialType = 34;
                    break;
                case 25:
                case 66:
                    aFiducialType = 36;
                    break;
                case 26:
                case 67:
                    aFiducialType = 37;
                    break;
                case 27:
                case 68:
                    aFiducialType = 38;
                    break;
                case 28:
                case 69:
                    aFiducialType = 39;
                    break;
                case 29:
                case 70:
                    aFiducialType = 40;
                    break;
                case 30:
                case 71:
                    aFiducialType = 41;
                    break;
                case 31:
                case 72:
                case 83:
                case 86:
                    aFiducialType = 42;
                    break;
                case 32:
                case 33:
                case 51:
                case 54:
                case 84:
                    // Mirrored phases take 42, others 34.
                    aFiducialType = theCurrentPhase.IsMirrored ? 42 : 34;
                    break;
            }

            // Only technologies 1, 56 and 61 reach the scan of following phases.
            if (!aSearchFollowingPhases)
            {
                return (PhaseID)aFiducialType;
            }

            // the next phase on the same side after the current one decides the fiducial phase
            bool aCurrentPhasePassed = false;
            foreach (PhaseDescriptorObject aPhase in aPhases)
            {
                int aType = aPhase.Technology;
                // Once the current phase is passed, only phases with the same IsMirrored value are
                // mapped. In this table 54 and 84 have no entry.
                if (aCurrentPhasePassed && aPhase.IsMirrored == theCurrentPhase.IsMirrored)
                {
                    int aFollowingFiducialType = NoFiducialPhase;
                    switch (aType)
                    {
                        case 23:
                        case 65:
                        case 82:
                        case 85:
                            aFollowingFiducialType = 34;
                            break;
                        case 25:
                        case 66:
                            aFollowingFiducialType = 36;
                            break;
                        case 26:
                        case 67:
                            aFollowingFiducialType = 37;
                            break;
                        case 27:
                        case 68:
                            aFollowingFiducialType = 38;
                            break;
                        case 28:
                        case 69:
                            aFollowingFiducialType = 39;
                            break;
                        case 29:
                        case 70:
                            aFollowingFiducialType = 40;
                            break;
                        case 30:
                        case 71:
                            aFollowingFiducialType = 41;
                            break;
                        case 31:
                        case 72:
                        case 83:
                        case 86:
                            aFollowingFiducialType = 42;
                            break;
                        case 32:
                        case 33:
                        case 51:
                            aFollowingFiducialType = theCurrentPhase.IsMirrored ? 42 : 34;
                            break;
                    }

                    // A same-side phase that maps to nothing does not end the search, so later
                    // phases are still tried.
                    if (aFollowingFiducialType != NoFiducialPhase)
                    {
                        return (PhaseID)aFollowingFiducialType;
                    }
                }
                else if (aType == 34 || (aType >= 36 && aType <= 42))
                {
                    aFiducialPhase = (PhaseID)aType;
                }

                // The current phase is matched by ID. The flag is set after the check above, so
                // the current phase itself is never mapped as a following one.
                if (theCurrentPhase.ID == aPhase.ID)
                {
                    // Every phase reaching this loop has technology 1, 56 or 61, so a matching ID
                    // always sets the flag. The |= keeps it set.
                    aCurrentPhasePassed |= theCurrentPhase.Technology == 1;
                    aCurrentPhasePassed |= theCurrentPhase.Technology == 61;
                    aCurrentPhasePassed |= theCurrentPhase.Technology == 56;
                }
            }

            // With no mapped same-side phase after the current one, the last fiducial seen is
            // returned, or 53 if none was seen.
            return aFiducialPhase;
        }

        private void transformPoint(
            GALDELIO.Core.CAAManager.CAATransformationBuilder theTransformation, 
            ref bool theTransformResult, 
            ref GALDELIO.Core.Utility.Point2D theCurrentPoint)
        {
            double x = theCurrentPoint.X;
            double y = theCurrentPoint.Y;
            // z and t start as copies of X and Y, and all four go to Transform by reference. Only
            // z and t are written back, so whatever Transform leaves in x and y is dropped.
            double z = theCurrentPoint.X;
            double t = theCurrentPoint.Y;

            // A failed transform clears the flag, and success leaves it unchanged. A caller that
            // starts it true and passes many points learns whether any of them failed.
            theTransformResult = !theTransformation.Transform(ref x, ref y, ref z, ref t) ? false : theTransformResult;

            // The point is overwritten even when Transform returned false.
            theCurrentPoint.X = z;
            theCurrentPoint.Y = t;
        }
    }
}
