using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Linq;
using GALDELIO.Pritalio.Machines.Alignment;

namespace GALDELIO.Pritalio.UI
{

	/// <summary>
	/// Reads height values from material surface to calculate material thickness profile.
	/// </summary>
	internal partial class OperationReadTopography : OperationController
    {
				private bool mySilentMode;
		private FormReadTopography myDialog;
		private PhaseDescriptorObject myActualPhase;
		private CAATransformationBuilder myTransformationBuilder;
		private Area myAreaToMeasure;
		private IList<FiducialDescription> myFiducials;
		private MachineLogicController myMachine;
						/// <summary>
		/// areas in wich we measure
		/// </summary>
		public enum Area
		{
			NextPhase,
			Service
		}
						/// <summary>
		/// initialises the class with a symbol and a controller
		/// </summary>
		public OperationReadTopography()
			: base((int)OperationID.ReadTopography)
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
				IOperationController aController = UILogicController.OperationStack.GetOperation((int)OperationID.SetTopography);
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
        #region Public methods
        /// <summary>
        /// Operation mode (silent or interactive) and mode to test the service area are given via this method
        /// just before startup is called.
        /// </summary>
        /// <param name="isSilentMode">No dialog is shown in silent operations.</param>
        /// <param name="theArea">Defines if measurement is required inside the process area or inside the service area.</param>
        public void SetMode(bool isSilentMode, Area theArea)
        {
            mySilentMode = isSilentMode;
            myAreaToMeasure = theArea;
        }

        /// <summary>
        /// Used to transmit the subsequent phase of the toolpath to check the next and the previous heights.
        /// </summary>
        public PhaseDescriptorObject ActualPhase
        {
            set
            {
                myActualPhase = value;
            }
        }

        /// <summary>
        /// Clears the material thickness topography profile of the head.
        /// </summary>
        public void ClearTopographyDatas(bool theClearServiceArea)
        {
            if (myMachine == null || myMachine.Pritalio == null || myMachine.Pritalio.Head == null)
            {
                return;
            }
            // This repeats the null check above and always holds at this point. The
            // service-area profile on the dispenser is reset only when theClearServiceArea is set.
            if (myMachine.Pritalio.Head != null)
            {
                myMachine.Pritalio.Head.SetTopographyProfile(HeadTypes.Material_thickness, null);
            }         
            if (theClearServiceArea)
            {
                myMachine.Pritalio.Dispenser.Topography_ServiceArea = null;
            }
        }

        /// <summary>
        /// Cleanup operation
        /// </summary>
        protected override void stopOperation()
        {
            if (myFiducials != null)
            {
                myFiducials.Clear();
            }

            UILogicController.InstanceRP.UpdateMachiningView();
        }

        /// <summary>
        /// Startup operation
        /// </summary>
        protected override void startOperation()
        {
            if (checkMachine() == false)
            {
                Commit();
                return;
            }

            if(initValues() == false)
            {
                Commit();
                return;
            }

            UILogicController.InstanceRP.UpdateMachiningView();

            // In silent mode nothing is saved when measuring produced no profile, so an existing
            // profile stays in place. In interactive mode OK saves even a null result, which
            // clears the stored profile and reports an error.
            if (mySilentMode == true)
            {
                processReadTopography();
                if (myTransformationBuilder != null)
                {
                    saveValues();
                }
            }    
            else
            {
                myDialog.ShowView(UILogicController.MainFrame);
                myDialog.DialogResult = DialogResult.None;

                // The UI is pumped manually while this method waits, because the dialog is not
                // modal. The buttons end the wait by setting DialogResult.
                while (myDialog.DialogResult == DialogResult.None)
                {
                    Application.DoEvents();
                    Thread.Sleep(250);
                }

                if (myDialog.DialogResult == DialogResult.OK)
                {
                    saveValues();
                }
            }

            Commit();
        }

        /// <summary>
        /// Initializes values which are necessary to do the operation.
        /// </summary>
        private bool initValues()
        {
            OperationSetTopography aTopographyOp = null;

            // Get the topography operation from the operation stack
            IOperationController anOperation = UILogicController.OperationStack.GetOperation((int)OperationID.SetTopography);

            if (anOperation != null && anOperation is OperationSetTopography)
            {
                aTopographyOp = anOperation as OperationSetTopography;
            }

            if (aTopographyOp == null)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1046), this));
                return false;
            }

            // The phase is looked up here only in silent mode or when no phase was given. After
            // the loop, myActualPhase holds either the first topography phase or, if none
            // qualifies, the last phase. The check further down then rejects that last phase in
            // the process area case.
            if (mySilentMode || myActualPhase == null)
            {
                CPro2DBase.UI.MachineProcessDatas aProcData = UILogicController.InstanceRP.ProcessDatas;

                if (aProcData == null)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1084), this));
                    return false;
                }

                aProcData.InitializeProcessingDatas();

                PhaseModel aPhaseModel = aProcData.PhaseModel;

                if (aPhaseModel == null)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1122), this));
                    return false;
                }

                IList<PhaseDescriptorObject> aPhases = aPhaseModel.GetPhases(false);

                foreach (PhaseDescriptorObject aPhase in aPhases)
                {
                    myActualPhase = aPhase;

                    // Stop at the first phase which requires a topography measurement
                    if(aTopographyOp.IsTopographyPhase(myActualPhase.ID))
                    {
                        break;
                    }
                }
            }

            // Measurements in the service area do not depend on a phase, so the phase checks below
            // are skipped.
            if (myAreaToMeasure == Area.Service)
            {
                return initPointsForServiceArea();
            }

            // After that phase a topography measurement is required?
            if (myActualPhase == null || !aTopographyOp.IsTopographyPhase(myActualPhase.ID))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1160), this));
                return false;
            }

            // Get topography points from subsequent phase. They are used to locate the measurement points.
            myFiducials = getTopographyPointsFromNextPhase();
            if (myFiducials == null || myFiducials.Count < 1)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1196), this));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates measurement points at the corners (inset by half of the camera image size) and in the center
        /// of the measurement area of the service area.
        /// </summary>
        private bool initPointsForServiceArea()
        {
            if (myMachine == null || myMachine.Pritalio == null || myMachine.Pritalio.PritalioSettings == null 
                || myMachine.Pritalio.PritalioSettings.Dispenser == null
                || myMachine.Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm == null)
            {
                return false;
            }
            
            Rect2D aBoundingBox = myMachine.Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm;
            Rect2D aWorkingArea = null;
            double aDistanceX, aDistanceY;

            Result aResult = myMachine.Pritalio.Head.GetWorkingArea(HeadTypes.Material_thickness, out aWorkingArea);

            if (!aBoundingBox.AreAllValuesPositive())
            {
                return false;
            }

            if (aResult != Result.SUCCESS)
            {
                return false;
            }

            // The measurement area must lie inside the head's working area for the material
            // thickness head. Otherwise no points are created and the operation ends without
            // measuring.
            if (!aWorkingArea.IsInside(aBoundingBox))
            {
                return false;
            }

            aDistanceX = 0;
            aDistanceY = 0;
            Result anInputResult = myMachine.Pritalio.Camera.ImageSettings.GetCameraImageSize(ref aDistanceX, ref aDistanceY);

            // If the image size cannot be read, 3 x 3 is assumed, so the corners are still inset.
            if (anInputResult != Result.SUCCESS)
            {
                aDistanceY = 3;
                aDistanceX = 3;
            }

            myFiducials = new List<FiducialDescription>();

            // Four corner points are inset by half the camera image, so the image at each corner
            // stays inside the measurement area, and the fifth point is the centre. Example: an
            // area of 0..40 x 0..30 with a 3 x 3 image gives (1.5,1.5), (38.5,1.5), (38.5,28.5),
            // (1.5,28.5) and (20,15).
            myFiducials.Add(new FiducialDescription(new Point2D(0.5 * aDistanceX + aBoundingBox.XMin, 0.5 * aDistanceY + aBoundingBox.YMin), 1.0));
            myFiducials.Add(new FiducialDescription(new Point2D(-0.5 * aDistanceX + aBoundingBox.XMax, 0.5 * aDistanceY + aBoundingBox.YMin), 1.0));
            myFiducials.Add(new FiducialDescription(new Point2D(-0.5 * aDistanceX + aBoundingBox.XMax, -0.5 * aDistanceY + aBoundingBox.YMax), 1.0));
            myFiducials.Add(new FiducialDescription(new Point2D(0.5 * aDistanceX + aBoundingBox.XMin, -0.5 * aDistanceY + aBoundingBox.YMax), 1.0));
            myFiducials.Add(new FiducialDescription(aBoundingBox.Center, 1.0));
            
            return true;
        }

        /// <summary>
        /// Helper method: Gets fiducials from the subsequent phase.
        /// </summary>
        private IList<FiducialDescription> getTopographyPointsFromNextPhase()
        {
            if (myActualPhase == null)
            {
                return null;
            }


            IList<IList<Toolpath2DElement>> aPointsToUse = getToolpathPoints();
            if (aPointsToUse == null)
            {
                return null;
            }

            List<Point2D> aValues = getPoints(aPointsToUse);
            if (aValues == null || aValues.Count < 1)
            {
                return null;
            }

            List<FiducialDescription> aResults = new List<FiducialDescription>();
            FiducialDescription aNewFid;
           
            // One or two points are returned as they stand, without a grid. Three or more points
            // go through the grid reduction below.
            if (aValues.Count == 1)
            {
                aNewFid = new FiducialDescription(aValues[0], 1);
                aResults.Add(aNewFid);
                return aResults;
            }
            else if (aValues.Count == 2)
            {
                aNewFid = new FiducialDescription(aValues[0], 1);
                aResults.Add(aNewFid);
                aNewFid = new FiducialDescription(aValues[1], 1);
                aResults.Add(aNewFid);
                // With exactly two points a third one is synthesized from the larger X and the
                // larger Y of both. This gives the profile three points. If the two points share
                // an X or a Y, the third one coincides with one of them.
                aNewFid = new FiducialDescription(new Point2D(System.Math.Max(aValues[0].X, aValues[1].X), System.Math.Max(aValues[0].Y, aValues[1].Y)), 1);
                aResults.Add(aNewFid);
                return aResults;
            }
            Rect2D aBoundingBox = new Rect2D(aValues[0].X, aValues[0].X, aValues[0].Y, aValues[0].Y);

            foreach (Point2D aPoint in aValues)
            {
                aBoundingBox.XMin = System.Math.Min(aPoint.X, aBoundingBox.XMin);
                aBoundingBox.XMax = System.Math.Max(aPoint.X, aBoundingBox.XMax);
                aBoundingBox.YMin = System.Math.Min(aPoint.Y, aBoundingBox.YMin);
                aBoundingBox.YMax = System.Math.Max(aPoint.Y, aBoundingBox.YMax);
            }

            // The grid spacing defaults to 50 in X and Y and is overridden by the preference
            // values 2019 and 2020 only when they exist.
            double aDistanceX = 50;
            double aDistanceY = 50;
            if (UILogicController.PreferencesController.IsValueFound(null, 2019))
            {
                aDistanceX = UILogicController.PreferencesController.GetDoubleValue(null, 2019);
            }
            if (UILogicController.PreferencesController.IsValueFound(null, 2020))
            {
                aDistanceY = UILogicController.PreferencesController.GetDoubleValue(null, 2020);
            }

            List<Point2D> aGrid = createGrid(aBoundingBox, aDistanceX, aDistanceY);

            // The grid is passed as the points to be matched and the toolpath points as the
            // candidates. The result therefore holds, for each grid node, the index of the nearest
            // toolpath point, so the measured points are always real toolpath points and never
            // grid nodes. Several nodes can map to one point, and the dictionary keeps that point
            // only once.
            SortedDictionary<int, Boolean> aBestPointDictionary = getNearestPoints(aGrid, aValues);
            if (aBestPointDictionary == null)
            {
                return null;
            }
            
            // This pads the selection with the lowest toolpath indices until at least three
            // distinct points exist, for example when all grid nodes fell onto one or two points.
            // Indices that are already present are only overwritten, so the count can stay below
            // three only when fewer than three points exist.
            for (int i = 0; (i < aValues.Count && aBestPointDictionary.Keys.Count < 3); i++)
            {
                aBestPointDictionary[i] = true;
            }

            return createFiducials(aBestPointDictionary, aValues);
           
        }

        /// <summary>
        /// Helper method for getTopographyPointsFromNextPhase. Creates a list of fiducials from the given dictionary list.
        /// </summary> 
        /// <param name="thePointsForFiducials">dictionary with points inside grid, which are necessary for fiducials (to save memory).</param>
        /// <param name="thePossiblePoints">input list with points.</param>
        /// <returns>List with fiducials.</returns>
        private IList<FiducialDescription> createFiducials(SortedDictionary<int, Boolean> thePointsForFiducials, List<Point2D> thePossiblePoints)
        {

            List<FiducialDescription> aNewList = new List<FiducialDescription>(thePointsForFiducials.Count);
            foreach (KeyValuePair<int, Boolean> aPair in thePointsForFiducials)
            {
                int aIndex = aPair.Key;

                // An index outside the point list aborts the whole list. The caller then reports
                // that no points are available rather than working with a partial set.
                if (aIndex < 0 || aIndex >= thePossiblePoints.Count)
                {
                    return null;
                }

                FiducialDescription aNewFid = new FiducialDescription(new Point2D(thePossiblePoints[aIndex].X, thePossiblePoints[aIndex].Y), 1);
                aNewList.Add(aNewFid);
            }
            return aNewList;
        }

        /// <summary>
        /// Helper method: Returns indices of the nearest points to the given list of theValues.
        /// </summary> 
        /// <param name="theValues">input list with points to check the values.</param>
        /// <param name="thePossiblePoints">input list with possible points.</param>
        /// <returns>Sorted dictionary (int, bool) with the index of the points in thePossiblePoints (key).</returns>
        private SortedDictionary<int, Boolean> getNearestPoints(List<Point2D> theValues, List<Point2D> thePossiblePoints)
        {
         
             if (thePossiblePoints == null || thePossiblePoints.Count < 1 || theValues == null)
             {
                  return null;
             }

             SortedDictionary<int, Boolean> aResults = new SortedDictionary<int, Boolean>();

             foreach (Point2D aAValue in theValues)
             {
                 int aBestPointIndex = 0;
                 double aDistance = thePossiblePoints[aBestPointIndex].DistanceTo(aAValue);

                 // The search stops early once a candidate lies within 0.001 of the value, because
                 // a nearer match makes no difference. A null candidate at index 0 is not skipped
                 // here, unlike the later ones.
                 for (int aIndex = 1; aIndex < thePossiblePoints.Count && aDistance > 0.001; aIndex++)
                 {
                     if (thePossiblePoints[aIndex] == null)
                     {
                          continue;
                     }

                     double anOtherDistance = thePossiblePoints[aIndex].DistanceTo(aAValue);

                     if (anOtherDistance < aDistance)
                     {
                         aDistance = anOtherDistance;
                         aBestPointIndex = aIndex;
                     }
                 }

                 // Keys are indices into thePossiblePoints, and SortedDictionary keeps them
                 // ascending. As a result the fiducials are produced in toolpath point order, not
                 // in grid order.
                 aResults[aBestPointIndex] = true;
             }
             return aResults;
        }

        /// <summary>
        /// Helper method: Creates a grid of points in the given boundaries, based on the given distance values in x und y.
        /// </summary>
        /// <param name="theBoundingBox">points will be created inside this boundaries, includes the edge points.</param>
        /// <param name="theDistanceX">points will be created with this "distance" in x-axis.</param>
        /// <param name="theDistanceY">points will be created with this "distance" in y-axis.</param>
        private List<Point2D> createGrid(Rect2D theBoundingBox, double theDistanceX, double theDistanceY)
        {

            List<Point2D> theGrid;
            Point2D aFirst;

            theGrid = new List<Point2D>();
            Point2D aNext = new Point2D(theBoundingBox.XMin, theBoundingBox.YMin);
            theGrid.Add(aNext);      
            
            // The loop walks the grid row by row: X advances by theDistanceX until it reaches
            // XMax, then X resets to XMin and Y advances by theDistanceY. It ends once a point
            // sits at or within 0.001 of (XMax, YMax), and the snapping below guarantees that
            // corner is emitted exactly. Example: X range 0..120 with distance 50 gives columns 0,
            // 50, 100 and then 120.
            while(aNext.X < theBoundingBox.XMax -0.001 || aNext.Y < theBoundingBox.YMax - 0.001)
            {
                if (aNext.X >= theBoundingBox.XMax - 0.001) //X reached: set x to XMin and increment y
                {
                    aFirst = new Point2D(theBoundingBox.XMin, aNext.Y + theDistanceY);

                    // A remaining gap smaller than 20 percent of the step is not worth its own
                    // row, so the row is placed on YMax instead. Example: YMax 105, step 50, next
                    // Y 100; the gap of 5 is below 10, so the row goes to 105 and no row is added
                    // at 100.
                    if (theBoundingBox.YMax - aFirst.Y < 0.2 * theDistanceY)
                    {
                        aFirst.Y = theBoundingBox.YMax;
                    }
                }
                else
                {
                    aFirst = new Point2D(aNext.X + theDistanceX, aNext.Y);                       
                }

                // Same snapping rule for columns. The step is also clamped to XMax when it would
                // overshoot, so the loop condition is always reached.
                if (theBoundingBox.XMax - aFirst.X < 0.2 * theDistanceX)
                {
                    aFirst.X = theBoundingBox.XMax;
                }

                theGrid.Add(aFirst);
                aNext = aFirst;
            }               
            return theGrid;
        }

        /// <summary>
        /// Helper method that gets all points of a toolpath as depacked list.
        /// </summary>
        private List<Point2D> getPoints(IList<IList<Toolpath2DElement>> thePointsToUse)
        {
            List<Point2D> aPointList = new List<Point2D>();

            foreach (IList<Toolpath2DElement> aToolpath in thePointsToUse)
            {
                foreach (Toolpath2DElement anElem in aToolpath)
                {
                    switch (anElem.Type)
                    {
                        case Toolpath2DElementType.Point:
                            // For a point the centre is taken, for an arc the centre and the start
                            // point, and for a line both end points. Elements of any other type
                            // add nothing.
                            if (anElem.CenterPoint != null)
                            {
                                Point2D aPoint = new Point2D();
                                Point2D.DeepCopyValues(anElem.CenterPoint, aPoint);
                                aPointList.Add(aPoint);
                            }
                            break;
                        case Toolpath2DElementType.TypeArc:
                            if (anElem.CenterPoint != null)
                            {
                                Point2D aCentPoint = new Point2D();
                                Point2D.DeepCopyValues(anElem.CenterPoint, aCentPoint);
                                aPointList.Add(aCentPoint);
                            }
                            if (anElem.FirstPoint != null)
                            {
                                Point2D aFirstPoint = new Point2D();
                                Point2D.DeepCopyValues(anElem.FirstPoint, aFirstPoint);
                                aPointList.Add(aFirstPoint);
                            }
                            break;
                        case Toolpath2DElementType.Line:
                            if (anElem.SecondPoint != null)
                            {
                                Point2D aSecPoint = new Point2D();
                                Point2D.DeepCopyValues(anElem.SecondPoint, aSecPoint);
                                aPointList.Add(aSecPoint);
                            }
                            if (anElem.FirstPoint != null)
                            {
                                Point2D aFirstPoint = new Point2D();
                                Point2D.DeepCopyValues(anElem.FirstPoint, aFirstPoint);
                                aPointList.Add(aFirstPoint);
                            }
                            break;
                    }
                }
            }
            return aPointList;
        }

        /// <summary>
        /// Helper method that gets a list of IList<Toolpath2DElement> to a given phase.
        /// </summary>
        private IList<IList<Toolpath2DElement>> getToolpathPoints()
        {
            PhaseModel aPhaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
            // Try to get the current phase
            PhaseDescriptorObject aPhase = null;

            // Get current phase where the topography was corrected
            foreach (PhaseDescriptorObject aPhaseDesc in aPhaseModel.GetPhases(true))
            {
                // This picks the phase with the smallest Order that is still greater than the
                // actual phase, meaning the one that comes next. If no later phase exists, the
                // actual phase itself is used.
                if (aPhaseDesc.Order > myActualPhase.Order)
                {
                    if((aPhase == null) || (aPhaseDesc.Order < aPhase.Order))
                    {
                        aPhase = aPhaseDesc;
                    }
                }
            }

            // Use last phase
            if (aPhase == null)
            {
                aPhase = myActualPhase;
            }

            IList<int> aToolpathIDList = aPhaseModel.GetToolpaths(aPhase.ID);
            if (aToolpathIDList == null)
            {
                return null;
            }

            CPro2DBase.UI.MachineProcessDatas aProcData = UILogicController.InstanceRP.ProcessDatas;
            List<IList<Toolpath2DElement>> aToolpathList = new List<IList<Toolpath2DElement>>();

            // Extract the Exposure curves
            foreach (int aTPId in aToolpathIDList)
            {
                IList<IList<Toolpath2DElement>> aCurvs = aProcData.PlacementConverter.GetCurves(aTPId);

                if (aCurvs == null)
                {
                    continue;
                }

                // An empty list is added even when a curve is null, so the output keeps one entry
                // per input curve. The new elements are always appended to the entry that was
                // added last.
                for (int i = 0; i < aCurvs.Count; i++)
                {
                    aToolpathList.Add(new List<Toolpath2DElement>());

                    IList<Toolpath2DElement> aCurveList = aCurvs[i];

                    if (aCurveList == null)
                    {
                        continue;
                    }

                    for (int k = 0; k < aCurveList.Count; k++)
                    {
                        Toolpath2DElement anElementToCopy = aCurveList[k];
                        // The elements are deep copied so that the alignment below does not change
                        // the curves held by the placement converter.
                        Toolpath2DElement anElement = MachineProcessDatasHelper.DeepCopy(anElementToCopy);
                        aToolpathList[aToolpathList.Count - 1].Add(anElement);
                    }
                }
            }

            IList<IList<Toolpath2DElement>> anAlignedToolpathList;
            bool aIsAligned = UILogicController.InstanceRP.MachineControllerPritalio.AlignToolpath(aPhase, aToolpathList, out anAlignedToolpathList);

            IList<IList<Toolpath2DElement>> resultList;
            // If alignment fails, the unaligned copies are used, so the points stay in the
            // coordinates of the placement.
            if (aIsAligned)
            {
                resultList = anAlignedToolpathList;
            }
            else
            {
                resultList = aToolpathList;
            }
            return resultList;
        }

        /// <summary>
        /// Handles the alignment progress event of the alignment executor
        /// </summary>
        /// <param name="theSender">The object that triggers the call.</param>
        /// <param name="theArgs">The AlignmentProgressArgs that contains information about the alignment iteration</param>
        private void alignmentExecutor_AlignmentProgress(System.Object theSender, GALDELIO.CPro2DBase.Machines.Alignment.AlignmentProgressArgs theArgs)
        {
            if (AlignmentProgress != null)
            {
                AlignmentProgress(theSender, theArgs);
            }
        }

        /// <summary>
        /// Transfer generated information to next phase
        /// </summary>
        private void saveValues()
        {
            if (myAreaToMeasure == Area.Service)
            {
                myMachine.Pritalio.Dispenser.Topography_ServiceArea = myTransformationBuilder;
            }
            else
            {
                UILogicController.Instance2DBase.ProcessDatas.PhaseModel.GetTechDescriptor(myActualPhase.ID);
                myMachine.Pritalio.Head.SetTopographyProfile(HeadTypes.Material_thickness, myTransformationBuilder);
            }

            if (myTransformationBuilder == null)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(1326), this));
            }

            // Both values are reset so that the next run has to provide a new phase and a new
            // result.
            myActualPhase = null;
            myTransformationBuilder = null;
        }

        /// <summary>
        /// Reacts to the display's measuring start click.
        /// </summary>
        /// <param name="theSender">form for reading out the topography.</param>
        /// <param name="theArgs">no arguments.</param>
        private void onStartMeasuring(Object theSender, IdEventArgs theArgs)
        {
            processReadTopography();
        }

        /// <summary>
        /// Moves to given point to measure topography in the service area.
        /// </summary>
        /// <param name="theSender">form for reading out the topography.</param>
        /// <param name="theArgs">helds the point to move to.</param>
        private void onSelectedTestPointChanged(Object theSender, IdEventArgs theArgs)
        {
            // Dialog IDs are 1-based, so ID n selects myFiducials[n-1]. IDs 0 and below, as well
            // as IDs beyond the list, are ignored.
            if (theArgs.ID <= 0 || theArgs.ID > myFiducials.Count)
            {
                return;
            }

            // The dispensing head has to be active before moving. The move is skipped if switching
            // fails or does not take effect.
            Result aReturn = myMachine.Pritalio.Head.SetActiveHead(HeadTypes.Dispensing, false);

            if(aReturn != Result.SUCCESS)
            {
                return;
            }

            if(myMachine.Pritalio.Head.ActiveHead != HeadTypes.Dispensing)
            {
                return;
            }

            Point4D aPos = new Point4D(myFiducials[theArgs.ID - 1].Position_mm.X, myFiducials[theArgs.ID - 1].Position_mm.Y, 0);

            aReturn = myMachine.MoveToAbsPos(aPos);

            // A previous measuring result is cleared after moving to a new point. It is cleared
            // even when the move itself failed.
            myDialog.MeasuringResult = -1;
        }

        /// <summary>
        /// Press Ok button
        /// </summary>
        private void onOkPressed(Object theSender, EventArgs theArgs)
        {
            myDialog.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Press Cancel
        /// </summary>
        private void onCancelPressed(Object theSender, EventArgs theArgs)
        {
            myDialog.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Gets the active machine and checks if it is connected
        /// </summary>
        /// <returns>False if machine is NULL or not connected, else true</returns>
        private Boolean checkMachine()
        {
            myMachine = UILogicController.InstanceRP.MachineControllerPritalio;

            if (myMachine == null || !myMachine.IsMachineConnected)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Returns the current list of points to measure
        /// </summary>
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

        #region Events

        /// <summary>
        /// Raised to indicate how many alignment steps are already done.
        /// </summary>
        public event EventHandler<AlignmentProgressArgs> AlignmentProgress;
        #endregion

        #region Operation overrides
        /// <summary>
        /// Nothing to do since execution is already completed.
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Nothing to do since execution is already completed.
        /// </summary>
        protected override void suspendOperation()
        {
        }

        /// <summary>
        /// Nothing to do since execution is already completed.
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Nothing to do since execution is already completed.
        /// </summary>
        protected override void resumeOperation()
        {
        }
        #endregion
    }
}
