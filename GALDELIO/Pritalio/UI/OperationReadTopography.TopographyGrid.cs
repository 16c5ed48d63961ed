using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Alignment;
using GALDELIO.CAAManager;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Threading;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// operation
	/// </summary>
	class OperationReadTopography : OperationController
	{
		#region member
		private bool mySilentMode;
		private FormReadTopography myDialog;
		private PhaseDescriptorObject myActualPhase;
		private CAATransformationBuilder myTransformationBuilder;
		private Area myAreaToMeasure;
		public event EventHandler<AlignmentProgressArgs> AlignmentProgress;
		private IList<FiducialDescription> myFiducials;
		private MachineLogicController myMachine;
		#endregion
		#region enum for areas
		/// <summary>
		/// areas in wich we measure
		/// </summary>
		public enum Area
		{
			NextPhase,
			Service
		}
		#endregion
		#region constructor
		/// <summary>
		/// initialises the class with a symbol and a controller
		/// </summary>
		public OperationReadTopography()
			: base((int)Ids2.OperationReadTopography)
		{
			myDialog = new FormReadTopography();
			OperationView = myDialog;

			myDialog.OkPressed += new EventHandler(onOkPressed);
			myDialog.CancelPressed += new EventHandler(onCancelPressed);
			myDialog.StartMeasuring += new EventHandler<IdEventArgs>(onStartMeasuring);
			myDialog.SelectedTestPointChanged += new EventHandler<IdEventArgs>(onSelectedTestPointChanged);
			
			// not yet given
			myActualPhase = null;

			// we are not in silentmode
			mySilentMode = false;

			// we alignment next phase
			myAreaToMeasure = Area.NextPhase;
		}
		#endregion
		/// <summary>
		/// set mode
		/// </summary>
		public void SetMode(bool isSilentMode, Area theArea)
		{
			// store the values
			mySilentMode = isSilentMode;
			myAreaToMeasure = theArea;
		}
		/// <summary>
		/// sets the phase to read topography, setter
		/// </summary>
		public PhaseDescriptorObject ActualPhase
		{
			set
			{
				myActualPhase = value;
			}
		}
		/// <summary>
		/// clears topographieddatas
		/// </summary>
		public void ClearTopographyDatas(bool theClearServiceArea)
		{
			// if we have a machine, we reset all topography
			if ((myMachine != null) && (myMachine.Pritalio != null) && (myMachine.Pritalio.Head != null))
			{
					// The laser-head profile is always reset; the service-area profile on the
					// dispenser is reset only when theClearServiceArea is set.
					myMachine.Pritalio.Head.SetTopographyProfile(HeadTypes.Laser2 | HeadTypes.Laser3, null);
					if (theClearServiceArea)
						myMachine.Pritalio.Dispenser.Topography_ServiceArea = null;
			}
		}
		protected override void stopOperation()
		{
			// The list is cleared in place, so a reference handed out through Fiducials is emptied
			// too.
			if (myFiducials != null)
				myFiducials.Clear();
			UILogicController.InstanceRP.UpdateMachiningView();
		}

		/// <summary>
		/// start operation
		/// </summary>
		protected override void startOperation()
		{
			// check the machine
			if (!checkMachine())
			{
				// Commit is still called on failure, so the operation always leaves the stack.
				Commit();
				return;
			}

			// try to initialize the values
			if (!initValues())
			{
				Commit();
				return;
			}

			// repaint the boards
			UILogicController.InstanceRP.UpdateMachiningView();

			// In silent mode nothing is saved when measuring fails, so any stored profile is kept;
			// in dialog mode, OK saves even a null builder and so clears the stored profile.
			if (mySilentMode)
			{
				// process silentmode
				processReadTopography();

				// if a profile was created...
				if (myTransformationBuilder != null)
				{
					// ...save the values
					saveValues();
				}
			}
			else
			{
				// show the dialog
				myDialog.ShowView(UILogicController.MainFrame);
				myDialog.DialogResult = DialogResult.None;

				// The form is shown modeless, so this loop keeps the UI pumping until an OK or
				// Cancel handler sets DialogResult. It is reset to None first so that a result
				// left from an earlier run does not end the loop at once.
				while (myDialog.DialogResult == DialogResult.None)
				{
					Application.DoEvents();
					Thread.Sleep(250);
				}

				// look at result
				if (myDialog.DialogResult == DialogResult.OK)
				{
					// save into the machine
					saveValues();
				}
			}
			
			// ok
			Commit();
		}
		/// <summary>
		/// inits the values depending on mode
		/// </summary>
		private bool initValues()
		{
			// get set topography operation
			OperationSetTopography aSTO = null;
			IOperationController aController = UILogicController.OperationStack.GetOperation((int)Ids2.OperationSetTopography);
			if (aController != null)
			{
				if (aController is OperationSetTopography)
					aSTO = aController as OperationSetTopography;
			}

			// no operation
			if (aSTO == null)
			{
				// message
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
				                                               TranslationController.tr("MSG_NO_TEST_POINT", this));
				// failed
				return false;
			}

			// we slect the actual phase
			if (mySilentMode ||
				(myActualPhase == null))
			{
				// take the model
				MachineProcessDatas aModel = UILogicController.InstanceRP.ProcessDatas;
				if (aModel == null)
				{
					// message
					UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
					                                               TranslationController.tr("MSG_NO_TEST_POINT", this));
					// failed
					return false;
				}

				// update internal phase arrays
				aModel.InitializeProcessingDatas();
				if (aModel.PhaseModel == null)
				{
					// message
					UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
					                                               TranslationController.tr("MSG_NO_TEST_POINT", this));
					// failed
					return false;
				}

				// check all phases
				IList<PhaseDescriptorObject> aPhases = aModel.PhaseModel.GetPhases(false); // get all phases despite active or not
				// Keeps the first phase the set-topography operation reports as a topography
				// phase. If none matches, myActualPhase is left on the last phase, and the check
				// further down rejects it.
				foreach (PhaseDescriptorObject aPhase in aPhases)
				{
					// take phase
					myActualPhase = aPhase;

					// prove id an topo
					if (aSTO.IsTopographyPhase(myActualPhase.ID))
						break;
				}
			}

			// set next
			if (myAreaToMeasure == Area.Service)
				return initPointsForServiceArea();

			// set next
			if ((myActualPhase == null) || !aSTO.IsTopographyPhase(myActualPhase.ID))
			{
				// message
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
				                                               TranslationController.tr("MSG_FAULTY_PHASE", this));
				// failed
				return false;
			}

			// take test points
			myFiducials = getTopographyPointsFromNextPhase();
			if ((myFiducials == null) ||
				(myFiducials.Count <= 0))
			{
				// message
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
															   TranslationController.tr("MSG_NO_TEST_POINT", this));

				// failed
				return false;
			}

			// ok
			return true;
		}
		/// <summary>
		/// fills the fiducials
		/// </summary>
		private bool initPointsForServiceArea()
		{
			// check
			if ((myMachine == null) ||
				(myMachine.Pritalio == null) ||
				(myMachine.Pritalio.PritalioSettings == null) ||
				(myMachine.Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm == null))
				return false;

			// take test area
			Rect2D aTestArea = myMachine.Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm;

			// take head workingarea
			Rect2D aHeadArea;
			Result aRet = myMachine.Pritalio.Head.GetWorkingArea(HeadTypes.Laser2 | HeadTypes.Laser3, out aHeadArea);

			// check
			if ((!aTestArea.AreAllValuesPositive()) ||
				(aRet != Result.NoError) ||
				!aHeadArea.IsInside(aTestArea))
				return false;

			// get radius of the camera
			double xRadius = 0;
			double yRadius = 0;
			// If the camera size cannot be read, an inset of 3 per axis is used instead.
			Result aCamRet = myMachine.Pritalio.Camera.ImageSettings.GetCameraImageSize(ref xRadius, ref yRadius);
			if (aCamRet != Result.NoError)
			{
				// set fixed
				yRadius = 3;
				xRadius = 3;
			}

			// take activ areas as test points
			myFiducials = new List<FiducialDescription>();
			// Four points, each inset by half the camera image size from one corner, and the
			// centre. Example: image 6 x 6 with test area X 10..40 gives the first corner point at
			// (13, YMin + 3).
			myFiducials.Add(new FiducialDescription(new Point2D(0.5 * xRadius + aTestArea.XMin, 0.5 * yRadius + aTestArea.YMin), 1));
			myFiducials.Add(new FiducialDescription(new Point2D(-0.5 * xRadius + aTestArea.XMax, 0.5 * yRadius + aTestArea.YMin), 1));
			myFiducials.Add(new FiducialDescription(new Point2D(-0.5 * xRadius + aTestArea.XMax, -0.5 * yRadius + aTestArea.YMax), 1));
			myFiducials.Add(new FiducialDescription(new Point2D(0.5 * xRadius + aTestArea.XMin, -0.5 * yRadius + aTestArea.YMax), 1));
			myFiducials.Add(new FiducialDescription(aTestArea.Center, 1));

			// reurn ok in any case. Some points are bether than non
			return true;
		}
		/// <summary>
		/// get toporgraphypoints from next phase
		/// </summary>
		private IList<FiducialDescription> getTopographyPointsFromNextPhase()
		{
			// check phase
			if (myActualPhase == null)
				return null;

			// get toolpaths
			IList<IList<Toolpath2DElement>> aToolpathsInMachine = getToolpathPoints();
			if (aToolpathsInMachine == null)
				return null;

			// get praw points
			List<Point2D> aPossiblePoints = getPoints(aToolpathsInMachine);
			if ((aPossiblePoints == null) ||
				(aPossiblePoints.Count < 1))
				return null;

			// new array
			List<FiducialDescription> aRet = new List<FiducialDescription>();

			// one point
			if (aPossiblePoints.Count == 1)
			{
				// add all
				FiducialDescription aFiducial = new FiducialDescription(aPossiblePoints[0], 1);
				aRet.Add(aFiducial);

				// ok
				return aRet;
			}
			else if (aPossiblePoints.Count == 2)
			{
				// add all
				FiducialDescription aFiducial;
				aFiducial = new FiducialDescription(aPossiblePoints[0], 1);
				aRet.Add(aFiducial);

				aFiducial = new FiducialDescription(aPossiblePoints[1], 1);
				aRet.Add(aFiducial);

				// add the maximum corner
				aFiducial = new FiducialDescription(new Point2D(Math.Max(aPossiblePoints[0].X, aPossiblePoints[1].X),
				                                                Math.Max(aPossiblePoints[0].Y, aPossiblePoints[1]	.Y)), 1);
				aRet.Add(aFiducial);

				// ok
				return aRet;
			}

			// get box
			Rect2D aBoundingBox = new Rect2D(aPossiblePoints[0].X,
			                                 aPossiblePoints[0].X,
			                                 aPossiblePoints[0].Y,
			                                 aPossiblePoints[0].Y);
			foreach (Point2D aPoint in aPossiblePoints)
			{
				aBoundingBox.XMin = Math.Min(aPoint.X, aBoundingBox.XMin);
				aBoundingBox.XMax = Math.Max(aPoint.X, aBoundingBox.XMax);
				aBoundingBox.YMin = Math.Min(aPoint.Y, aBoundingBox.YMin);
				aBoundingBox.YMax = Math.Max(aPoint.Y, aBoundingBox.YMax);
			}

			// take default distance, set have to be corriged : distance has to be bigger than the camera
			double aGridDistanceX = 50;
			double aGridDistanceY = 50;

			// read the last values
			if (UILogicController.PreferencesController.IsValueFound(null, (int)Ids2.PreferenceReadTopographyGridX))
				aGridDistanceX = UILogicController.PreferencesController.GetDoubleValue(null, (int)Ids2.PreferenceReadTopographyGridX);
			if (UILogicController.PreferencesController.IsValueFound(null, (int)Ids2.PreferenceReadTopographyGridY))
				aGridDistanceY = UILogicController.PreferencesController.GetDoubleValue(null, (int)Ids2.PreferenceReadTopographyGridY);

			// create temporary list, this is out grid
			List<Point2D> aPoints = createGrid(aBoundingBox, aGridDistanceX, aGridDistanceY);
			
			// find neerest
			SortedDictionary<int, bool> aPointsForFiducials = getNearestPoints(aPoints, aPossiblePoints);
			if (aPointsForFiducials == null)
				return null;

			// change to have at last 3 points
			for (int i = 0; (i < aPossiblePoints.Count) &&
				(aPointsForFiducials.Keys.Count < 3); ++i)
			{
				aPointsForFiducials[i] = true;
			}

			// create the fiducials
			IList<FiducialDescription> aPointsToMeasure = createFiducials(aPointsForFiducials, aPossiblePoints);
			return aPointsToMeasure;
		}
		private IList<FiducialDescription> createFiducials(SortedDictionary<int, bool> thePointsForFiducials,
		                                                   List<Point2D> thePossiblePoints)
		{
			// create
			List<FiducialDescription> aRet = new List<FiducialDescription>(thePointsForFiducials.Count);

			// all
			foreach (KeyValuePair<int, bool> aPair in thePointsForFiducials)
			{
				// take value
				int aIndex = aPair.Key;

				// prove
				if ((aIndex < 0) || (aIndex >= thePossiblePoints.Count))
					return null;

				// create
				FiducialDescription aFiducial = new FiducialDescription(new Point2D(thePossiblePoints[aIndex].X, thePossiblePoints[aIndex].Y), 1);
				aRet.Add(aFiducial);
			}

			// ok
			return aRet;
		}
		private SortedDictionary<int, bool> getNearestPoints(List<Point2D> theValues, List<Point2D> thePossiblePoints)
		{
			// check
			if ((thePossiblePoints == null) ||
				(thePossiblePoints.Count < 1) ||
				(theValues == null))
				return null;

			// new array
			SortedDictionary<int, bool> aRet = new SortedDictionary<int,bool>();
			foreach (Point2D aPoint in theValues)
			{
				// take test point
				int aIndex = 0;
				double aMinDistance = thePossiblePoints[0].DistanceTo(aPoint);
				// The search stops early once a toolpath point lies within 0.001 of the grid
				// point, since no closer match matters.
				for (int i = 1; (i < thePossiblePoints.Count) &&
					(aMinDistance > 0.001); ++i)
				{
					if (thePossiblePoints[i] == null)
						continue;

					// test distance
					double aDistance = thePossiblePoints[i].DistanceTo(aPoint);
					if (aDistance < aMinDistance)
					{
						// take new
						aMinDistance = aDistance;
						aIndex = i;
					}
				}

				// take test point
				aRet[aIndex] = true;
			}

			// ok
			return aRet;
		}
		/// <summary>
		/// creates a list representes a grid that is some bigger as the desired area
		/// </summary>
		private List<Point2D> createGrid(Rect2D theBoundingBox, double theDistanceX, double theDistanceY)
		{
			// create grid
			List<Point2D> aPoints = new List<Point2D>();

			// start at min xy of boundingbox
			Point2D aPoint = new Point2D(theBoundingBox.XMin, theBoundingBox.YMin);
			aPoints.Add(aPoint);

			// create new points until in upper limit
			Point2D aNext;
			// Walks the grid row by row from (XMin,YMin) and stops only once a point sits at or
			// past both XMax and YMax, within 0.001. Both spacings must be positive, or the loop
			// never reaches the upper corner.
			while ((!(aPoint.X >= theBoundingBox.XMax - 0.001)) ||
				   (!(aPoint.Y >= theBoundingBox.YMax - 0.001)))
			{
				// test for next row in grid
				if (aPoint.X >= theBoundingBox.XMax - 0.001)
				{
					// create new
					aNext = new Point2D(theBoundingBox.XMin, aPoint.Y + theDistanceY);

					// if y is not to much away, don't add one
					if (theBoundingBox.YMax - aNext.Y < 0.2 * theDistanceY)
						aNext.Y = theBoundingBox.YMax;
				}
				else
				{
					// within grid
					aNext = new Point2D(aPoint.X + theDistanceX, aPoint.Y);
				}

				// if x is not to much away, don't add one
				if (theBoundingBox.XMax - aNext.X < 0.2 * theDistanceX)
					aNext.X = theBoundingBox.XMax;

				// add point
				aPoints.Add(aNext);

				// set new as new current
				aPoint = aNext;
			}

			// ok
			return aPoints;
		}
		/// <summary>
		/// get points from toolpaths
		/// </summary>
		private List<Point2D> getPoints(IList<IList<Toolpath2DElement>> thePointsToUse)
		{
			// add
			List<Point2D> aPossiblePoints = new List<Point2D>();
			// Point contributes its centre, Arc its centre and first point, Vector both end
			// points; other element types add nothing.
			foreach (IList<Toolpath2DElement> aByte in thePointsToUse)
			{
				foreach (Toolpath2DElement aToolpath2DElement in aByte)
				{
					switch (aToolpath2DElement.Type)
					{
						case Toolpath2DElementType.Point:
							if (aToolpath2DElement.CenterPoint != null)
							{
								Point2D aPoint = new Point2D();
								Point2D.DeepCopyValues(aToolpath2DElement.CenterPoint, aPoint);
								aPossiblePoints.Add(aPoint);
							}
							break;
						case Toolpath2DElementType.Arc:
							if (aToolpath2DElement.CenterPoint != null)
							{
								Point2D aPoint = new Point2D();
								Point2D.DeepCopyValues(aToolpath2DElement.CenterPoint, aPoint);
								aPossiblePoints.Add(aPoint);
							}
							if (aToolpath2DElement.FirstPoint != null)
							{
								Point2D aPoint = new Point2D();
								Point2D.DeepCopyValues(aToolpath2DElement.FirstPoint, aPoint);
								aPossiblePoints.Add(aPoint);
							}
							break;
						case Toolpath2DElementType.Vector:
							if (aToolpath2DElement.SecondPoint != null)
							{
								Point2D aPoint = new Point2D();
								Point2D.DeepCopyValues(aToolpath2DElement.SecondPoint, aPoint);
								aPossiblePoints.Add(aPoint);
							}
							if (aToolpath2DElement.FirstPoint != null)
							{
								Point2D aPoint = new Point2D();
								Point2D.DeepCopyValues(aToolpath2DElement.FirstPoint, aPoint);
								aPossiblePoints.Add(aPoint);
							}
							break;
					}
				}
			}

			// ok
			return aPossiblePoints;
		}
		/// <summary>
		/// get points of next phase
		/// </summary>
		private IList<IList<Toolpath2DElement>> getToolpathPoints()
		{
			// create return value
			IList<IList<Toolpath2DElement>> aRet;

			// get model
			PhaseModel aPhaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;

			// get next phase
			PhaseDescriptorObject aFirstNextPhase = null;
			// Only active phases are searched here, for the one with the smallest Order greater
			// than the current phase; if the current phase is the last, its own toolpaths are
			// used.
			foreach (PhaseDescriptorObject aPhase in aPhaseModel.GetPhases(true))
			{
				// take
				if (aPhase.Order > myActualPhase.Order)
				{
					if ((aFirstNextPhase == null) ||
						(aPhase.Order < aFirstNextPhase.Order))
					{
						aFirstNextPhase = aPhase;
					}
				}
			}

			// take actual if no other was found
			if (aFirstNextPhase == null)
				aFirstNextPhase = myActualPhase;

			// take toolpths
			IList<int> aToolpaths = aPhaseModel.GetToolpaths(aFirstNextPhase.ID);
			if (aToolpaths == null)
				return null;

			// get reference
			MachineProcessDatas aReferences = UILogicController.InstanceRP.ProcessDatas;

			// take curves
			List<IList<Toolpath2DElement>> aToolpathsInMachine = new List<IList<Toolpath2DElement>>();
			foreach (int aToolpath in aToolpaths)
			{
				IList<IList<Toolpath2DElement>> aCurves = aReferences.PlacementConverter.GetCurves(aToolpath);
				if (aCurves != null)
				{
					for (int i = 0; i < aCurves.Count; ++i)
					{
						// add
						aToolpathsInMachine.Add(new List<Toolpath2DElement>());
						IList<Toolpath2DElement> aCurvePath = aCurves[i];
						if (aCurvePath != null)
						{
							// deep copy
							for (int j = 0; j < aCurvePath.Count; j++)
							{
								// copy
								Toolpath2DElement aToolpathElement = MachineProcessDatasHelper.DeepCopy(aCurvePath[j]);

								// save
								aToolpathsInMachine[aToolpathsInMachine.Count - 1].Add(aToolpathElement);
							}

						}
					}
				}
			}

			//  do absolute transformations
			IList<IList<Toolpath2DElement>> aCurveList;
			// If alignment fails, the unaligned copies are used, so points may be in model
			// coordinates.
			bool aResult = UILogicController.InstanceRP.MachineController.AlignToolpath(aFirstNextPhase, aToolpathsInMachine, out aCurveList);
			if (aResult)
				aRet = aCurveList;
			else
				aRet = aToolpathsInMachine;

			// ok
			return aRet;
		}

		/// <summary>
		/// process a silent mode read topography
		/// </summary>
		private void processReadTopography()
		{
			// get active phase
			if (myAreaToMeasure == Area.NextPhase)
			{
				// get set topography operation
				OperationSetTopography aSTO = null;
				IOperationController aController = UILogicController.OperationStack.GetOperation((int)Ids2.OperationSetTopography);
				if (aController is OperationSetTopography)
					aSTO = aController as OperationSetTopography;

				// prove
				if (!aSTO.IsTopographyPhase(myActualPhase.ID))
				{
					// message
					UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
																   TranslationController.tr("MSG_FAULTY_PHASE", this));

					// return
					return;
				}
			}

			// create builder
			TopographyAlignmentWithAutoFocus aExecutor = new TopographyAlignmentWithAutoFocus(myMachine.Pritalio);
			aExecutor.AlignmentProgress += alignmentExecutor_AlignmentProgress;

			// create triangulation
			Result aResult = aExecutor.CalculateTriangulation(myFiducials, out myTransformationBuilder);
			if ((aResult != Result.NoError) ||
				(myTransformationBuilder == null))
			{
				// message
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
				                                               TranslationController.tr("MSG_READ_TOPOGRAPHY_FAILED", this));

				// make sure no builder is used
				myTransformationBuilder = null;
			}
		}
		/// <summary>
		/// we forward this to the form
		/// </summary>
		private void alignmentExecutor_AlignmentProgress(object theSender, AlignmentProgressArgs theArgs)
		{
			// foreward
			if (AlignmentProgress != null)
				AlignmentProgress(theSender, theArgs);
		}
		/// <summary>
		/// saves the values into the impl
		/// </summary>
		private void saveValues()
		{
			// get active phase
			if (myAreaToMeasure == Area.NextPhase)
			{
				// get the information
				MachineProcessDatas aModel = UILogicController.InstanceRP.ProcessDatas;

				// get technology datas
				TechDescriptorObject aTDO = aModel.PhaseModel.GetTechDescriptor(myActualPhase.ID);

					// Both laser heads get the same profile; aTDO is read but not used in what
					// follows.
					myMachine.Pritalio.Head.SetTopographyProfile(HeadTypes.Laser2 | HeadTypes.Laser3, myTransformationBuilder);
			}
			else
			{
				// save
				myMachine.Pritalio.Dispenser.Topography_ServiceArea = myTransformationBuilder;
			}

			// if its empty inform the user
			if (myTransformationBuilder == null)
			{
				// message
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error,
				                                               TranslationController.tr("MSG_READ_TOPOGRAPHY_FAILED", this));
			}

			// ciear
			myActualPhase = null;
			myTransformationBuilder = null;
		}
		/// <summary>
		/// the measurement should begin
		/// </summary>
		private void onStartMeasuring(object theSender, IdEventArgs theArgs)
		{
			// start
			processReadTopography();
		}
		/// <summary>
		/// the selected test point has changed
		/// </summary>
		private void onSelectedTestPointChanged(object theSender, IdEventArgs theArgs)
		{
			// prove
			if ((theArgs.ID <= 0) || (theArgs.ID > myFiducials.Count))
				return;

			// set head
			Result aRet = myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Laser3, false);
			if ((aRet != Result.NoError) || (myMachine.Pritalio.Head.ActiveHead != HeadTypes.Laser3))
				return;

			// move the machine
			Point3D aNewPosition = new Point3D(myFiducials[theArgs.ID - 1].Position_mm.X, myFiducials[theArgs.ID - 1].Position_mm.Y, 0);
			aRet = myMachine.MoveToAbsPos(aNewPosition);

			// reset last mreasured position
			myDialog.MeasuringResult = -1;
		}
		/// <summary>
		/// the ok button has been pressed
		/// </summary>
		private void onOkPressed(object theSender, EventArgs theArgs)
		{
			myDialog.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// the cancel button has been pressed
		/// </summary>
		private void onCancelPressed(object theSender, EventArgs theArgs)
		{
			myDialog.DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// checks whether the machine is connected 
		/// </summary>
		private bool checkMachine()
		{
			// take connection
			myMachine = UILogicController.InstanceRP.MachineController;
			if ((myMachine == null) || (!myMachine.IsMachineConnected))
			{
				// failed
				return false;
			}

			// ok
			return true;
		}
		#region Get / Set
		public IList<FiducialDescription> Fiducials
		{
			get
			{
				return myFiducials;
			}
			set
			{
				myFiducials = value;
			}
		}
		#endregion
		#region not used
		protected override void abortOperation()
		{
		}
		protected override void suspendOperation()
		{
		}
		protected override void commitOperation()
		{
		}
		protected override void resumeOperation()
		{
		}
		#endregion
	}
}
