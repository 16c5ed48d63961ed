/*
 * Sets up the topography layer and reads topography fiducials back for alignment. As an
 * OperationCreateByLayer it supplies the target layer name, its technology descriptor and the
 * circle-creation operation. It also passes OperationCreateFixedCircle a diameter and its own
 * operation ID, so that dialog gets the topography title. GetTopographyPoints returns null unless
 * every alignment preference exists, and gathers fiducials from the objects of topography phases.
 * When distance-based ordering is on and there are at least two fiducials, it labels each by
 * quadrant and aligns it through the placement model, dropping those whose alignment fails.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Alignment;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationSetTopography : OperationCreateByLayer
	{
		#region ... constants

		private const string PredefinedDestLayerName = "Topography";

		private const int MN_GEOM_TOPOGRAPHY = 1121;
		private const int MNU_CREATE_CIRCLE = 1020;
		private const int PR_ALIG_DISTANCE_ORDER_FIDUCIALS = 1085;
		private const int PR_GEOM_DIAMETER = 1030;
		private const int PR_ALIG_DIAMATER_TOLERANCE = 1096;

		#endregion

		#region ... Construction

		public OperationSetTopography()
			: base(MN_GEOM_TOPOGRAPHY)
		{
		}

		#endregion

		#region ... Implementation

		/// <summary>
		/// A phase counts as topography when its tech descriptor, read as a PhaseID, is one of the
		/// eight read-topography phases listed here.
		/// </summary>
		public bool IsTopographyPhase(int thePhaseID)
		{
			MachineProcessDatas processdatas = UILogicController.InstanceRP.ProcessDatas;
			PhaseID currPhaseID = (PhaseID)processdatas.PhaseModel.GetTechDescriptor(thePhaseID);

			switch (currPhaseID)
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
			}

			return false;
		}

		/// <summary>
		/// Without distance ordering, or with fewer than two fiducials, the descriptions are
		/// returned as gathered and AlignFiducial is never called; otherwise orderFiducials sets
		/// each Location before AlignFiducial runs.
		/// </summary>
		public IList<FiducialDescription> GetTopographyPoints(PhaseDescriptorObject thePhase)
		{
			if (!isAlignmentSet())
			{
				return null;
			}

			bool isMirroredPhase = UILogicController.InstanceRP.ProcessDatas.PhaseModel.GetIsMirrored(thePhase.ID);

			// Get fiducial information (which was not transformed, mirrored, yet!!)  
			List<ExtendedFiducialDescription> fiducials = getOriginalFiducialLocations(isMirroredPhase);

			List<FiducialDescription> trFiducials = new List<FiducialDescription>(); 
			PreferencesController p = UILogicController.PreferencesController;
			bool isDistanceBasedOrdering = p.GetBoolValue(null, PR_ALIG_DISTANCE_ORDER_FIDUCIALS);

			if (!isDistanceBasedOrdering || fiducials.Count < 2 )
			{

				foreach (ExtendedFiducialDescription f in fiducials)
				{
					{
						trFiducials.Add(f.FidDescription);
					}
				}

				return trFiducials;
			}

			// We need to find extreme fiducial positions (coordinated order). This is used to assign a
			// location to each fiducial. 
			// Note: Points that are mirrored will still have their original locations. 
			orderFiducials(fiducials);

			foreach (ExtendedFiducialDescription f in fiducials)
			{
				// Only fiducials that AlignFiducial accepts are returned, so the result can be
				// shorter than the gathered list.
				bool retval = UILogicController.InstanceRP.ProcessDatas.PlacementConverter.AlignFiducial(f, isMirroredPhase);

				if (retval && f != null && f.FidDescription != null)  
				{
					trFiducials.Add(f.FidDescription);
				}
			}

			return trFiducials;
		}

		/// <summary>
		/// Returns one name per export point in document order; an empty name is replaced by the
		/// translated deleted-object text, so each index still matches its point.
		/// </summary>
		public IList<string> GetTopographyPointsName()
		{
			IList<string> names = new List<string>();
			IList<int> points = myLayerModel.Document.GetObjects(GALDELIO.Core.IContracts.ObjectType.ExportPoint);

			string name;

			foreach (int point in points)
			{
				name = myLayerModel.Document.GetObjectName(point);

				if (String.IsNullOrEmpty(name))
				{
					names.Add(TranslationController.tr("MSG_DELETED_OBJECT", "OperationAlignment"));
				}
				else
				{
					names.Add(name);
				}
			}

			return names;
		}

		protected override void startOperation()
		{
			base.startOperation();
		}

		protected override int GetLayerTechDescriptor()
		{
			return LayerModel.TD_TOPOGRAPHY;
		}

		protected override string GetPredefinedLayerName()
		{
			return PredefinedDestLayerName;
		}
		
		protected override string GetPredefinedLayersToolTip()
		{
			return TranslationController.tr("MNU_SET_TOPOGRAPHY_TIP");
		}
		
		protected override IList<int> GetCreateOperations()
		{
			return new List<int>(new int[] { MNU_CREATE_CIRCLE });
		}

		/// <summary>
		/// The diameter preference is raised to at least 1.0, so a stored 0.5 or 0 yields 1.0; the
		/// operation ID makes OperationCreateFixedCircle.SetParameter give its dialog the
		/// topography title.
		/// </summary>
		protected override object GetOperationParameter()
		{
			OperationCreateFixedCircle.QuiteInputParams info = new OperationCreateFixedCircle.QuiteInputParams();
			double diameter = UILogicController.PreferencesController.GetDoubleValue(null, PR_GEOM_DIAMETER);
			info.Diameter = Math.Max(diameter, 1.0);
			info.OperationID = MN_GEOM_TOPOGRAPHY;
			
			return info;
		}
		
		/// <summary>
		/// Returns true only if every listed alignment parameter has a stored preference; the loop
		/// stops at the first missing one.
		/// </summary>
		private static bool isAlignmentSet() 
		{
			Parameter[] requiredParameters = new Parameter[]
				{
					Parameter.AlignmentSearchAreaLength_mm,
					Parameter.AlignmentMinFiducialQuality_percent,
					Parameter.AlignmentDistanceForDirectAcceptance_mm,
					Parameter.AlignmentShowFiducialTime_s,
					Parameter.AlignmentMaxCenteringTries,
					Parameter.AlignmentManualCentering,
					Parameter.AlignmentAskForAcceptance,
					Parameter.AlignmentStepAndRepeatFiducials,
					Parameter.AlignmentObjects,
					Parameter.AlignmentDiameterTolerance_mm
				};

			bool retval = true;
			PreferencesController pref = UILogicController.PreferencesController;

			foreach (Parameter p in requiredParameters)
			{
				// A missing diameter tolerance gets 0.3 written under PR_ALIG_DIAMATER_TOLERANCE
				// before the presence check for that parameter runs.
				if (p == Parameter.AlignmentDiameterTolerance_mm && !pref.IsValueFound(null, (int)p))
				{
					pref.SetValue(null, PR_ALIG_DIAMATER_TOLERANCE, 0.3);
				}

				if (!pref.IsValueFound(null, (int)p))
				{
					retval = false;
					break;
				}
			}

			return retval;
		}
		
		/// <summary>
		/// Each object's fiducials go into a scratch list that is cleared per object, and are added
		/// to the result only when GetTransformedCenterAndDiameter reports success.
		/// </summary>
		private List<ExtendedFiducialDescription> getOriginalFiducialLocations(bool theIsMirroredPhase) 
		{
			PlacementModel m_PlacementModel = UILogicController.InstanceRP.ProcessDatas.PlacementConverter;
			IEnumerable<int> objects = getToolpathOrGeomFiducials(m_PlacementModel.Document);
			List<ExtendedFiducialDescription> fiducialInfos = new List<ExtendedFiducialDescription>();
			List<ExtendedFiducialDescription> fiducials = new List<ExtendedFiducialDescription>();

			foreach (int objectId in objects) 
			{
				fiducials.Clear();
				bool retval = m_PlacementModel.GetTransformedCenterAndDiameter(objectId, theIsMirroredPhase, fiducials);

				if (retval) 
				{
					fiducialInfos.AddRange(fiducials);
				}
			}

			return fiducialInfos;
		}
		
		/// <summary>
		/// Each topography phase ID is looked up as a document object: a fixed circle or export
		/// point is added itself, a layer adds its referenced objects, and a toolpath adds the
		/// phase's toolpaths.
		/// </summary>
		private IList<int> getToolpathOrGeomFiducials(IDocument theDocument)
		{
			PhaseModel phaseModel      = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
			LayerModel phaseToLayerMap = new LayerModel(phaseModel.Document);
			
			MachineProcessDatas processdatas = UILogicController.InstanceRP.ProcessDatas;

			IList<PhaseDescriptorObject> phases = processdatas.PhaseModel.GetPhases(false);
			List<int> objects = new List<int>();

			foreach (PhaseDescriptorObject phase in phases)
			{
				if (IsTopographyPhase(phase.ID))
				{
					ObjectType objectType = theDocument.GetObjectType(phase.ID);

					if (GALDELIO.Core.IContracts.ObjectType.CircleFixed == objectType || GALDELIO.Core.IContracts.ObjectType.ExportPoint == objectType)
					{
						objects.Add(phase.ID);
					}

					if (GALDELIO.Core.IContracts.ObjectType.Layer == objectType)
					{
						objects.AddRange(phaseToLayerMap.GetReferencedObjects(phase.ID));
					}

					if (GALDELIO.Core.IContracts.ObjectType.ToolPath == objectType)
					{
						objects.AddRange(phaseModel.GetToolpaths(phase.ID));
					}
				}
			}

			// If the phases give no objects, every layer whose mapped phase is a topography phase
			// contributes its referenced objects instead.
			if (objects == null || objects.Count < 1)
			{
				IList<int> layerIDs = theDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.Layer);

				foreach (int id in layerIDs)
				{
					int phaseId = phaseToLayerMap.GetPhaseID(id);

					if (IsTopographyPhase(phaseId))
					{
						objects.AddRange(phaseToLayerMap.GetReferencedObjects(id));
					}
				}
			}

			return objects;
		}
		
		/// <summary>
		/// Splits the fiducials at the midpoint of their bounding box. Points at (0,0), (10,0),
		/// (0,20) and (10,20) give middles 5 and 10, so they become LL, LR, UL and UR. The tests
		/// use strict less-than, so a point exactly on a middle line goes to the right or upper
		/// side.
		/// </summary>
		private void orderFiducials(List<ExtendedFiducialDescription> theFiducials)
		{
			if (theFiducials != null && theFiducials.Count > 0)
			{
				// Compute min/max for X & Y. (Currently we assume that the edges of the
				// fiducials are not to close together.
				double xMin = double.MaxValue;
				double yMin = double.MaxValue;
				double xMax = double.MinValue;
				double yMax = double.MinValue;
				foreach (ExtendedFiducialDescription f in theFiducials)
				{
					xMin = Math.Min(xMin, f.FidDescription.Position_mm.X);
					yMin = Math.Min(yMin, f.FidDescription.Position_mm.Y);
					xMax = Math.Max(xMax, f.FidDescription.Position_mm.X);
					yMax = Math.Max(yMax, f.FidDescription.Position_mm.Y);
				}

				// Set edges.
				double xMiddle = (xMin + xMax) * 0.5;
				double yMiddle = (yMin + yMax) * 0.5;

				// Order the points.
				foreach (ExtendedFiducialDescription f in theFiducials)
				{
					if (f.FidDescription.Position_mm.X < xMiddle)
					{
						if (f.FidDescription.Position_mm.Y < yMiddle)
						{
							f.Location = StepAndRepeatLocation.LL;
						}
						else
						{
							f.Location = StepAndRepeatLocation.UL;
						}
					}
					else
					{
						if (f.FidDescription.Position_mm.Y < yMiddle)
						{
							f.Location = StepAndRepeatLocation.LR;
						}
						else
						{
							f.Location = StepAndRepeatLocation.UR;
						}
					}
				}
			}
		}

		#endregion
	}
}
