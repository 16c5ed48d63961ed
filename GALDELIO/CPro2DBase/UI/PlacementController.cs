using System;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;
using UILogicController = GALDELIO.CPro2DBase.UI.UILogicController;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Controller of placement data.
	/// </summary>
	public class PlacementController
	{
		public static int DefaultProjectID = -1;
		private IDictionary<int, bool> myProjectAutoModes;
		private IDictionary<int, bool> myProjectEmpties;
		private IDictionary<int, Rect2D> myProjectGeomBox;
		private IDictionary<int, Rect2D> myProjectBndBox;
		private IDictionary<int, int> myProjectPrs;
		public event EventHandler<IdEventArgs> PlacementChanged;
		public bool IgnoreEchoSettings;
		private bool myCheckSpacingEcho;
		public bool AutoPlacementEcho;
		public Color BoundaryColor = Color.Black;
		// Whether rulers or lines are drawn at the selected placement; the machine view update sets it.
		public bool RulerOrLinesOnSelected;

		/// <summary>
		/// Constructor
		/// </summary>
		public PlacementController ()
		{
			myProjectAutoModes = new Dictionary<int, bool>();
			myProjectEmpties = new Dictionary<int, bool>();
			myProjectBndBox = new Dictionary<int, Rect2D>();
			myProjectGeomBox = new Dictionary<int, Rect2D>();
			myProjectPrs = new Dictionary<int, int>();
			UILogicController.Instance.DocumentSet += onDocumentSet;
			myCheckSpacingEcho = false;
			IgnoreEchoSettings = false;
		}

		private void onDocumentSet(object theSender, DocumentEventArgs theArgs)
		{
			erasePresentations();
			clearData(true);

			myProjectAutoModes.Clear();
		}

		public bool CheckSpacingEcho
		{
			get { return myCheckSpacingEcho; }
			set { if (!IgnoreEchoSettings) myCheckSpacingEcho = value; }
		}

		#region Methods for UI

		/// <summary>
		/// Update all defaults, when the document is opened.
		/// </summary>
		public void UpdatePlacementData ()
		{
			UpdatePlacementData(new List<int>());
		}

		/// <summary>
		/// Update the defaults of the given projects, or of all projects when the list is empty.
		/// </summary>
		/// <param name="theProjectList"></param>
		public void UpdatePlacementData (IList<int> theProjectList)
		{
			IList<BaseDescriptorObject> aToolpathGroups;

			AutoPlacementEcho = true;

			if (theProjectList != null && theProjectList.Count > 0)
			{
				foreach (int projectID in theProjectList)
				{
					UpdatePlacementData(projectID);
				}
			}
			else
			{
				aToolpathGroups = GetToolpathProjects();
				if (aToolpathGroups != null && aToolpathGroups.Count > 0)
				{
					foreach (BaseDescriptorObject aToolpathGroup in aToolpathGroups)
					{
						UpdatePlacementData(aToolpathGroup.ID);
					}
				}
			}

			myCheckSpacingEcho = false;
			AutoPlacementEcho = false;
		}

		public void UpdatePlacementData (int theProjectID)
		{
			bool aFound;
			bool aModified;
			PlacementData placementData;
			Point2D aCenter;
			bool workingArea;
			Point2D aPoint;

			if (MachineProcessDatas.Is3DJob)
				return;

			placementData = GetPlacementFromPreferences(theProjectID, out aFound, out aModified, out aPoint);

			if (aFound && aModified && CheckSpacingEcho)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.WRN, TranslationController.tr("ID_SPACING_CORRECTED", this));
				myCheckSpacingEcho = false;
			}

			if (!aFound)
			{
				aCenter = ComputeCenterPoint(theProjectID, placementData, out workingArea);

				if (aCenter.IsValid())
				{
					placementData.OffsetX = aCenter.X;
					placementData.OffsetY = aCenter.Y;

					if (AutoPlacementEcho)
					{
						string id = workingArea ? TranslationController.tr("ID_AUTOCORRECTED_CENTERED", this) : TranslationController.tr("ID_FAIL_CALCULATE_PLACEMENT", this);

						UILogicController.MessageController.AddMessage(MSG_TYPE.INF,  id);
						AutoPlacementEcho = false;
					}
				}
			}

			SetCurrentPlacement(theProjectID, placementData);

			myProjectAutoModes[theProjectID] = !aFound;
		}

		private static IList<int> getToolpaths (int theProjectID)
		{
			IList<int> list = null;
			OccDocument doc = UILogicController.Document as OccDocument;

			if (doc != null)
			{
				ToolpathModel toolpathModel = new ToolpathModel(doc);
				PhaseModel phaseModel = new PhaseModel(doc);

				IList<int> tps = toolpathModel.GetToolpaths(theProjectID);
				if (tps != null && tps.Count > 0)
				{
					list = new List<int>(tps.Count);

					foreach (int tp in tps)
					{
						int phase = phaseModel.GetPhaseOfToolpath(tp);

						if (phaseModel.GetIsDataPhase(phase))
						{
							list.Add(tp);
						}
					}
				}
			}

			return list;
		}

		public PlacementData GetCurrentPlacement (int theProjectID)
		{
			PlacementData data;
			PlacementModel pm;
			double x, y, angle;
			int cnx, cny;
			Rect2D aPlacementBox = null;

			data = new PlacementData();

			pm = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter;
			if (pm == null)
				return data;

			pm.GetTranslation(theProjectID, out x, out y);
			data.OffsetX = x;
			data.OffsetY = y;

			pm.GetMultiplication(theProjectID, out cnx, out x, out cny, out y);
			data.CopyNumberX = cnx;
			data.CopyNumberY = cny;

			aPlacementBox = GetProjectGeomBox(theProjectID);
			data.SpacingX = x - aPlacementBox.Width;
			data.SpacingY = y - aPlacementBox.Height;

			pm.GetRotationAngle(theProjectID, out angle);
			data.Angle = angle;

			return data;
		}

		public bool SetCurrentPlacement (int theProjectID, PlacementData theData)
		{
			bool aRetVal = false;
			PlacementModel pm = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter;
			Rect2D aPlacementBox = null;
			double x, y;

			if (pm == null)
				return false;

			aRetVal = pm.SetTranslation(theProjectID, theData.OffsetX, theData.OffsetY);

			aPlacementBox = GetProjectGeomBox(theProjectID);

			x = aPlacementBox.Width + theData.SpacingX;
			y = aPlacementBox.Height + theData.SpacingY;

			aRetVal |= pm.SetMultiplication(theProjectID, theData.CopyNumberX, x, theData.CopyNumberY, y);

			aPlacementBox.Move(theData.OffsetX, theData.OffsetY);
			if (theData.CopyNumberX > 1)
				aPlacementBox.XMax += x * (theData.CopyNumberX - 1);
			if (theData.CopyNumberY > 1)
				aPlacementBox.YMax += y * (theData.CopyNumberY - 1);

			aRetVal |= pm.SetRotation(theProjectID, (aPlacementBox.XMax + aPlacementBox.XMin) / 2.0, (aPlacementBox.YMax + aPlacementBox.YMin) / 2.0, theData.Angle);

			if (aRetVal && myProjectBndBox.ContainsKey(theProjectID))
			{
				myProjectBndBox.Remove(theProjectID);

				if (PlacementChanged != null && !IsProjectEmpty(theProjectID))
					PlacementChanged(this, new IdEventArgs(theProjectID));
			}

			return aRetVal;
		}

		private static string getPrefGroupName (int theProjectID)
		{
			string aRetVal = "DOC";

			if (theProjectID == -1)
				return aRetVal;

			if (UILogicController.Document != null)
			{
				aRetVal = String.Concat(aRetVal, "::PROJ", UILogicController.Document.GetObjectName(theProjectID));
			}

			return aRetVal;
		}

		public PlacementData GetPlacementFromPreferences (int theProjectID, out bool theFound, out bool theModified, out Point2D thePrevSpacing)
		{
			PlacementData aRetVal = new PlacementData();
			PreferencesController aPrefController;
			String group;
			Rect2D aPlacementBox;
			double x, y;

			theFound = false;
			theModified = false;
			thePrevSpacing = new Point2D(0.0, 0.0);

			aPrefController = UILogicController.PreferencesController;
			group = getPrefGroupName(theProjectID);

			if (aPrefController.IsValueFound(group, (int)Parameter2DBase.PlacementBaseTranslationVectorX))
			{
				theFound = true;
				aRetVal.OffsetX = aPrefController.GetDoubleValue(group, (int)Parameter2DBase.PlacementBaseTranslationVectorX);
			}

			if (aPrefController.IsValueFound(group, (int)Parameter2DBase.PlacementBaseTranslationVectorY))
			{
				theFound = true;
				aRetVal.OffsetY = aPrefController.GetDoubleValue(group, (int)Parameter2DBase.PlacementBaseTranslationVectorY);
			}

			if (aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementMultiplicationNumberX))
			{
				theFound = true;
				aRetVal.CopyNumberX = aPrefController.GetIntegerValue(group, (int) Parameter2DBase.PlacementMultiplicationNumberX);
			}

			if (aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementMultiplicationNumberY))
			{
				theFound = true;
				aRetVal.CopyNumberY = aPrefController.GetIntegerValue(group, (int) Parameter2DBase.PlacementMultiplicationNumberY);
			}

			if (aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementSpacingX))
			{
				theFound = true;
				aRetVal.SpacingX = aPrefController.GetDoubleValue(group, (int) Parameter2DBase.PlacementSpacingX);
				thePrevSpacing.X = aRetVal.SpacingX;
			}

			if (aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementSpacingY))
			{
				theFound = true;
				aRetVal.SpacingY = aPrefController.GetDoubleValue(group, (int) Parameter2DBase.PlacementSpacingY);
				thePrevSpacing.Y = aRetVal.SpacingY;
			}

			aPlacementBox = GetProjectGeomBox(theProjectID);

			if (aRetVal.CopyNumberX > 1 && aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementMultiplicationOffsetX))
			{
				x = aPrefController.GetDoubleValue(group, (int) Parameter2DBase.PlacementMultiplicationOffsetX);
				theModified |= !OperationUtilities.AreEqual(x - aPlacementBox.Width, aRetVal.SpacingX);
				if (theModified)
					aRetVal.SpacingX = x - aPlacementBox.Width;
			}

			if (aRetVal.CopyNumberY > 1 && aPrefController.IsValueFound(group, (int) Parameter2DBase.PlacementMultiplicationOffsetY))
			{
				y = aPrefController.GetDoubleValue(group, (int) Parameter2DBase.PlacementMultiplicationOffsetY);
				theModified |= !OperationUtilities.AreEqual(y - aPlacementBox.Height, aRetVal.SpacingY);
				if (theModified)
					aRetVal.SpacingY = y - aPlacementBox.Height;
			}

			if (aPrefController.IsValueFound(group, (int)Parameter2DBase.PlacementRotationAngle))
			{
				theFound = true;
				aRetVal.Angle = aPrefController.GetDoubleValue(group, (int)Parameter2DBase.PlacementRotationAngle);
			}

			return aRetVal;
		}

		public bool SavePlacementToPreferences (int theProjectID, PlacementData theData)
		{
			bool aRetVal = false;
			String group;
			Rect2D aPlacementBox;
			OccDocument doc;

			group = getPrefGroupName(theProjectID);
			aPlacementBox = GetProjectGeomBox(theProjectID);

			doc = UILogicController.Document as OccDocument;

			if (doc != null)
			{
				doc.OpenTransaction();

				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementBaseTranslationVectorX, theData.OffsetX);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementBaseTranslationVectorY, theData.OffsetY);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementMultiplicationNumberX, theData.CopyNumberX);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementMultiplicationNumberY, theData.CopyNumberY);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementSpacingX, theData.SpacingX);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementSpacingY, theData.SpacingY);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementMultiplicationOffsetX, theData.SpacingX + aPlacementBox.Width);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementMultiplicationOffsetY, theData.SpacingY + aPlacementBox.Height);
				aRetVal |= updatePlacementPreference(group, Parameter2DBase.PlacementRotationAngle, theData.Angle);

				if (aRetVal)
				{
					aRetVal = doc.CommitTransaction("");
					if (aRetVal)
						GALDELIO.Core.UI.OperationUndoRedo.UpdateAvailableStatus();
				}

				if (!aRetVal && doc.HasOpenTransaction())
				{
					doc.AbortTransaction();
				}
			}

			return aRetVal;
		}

		private bool updatePlacementPreference (string theGroup, Parameter2DBase theParameter, double theValue)
		{
			bool aNeedUpdating;
			PreferencesController aPrefController = UILogicController.PreferencesController;

			if (aPrefController.IsValueFound(theGroup, (int)theParameter))
			{
				aNeedUpdating = aPrefController.GetDoubleValue(theGroup, (int)theParameter) != theValue;
			}
			else
			{
				aNeedUpdating = true;
			}

			aPrefController.SetValue(theGroup, (int)theParameter, theValue);

			return aNeedUpdating;
		}

		private bool updatePlacementPreference (string theGroup, Parameter2DBase theParameter, int theValue)
		{
			bool aNeedUpdating;
			PreferencesController aPrefController = UILogicController.PreferencesController;

			if (aPrefController.IsValueFound(theGroup, (int)theParameter))
			{
				aNeedUpdating = aPrefController.GetIntegerValue(theGroup, (int)theParameter) != theValue;
			}
			else
			{
				aNeedUpdating = true;
			}

			aPrefController.SetValue(theGroup, (int)theParameter, theValue);

			return aNeedUpdating;
		}

		public virtual Point2D ComputeCenterPoint (int theProjectID, PlacementData thePlacement, out bool theWorkingArea)
		{
			Rect2D aArea;
			Rect2D aBndBox;
			Point2D aRetVal;
			double x, y;
			MachineLogicController machineController;

			aRetVal = new Point2D();
			theWorkingArea = false;
			machineController = UILogicController.Instance2DBase.MachineController;

			if (machineController == null || !machineController.IsMachineConnected)
				return aRetVal;

			aArea = GetMachineArea(out theWorkingArea);
			GetSoftframeArea();

			if (aArea == null || aArea.IsVoid())
			{
				if (AutoPlacementEcho)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.WRN, TranslationController.tr("ID_FAIL_GET_MACHINE_AREA", this));
					AutoPlacementEcho = false;
				}
				return aRetVal;
			}

			aBndBox = GetProjectGeomBox(theProjectID);

			x = aBndBox.Width + thePlacement.SpacingX;
			aRetVal.X = (aArea.XMax + aArea.XMin) / 2 - (aBndBox.XMax + aBndBox.XMin + x * (thePlacement.CopyNumberX - 1)) / 2;

			y = aBndBox.Height + thePlacement.SpacingY;
			aRetVal.Y = (aArea.YMax + aArea.YMin) / 2 - (aBndBox.YMax + aBndBox.YMin + y * (thePlacement.CopyNumberY - 1)) / 2;

			return aRetVal;
		}

		public virtual Rect2D GetMachineArea (out bool theWorkingArea)
		{
			theWorkingArea = false;
			return null;
		}

		public virtual Rect2D GetSoftframeArea ()
		{
			return null;
		}

		public virtual Point2D GetHomePosition ()
		{
			return null;
		}

		public virtual bool IsMachineMirrored ()
		{
			return false;
		}

		public void InvalidateGeometryData (IList<int> theProjectList)
		{
			if (theProjectList != null && theProjectList.Count > 0)
			{
				foreach (int projectID in theProjectList)
				{
					myProjectBndBox.Remove(projectID);
					myProjectGeomBox.Remove(projectID);
					myProjectEmpties.Remove(projectID);
				}
			}
			else
			{
				clearData(true);
			}
		}

		public Rect2D GetProjectGeomBox (int theProjectID)
		{
			Rect2D aBox;
			bool aEmpty;

			if (myProjectGeomBox.ContainsKey(theProjectID))
				return myProjectGeomBox[theProjectID].DeepCopy();

			aBox = computeProjectGeomBox(theProjectID);

			aEmpty = false;

			if (aBox.Width < 0.0001)
			{
				aEmpty = true;
				aBox.XMax += 0.0001;
				aBox.XMin -= 0.0001;
			}

			if (aBox.Height < 0.0001)
			{
				aEmpty = true;
				aBox.YMax += 0.0001;
				aBox.YMin -= 0.0001;
			}

			myProjectGeomBox[theProjectID] = aBox.DeepCopy();

			myProjectEmpties[theProjectID] = aEmpty;

			return aBox;
		}

		private Rect2D computeProjectGeomBox (int theProjectID)
		{
			Rect2D aRetVal;
			IList<int> aToolpaths;
			TransformModel pm;
			double xmin, xmax, ymin, ymax, zmin, zmax;

			aRetVal = new Rect2D();

			aToolpaths = getToolpaths(theProjectID);
			if (aToolpaths == null || aToolpaths.Count <= 0)
				return aRetVal;

			pm = new TransformModel(UILogicController.Document as OccDocument);

			if (pm.GetBoxWithTools(aToolpaths, out xmin, out ymin, out zmin, out xmax, out ymax, out zmax))
			{
				aRetVal.XMax = xmax;
				aRetVal.XMin = xmin;
				aRetVal.YMax = ymax;
				aRetVal.YMin = ymin;
			}

			return aRetVal;
		}

		private Rect2D getPlacementBox (int theProjectID)
		{
			Rect2D aRetVal;

			if (myProjectBndBox.ContainsKey(theProjectID))
				return myProjectBndBox[theProjectID];

			aRetVal = computePlacementBox(theProjectID);
			if (aRetVal != null && !aRetVal.IsVoid())
			{
				myProjectBndBox[theProjectID] = aRetVal;
			}

			return aRetVal;
		}

		protected virtual Rect2D computePlacementBox (int theProjectID)
		{
			return null;
		}

		private double getRotationAngle (int theProjectID)
		{
			double aRetVal;
			PlacementModel pm;

			aRetVal = 0.0;

			pm = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter;
			if (pm == null)
				return aRetVal;

			pm.GetRotationAngle(theProjectID, out aRetVal);

			if (IsMachineMirrored())
			{
				aRetVal = -aRetVal;
			}

			return aRetVal;
		}

		public void OnMirrorStateChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
		{
			clearData(false);
		}

		private void clearData(bool theGeomData)
		{
			myProjectBndBox.Clear();

			if (theGeomData)
			{
				myProjectGeomBox.Clear();
				myProjectEmpties.Clear();
			}
		}

		/// <summary>
		/// Symbolizes all projects.
		/// </summary>
		public void UpdateBoundingBoxes (bool theUpdateView)
		{
			ViewController aView;
			IList<int> aPrimitives = null;
			IList<BaseDescriptorObject> aKeys = null;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
				return;

			if (myProjectPrs.Count > 0)
			{
				aPrimitives = new List<int>(myProjectPrs.Values);
			}

			aKeys = GetToolpathProjects();
			if (aKeys != null && aKeys.Count > 0)
			{
				foreach (BaseDescriptorObject aProject in aKeys)
				{
					if (displayBoundingBox(aProject.ID, GetBoundingBox(aProject.ID), aView, BoundaryColor, 1))
					{
						if (aPrimitives != null)
							aPrimitives.Remove(myProjectPrs[aProject.ID]);
					}
				}
			}

			if (aPrimitives != null && aPrimitives.Count > 0)
			{
				foreach (int primitive in aPrimitives)
				{
					aView.DisplayerPrimitives.EraseTemporary(primitive);
				}
			}

			if (theUpdateView)
			{
				aView.DisplayerPrimitives.UpdateTemporaryContext();
			}
		}

		/// <summary>
		/// Symbolizes the given project.
		/// </summary>
		/// <param name="theProjectID"></param>
		public void UpdateBoundingBox (int theProjectID, bool theUpdateView)
		{
			ViewController aView;
			bool aResult;
			int primitive;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
				return;

			aResult = displayBoundingBox(theProjectID, GetBoundingBox(theProjectID), aView, BoundaryColor, 1);

			if (!aResult && myProjectPrs.ContainsKey(theProjectID))
			{
				primitive = myProjectPrs[theProjectID];
				aView.DisplayerPrimitives.EraseTemporary(primitive);
			}

			if (theUpdateView)
				aView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		private bool displayBoundingBox (int theProjectID, IList<double> theValues, ViewController theView, Color theColor, int theLineWidth)
		{
			bool aRetVal = false;
			int aPrimitive = -1;

			if (theValues != null && theValues.Count > 0 && theView != null)
			{
				if (myProjectPrs.ContainsKey(theProjectID))
					aPrimitive = myProjectPrs[theProjectID];

				if (aPrimitive == -1)
				{
					aPrimitive = theView.DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.Polyline, -5);
					myProjectPrs[theProjectID] = aPrimitive;
				}

				if (aPrimitive != -1)
				{
					theView.DisplayerPrimitives.DisplayTemporary(aPrimitive, theValues, theColor, theLineWidth);
					aRetVal = true;
				}
			}

			return aRetVal;
		}

		public bool IsProjectEmpty (int theProjectID)
		{
			if (!myProjectEmpties.ContainsKey(theProjectID))
			{
				GetProjectGeomBox(theProjectID);
			}

			if (myProjectEmpties.ContainsKey(theProjectID))
				return myProjectEmpties[theProjectID];
			else
				return true;
		}

		public IList<double> GetBoundingBox (int theProjectID)
		{
			IList<double> aRetVal = null;
			Rect2D aPlacementBox = getPlacementBox(theProjectID);
			if (aPlacementBox != null && !aPlacementBox.IsVoid())
			{
				aRetVal = new List<double>(new double[] { aPlacementBox.XMin, aPlacementBox.YMin, aPlacementBox.XMax, aPlacementBox.YMax, getRotationAngle(theProjectID) });
			}
			return aRetVal;
		}

		public void HilightBoundingBox (int theProjectID, bool theHilight)
		{
			ViewController aView;
			bool aResult;
			int primitive;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
				return;

			aResult = displayBoundingBox(theProjectID, GetBoundingBox(theProjectID), aView, BoundaryColor, theHilight ? 2 : 1);

			if (!aResult && myProjectPrs.ContainsKey(theProjectID))
			{
				primitive = myProjectPrs[theProjectID];
				aView.DisplayerPrimitives.EraseTemporary(primitive);
			}

			aView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Move a displayed boundingbox around a distance determined by a point.
		/// </summary>
		/// <param name="theProjectID">Id of the boundingbox to move.</param>
		/// <param name="theOffset">Offset to move.</param>
		/// <param name="theHilighted">Highlight the project.</param>
		public void MoveBoundingBox (int theProjectID, Point2D theOffset, bool theHilighted)
		{
			ViewController aView;
			IList<double> anOutline = null;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
				return;

			anOutline = GetBoundingBox(theProjectID);

			if (anOutline == null)
				return;

			if (anOutline.Count < 4)
				return;

			anOutline[0] += theOffset.X;
			anOutline[1] += theOffset.Y;
			anOutline[2] += theOffset.X;
			anOutline[3] += theOffset.Y;

			if (!displayBoundingBox(theProjectID, anOutline, aView, BoundaryColor, theHilighted ? 2 : 1))
				return;

			aView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		/// <summary>
		/// Rotate a displayed boundingbox around a rotation axis determined by a point.
		/// </summary>
		/// <param name="theProjectID">Id of the boundingbox to rotate.</param>
		/// <param name="theAngle">Angle to rotate.</param>
		/// <param name="theHilighted">Highlight the project.</param>
		public void RotateBoundingBox (int theProjectID, double theAngle, bool theHilighted)
		{
			ViewController aView;
			IList<double> anOutline = null;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
				return;

			anOutline = GetBoundingBox(theProjectID);
			
			if (anOutline == null)
				return;

			if (anOutline.Count < 5)
				return;

			anOutline[4] += theAngle;

			if (!displayBoundingBox(theProjectID, anOutline, aView, BoundaryColor, theHilighted ? 2 : 1))
				return;

			aView.DisplayerPrimitives.UpdateTemporaryContext();
		}

		public bool PickProjectBox (Point thePoint, out int theProjectID)
		{
			bool aRetVal;

			ViewController aView;
			double x, y, z;

			aRetVal = false;
			theProjectID = -1;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			if (aView == null)
			{
				return aRetVal;
			}
			aView.ConvertScreenToWorldCoords(thePoint.X, thePoint.Y, out x, out y, out z);
			aRetVal = PickProjectBox(new Point2D(x, y), out theProjectID);

			return aRetVal;
		}

		public bool PickProjectBox (Point2D thePoint, out int theProjectID)
		{
			bool aRetVal = false;

			double aDistance = -1.0;
			double aSurface = 0.0;
			Rect2D aBox;
			IList<BaseDescriptorObject> aKeys = null;
			theProjectID = -1;

			aKeys = GetToolpathProjects();

			if (aKeys == null || aKeys.Count == 0)
				return false;

			foreach (BaseDescriptorObject aProject in aKeys)
			{
				if (checkPointInside(aProject.ID, thePoint))
				{
					aRetVal = true;
					aBox = getPlacementBox(aProject.ID);
					aSurface = aBox.Height * aBox.Width;

					if (aDistance < 0.0)
					{
						theProjectID = aProject.ID;
						aDistance = aSurface;
					}
					else if (aDistance > aSurface)
					{
						theProjectID = aProject.ID;
						aDistance = aSurface;
					}
				}
			}

			return aRetVal;
		}

		public bool PickProjectBox (Point2D thePoint, int theLastSelectedProjectID, out int theProjectID)
		{
			bool aRetVal;

			theProjectID = -1;
			aRetVal = checkPointInside(theLastSelectedProjectID, thePoint);
			if (!aRetVal)
			{
				aRetVal = PickProjectBox(thePoint, out theProjectID);
			}
			else
			{
				theProjectID = theLastSelectedProjectID;
			}

			return aRetVal;
		}

		private bool checkPointInside (int theProjectID, Point2D thePoint)
		{
			bool aRetVal = false;
			Rect2D aPlacementBox;
			Point2D aPoint;

			aPlacementBox = getPlacementBox(theProjectID);
			if (aPlacementBox != null && !aPlacementBox.IsVoid())
			{
				aPoint = new Point2D(thePoint);
				OperationUtilities.RotatePoint(ref aPoint, aPlacementBox.Center, -getRotationAngle(theProjectID));

				if (aPlacementBox.IsInside(aPoint))
				{
					aRetVal = true;
				}
			}

			return aRetVal;
		}
		#endregion

		private void erasePresentations ()
		{
			ViewController aView;
			IList<int> aPrimitives;

			if (myProjectPrs.Count == 0)
				return;

			aView = (ViewController)OperationUtilities.GetMachiningView();
			aPrimitives = new List<int>(myProjectPrs.Values);

			if (aView != null)
			{
				foreach (int primitive in aPrimitives)
				{
					aView.DisplayerPrimitives.RemoveTemporary(primitive);
				}
			}

			myProjectPrs.Clear();
		}

		public IList<BaseDescriptorObject> GetToolpathProjects()
		{
			IList<BaseDescriptorObject> aRetVal = UILogicController.Instance2DBase.ProcessDatas.ToolpathModel.GetToolpathGroups();

			if (aRetVal == null)
			{
				aRetVal = new List<BaseDescriptorObject>(1);
			}
			aRetVal.Insert(0, new BaseDescriptorObject(DefaultProjectID, TranslationController.tr("ID_AUTOMODE", this)));

			return aRetVal;
		}

		#region Placement state of the machine UI
		/// <summary>
		/// Whether the board is placed: a placement of the default project is stored.
		/// </summary>
		public bool IsPlaced
		{
			get
			{
				bool aFound, aModified;
				Point2D aSpacing;
				GetPlacementFromPreferences(DefaultProjectID, out aFound, out aModified, out aSpacing);
				return aFound;
			}
		}

		/// <summary>
		/// Highlights the bounding box of the given project and takes the highlight off the one
		/// selected before; null selects none.
		/// </summary>
		public void Select(int? theProjectID)
		{
			if (mySelectedProjectID.HasValue)
				HilightBoundingBox(mySelectedProjectID.Value, false);
			mySelectedProjectID = theProjectID;
			if (theProjectID.HasValue)
				HilightBoundingBox(theProjectID.Value, true);
		}

		private int? mySelectedProjectID;
		#endregion
	}
}
