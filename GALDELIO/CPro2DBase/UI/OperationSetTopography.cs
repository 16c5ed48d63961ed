/*
 * Lets the user mark topography fiducials on a dedicated layer, and supplies the fiducial
 * positions of topography-reading phases, aligned when enabled. As a layer-based creation
 * operation, it names the layer, offers a fixed-circle creation step and passes that step a
 * diameter taken from preferences. GetTopographyPoints first requires every alignment parameter to
 * be stored in preferences. It then gathers the objects of all topography phases, turns them into
 * centers and diameters for the phase's mirror state, and when preference 1108 is on and at least
 * two exist, tags each with a quadrant and aligns it through the placement model.
 * IsTopographyPhase is the shared test that decides which phases and layers take part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    public class OperationSetTopography : OperationCreateByLayer
    {
        /// <summary>
        /// Passes the SetTopography id to the base class, which identifies this operation.
        /// </summary>
        public OperationSetTopography()
            :base((int)OperationID2DBase.SetTopography)
        { }

        /// <summary>
        /// Looks up the phase's tech descriptor and casts it to PhaseID. Only the eight
        /// ReadTopography values (top, layers 2 to 7, bottom) return true; any other descriptor
        /// falls to default and returns false.
        /// </summary>
        public bool IsTopographyPhase( int thePhaseID)
        {
            MachineProcessDatas machinedata = UILogicController.Instance2DBase.ProcessDatas;
            PhaseID phaseID = (PhaseID)machinedata.PhaseModel.GetTechDescriptor(thePhaseID);
            switch( phaseID)
            {
                case PhaseID.ReadTopographyTop:
                case PhaseID.ReadTopographyLayer2:
                case PhaseID.ReadTopographyLayer3:
                case PhaseID.ReadTopographyLayer4:
                case PhaseID.ReadTopographyLayer5:
                case PhaseID.ReadTopographyLayer6:
                case PhaseID.ReadTopographyLayer7:
                case PhaseID.ReadTopographyBottom:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// calculates the positions of all fiducials of the phase
        /// </summary>
        /// <param name="thePhase">the phase</param>
        /// <returns>the list of fiducials</returns>
        public IList<FiducialDescription> GetTopographyPoints( PhaseDescriptorObject thePhase)
        {
            // Returns null rather than an empty list, so callers must tell "alignment not
            // configured" (null) apart from "no fiducials found" (empty list).
            if( !isAlignmentSet())
                return null;

            // get the mirror state of the given phase
            bool isMirrored = UILogicController.Instance2DBase.ProcessDatas.PhaseModel.GetIsMirrored( thePhase.ID);

            // get the original, unaligned position of all fiducials
            List<ExtendedFiducialDescription> originalFiducials = getOriginalFiducialLocations( isMirrored);

            List<FiducialDescription> tmpFiducials = new List<FiducialDescription>();
            PreferencesController PrefCtrl = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // With preference 1108 off, or fewer than two fiducials, the centers computed for the
            // mirror state are returned as they are, with no quadrant tagging or alignment.
            if( !PrefCtrl.GetBoolValue( null, 1108) ||
                originalFiducials.Count < 2)
            {
                foreach( ExtendedFiducialDescription orgfid in originalFiducials)
                {
                    tmpFiducials.Add( orgfid.FidDescription);
                }
            }
            else
            {
                // assign the position of all fiducials
                orderFiducials( originalFiducials);
                // orderFiducials runs before this loop, so every entry already carries its
                // quadrant Location when it is handed to AlignFiducial. Entries for which
                // AlignFiducial returns false are dropped, so the result can be shorter than
                // originalFiducials.
                foreach( ExtendedFiducialDescription orgfid in originalFiducials)
                {
                    // calculate the aligned position of the fiducial
                    bool position = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter.AlignFiducial( orgfid, isMirrored);
                    // put it into the list of aligned fiducials
                    if( position && ( orgfid != null) && ( orgfid.FidDescription != null))
                        tmpFiducials.Add( orgfid.FidDescription);
                }
           }
            return tmpFiducials;
        }
        /// <summary>
        /// Lists the names of all FIDUCIAL objects in the layer model's document, in the order
        /// GetObjects returns them. A null or empty name is replaced by the translated text
        /// "Fiducial", so the list has one entry per fiducial.
        /// </summary>
        public IList<string> GetTopographyPointsName()
        {
            IList<string> result= new List<string>();
            IList<int> fiducials = myLayerModel.Document.GetObjects( ObjectType.FIDUCIAL);
            string tmp;
            foreach( int fididcia in fiducials)
            {
                tmp =myLayerModel.Document.GetObjectName( fididcia);
                if( string.IsNullOrEmpty( tmp))
                    result.Add( TranslationController.tr( "Fiducial"));
                else
                    result.Add( tmp);
            }
            return result;
        }

        protected override void startOperation()
        {
            base.startOperation();
        }

        /// <summary>
        /// The layer is tagged with the topography descriptor and gets the predefined name "TOPO".
        /// Its tooltip text comes from the translation key for the naming convention.
        /// </summary>
        protected override int GetLayerTechDescriptor() { return LayerModel.TD_TOPOGRAPHY; }
        protected override string GetPredefinedLayerName() { return "TOPO"; }
        protected override string GetPredefinedLayersToolTip() { return TranslationController.tr( "NAMING_CONVENTION_TOPO");}
        /// <summary>
        /// CreateFixedCircle is the only creation operation offered on this layer.
        /// </summary>
        protected override IList<int> GetCreateOperations() { return new List<int>() { (int)OperationID2DBase.CreateFixedCircle}; }
        protected override object GetOperationParameter()
        {
            // The parameters carry the SetTopography id, so the circle creation step receives it
            // along with the diameter.
            OperationCreateFixedCircle.QuiteInputParams param = new OperationCreateFixedCircle.QuiteInputParams();
            param.OperationID = (int)OperationID2DBase.SetTopography;
            double diameter = GALDELIO.Core.UI.UILogicController.PreferencesController.GetDoubleValue( CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SettingsDiverse.SETTINGS_ID);
            // Clamps the stored fiducial diameter to at least 1.0: a stored 0.4 becomes 1.0, while
            // 1.5 stays 1.5.
            param.Diameter = Math.Max( diameter, 1.0);
            return param;
        }
        /// <summary>
        /// Returns true only when all ten alignment parameters have a stored value.
        /// </summary>
        private static bool isAlignmentSet()
        {
            Parameter2DBase[] Parameter =
            {
                Parameter2DBase.AlignmentSearchAreaLength_mm,
                Parameter2DBase.AlignmentMinFiducialQuality_percent,
                Parameter2DBase.AlignmentDistanceForDirectAcceptance_mm,
                Parameter2DBase.AlignmentShowFiducialTime_s,
                Parameter2DBase.AlignmentMaxCenteringTries,
                Parameter2DBase.AlignmentManualCentering,
                Parameter2DBase.AlignmentAskForAcceptance,
                Parameter2DBase.AlignmentStepAndRepeatFiducials,
                Parameter2DBase.AlignmentObjects,
                Parameter2DBase.AlignmentDiameterTolerance_mm
            };

            bool isAlignmentSet = true;

            GALDELIO.Core.UI.Common.PreferencesController _PreferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;

            // The loop stops at the first missing parameter, and later entries are not examined.
            // Diameter tolerance is last in the array, so the 0.3 default is written only when the
            // nine parameters before it were all found.
            foreach( Parameter2DBase de in Parameter)
            {
                // set the default value of the diameter tolerance, if it is not set yet.
                if( de == Parameter2DBase.AlignmentDiameterTolerance_mm && !_PreferencesController.IsValueFound( null, (int)de))
                    _PreferencesController.SetValue( null, 1107, 0.3);
                if( !_PreferencesController.IsValueFound( null, (int)de))
                {
                    isAlignmentSet = false;
                    break;
                }
            }
            return isAlignmentSet;
        }

        /// <summary>
        /// gets a list of the original positions of all fid descriptions of the convert document
        /// </summary>
        /// <param name="theIsMirroredPhase">indicator for transformation is mirroring</param>
        /// <returns>list of original positions</returns>
        private List<ExtendedFiducialDescription> getOriginalFiducialLocations( bool theIsMirroredPhase)
        {
            // Fiducials are searched for in the placement converter's document. That same document
            // is used to classify object types.
            PlacementModel placementModel = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter;

            //caclulating the diameter from the toolpath.
            IEnumerable<int> toolpathsOrGeomFiducials = getToolpathOrGeomFiducials( placementModel.Document);

            List<ExtendedFiducialDescription> originalFiducials = new List<ExtendedFiducialDescription>();
            List<ExtendedFiducialDescription> tmpFiducials = new List<ExtendedFiducialDescription>();
            bool foundfiducial;
            // One object can yield several fiducials. tmpFiducials is cleared and reused for each
            // object, and its contents are copied into originalFiducials only when
            // GetTransformedCenterAndDiameter reports success.
            foreach (int theObject in toolpathsOrGeomFiducials)
            {
                tmpFiducials.Clear();
                foundfiducial = placementModel.GetTransformedCenterAndDiameter( theObject, theIsMirroredPhase, tmpFiducials);
                if( foundfiducial)
                    originalFiducials.AddRange( tmpFiducials);
            }
            return originalFiducials;
        }
        /// <summary>
        /// gets the related toolpath of the operation if they are set. The project also get the related fiducials if
        /// the related toolpath possess the feature of fiducials. 
        /// </summary>
        private IList<int> getToolpathOrGeomFiducials( IDocument theDocument)
        {
            // Phases come from the phase model, but object types are looked up in theDocument. A
            // new LayerModel over the phase document resolves layer references and layer phases.
            PhaseModel phaseModel = UILogicController.Instance2DBase.ProcessDatas.PhaseModel;
            LayerModel layerModel = new LayerModel( phaseModel.Document);
            IList<PhaseDescriptorObject> topoPhases = UILogicController.Instance2DBase.ProcessDatas.PhaseModel.GetPhases( false);
            List<int> topoPaths = new List<int>();
            ObjectType type;
            foreach( PhaseDescriptorObject phase in topoPhases)
            {
                if( IsTopographyPhase( phase.ID))
                {
                    type = theDocument.GetObjectType( phase.ID);
                    // FIDUCIAL and PARTITION ids are added directly. A LAYER expands to its
                    // referenced objects and a PHASE to its toolpaths; any other type contributes
                    // nothing.
                    if( ObjectType.FIDUCIAL == type || ObjectType.PARTITION == type)
                    {
                        topoPaths.Add( phase.ID);
                    }
                    else if( ObjectType.LAYER == type)
                    {
                        topoPaths.AddRange( layerModel.GetReferencedObjects( phase.ID));
                    }
                    else if( ObjectType.PHASE == type)
                    {
                        topoPaths.AddRange( phaseModel.GetToolpaths( phase.ID));
                    }
                }
            }
            // Fallback when no topography phase produced objects: scan every layer and collect the
            // referenced objects of each layer whose phase is a topography phase.
            if( topoPaths == null || topoPaths.Count < 1)
            {
                //we don't found any related topo information. We will get all layers
                IList<int> fiducials = theDocument.GetObjects( ObjectType.LAYER);   
                int phaseDescri;
                foreach( int fid in fiducials)
                {
                    // we have to check if the phase of the layer is a topo phase
                    phaseDescri = layerModel.GetPhaseID( fid);
                    if( IsTopographyPhase(phaseDescri))
                    {
                        topoPaths.AddRange( layerModel.GetReferencedObjects(fid));
                    }
                }
            }
            return topoPaths;
        }

        /// <summary>
        /// orders the given fiducials clockwise beginning at the bottom-left
        /// </summary>
        /// <param name="theFiducials">the fiducials to order</param>
        private void orderFiducials( List<ExtendedFiducialDescription> theFiducials)
        {
            // Does nothing unless preference 1108 is on and the list is non-empty. The first pass
            // builds the bounding box of all fiducial positions.
            if( GALDELIO.Core.UI.UILogicController.PreferencesController.GetBoolValue( null, 1108) &&
                theFiducials != null && theFiducials.Count > 0)
            {
                double minX = Double.MaxValue;
                double minY = Double.MaxValue;
                double maxX = Double.MinValue;
                double maxY = Double.MinValue;

                //search minima and maxima in X and Y
                foreach( ExtendedFiducialDescription fid in theFiducials)
                {
                    minX = Math.Min( minX, fid.FidDescription.Position_mm.X );
                    minY = Math.Min( minY, fid.FidDescription.Position_mm.Y );
                    maxX = Math.Max( maxX, fid.FidDescription.Position_mm.X );
                    maxY = Math.Max( maxY, fid.FidDescription.Position_mm.Y );
                }

                //set the location according to the middle of the given fiducials and the center itself
                double middleX = ( minX + maxX) * 0.5;
                double middleY = ( minY + maxY) * 0.5;
                foreach( ExtendedFiducialDescription fid in theFiducials)
                {
                    // Comparisons are strict, so a fiducial exactly on middleX counts as right and
                    // one exactly on middleY counts as top. If all fiducials share one X, every
                    // one of them lands on the right side.
                    if( fid.FidDescription.Position_mm.X < middleX)
                    {
                        if( fid.FidDescription.Position_mm.Y < middleY)
                            fid.Location = StepAndRepeatLocation.BottomLeft;
                        else
                            fid.Location = StepAndRepeatLocation.TopLeft;
                    }
                    else if( fid.FidDescription.Position_mm.Y < middleY)
                        fid.Location = StepAndRepeatLocation.BottomRight;
                    else
                        fid.Location = StepAndRepeatLocation.TopRight;
                }
            }
        }
    }
}
