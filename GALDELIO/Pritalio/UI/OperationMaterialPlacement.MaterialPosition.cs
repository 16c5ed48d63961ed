/*
 * Computes, stores and shows where the material sits on the machine. ResetMaterialPlacement
 * derives a default rectangle from the material size and the current position, and
 * SaveMaterialPosition writes its two corners to the preferences. UpdateDialogData fills the
 * dialog from the machine's material area, using corners 0 and 2 and the edge from corner 0 to
 * corner 3. computeRectangleByPointsAndSize builds a four-corner area in the same corner order
 * from two points and a size.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Pritalio.UI
{
	public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
	{
        public static void ResetMaterialPlacement()
		{
		    var aPreferencesController = PreferencesController.GetInstance();
		    if (aPreferencesController == null)
		        return;

		    Rect2D aMaterialRect;
		    double aMaterialThickness;
			// If the size can't be read, a fixed fallback rectangle is used so a position is still
			// saved.
			if (!OperationMaterialProperties.GetMaterialSize(out aMaterialRect, out aMaterialThickness))
				aMaterialRect = new Rect2D(0, 100, 0, 100);

			Point2D aDefaultPosVector;
			Point2D aEndPoint;
			var aPosition = Position.GetInstance().GetPosition();
			// With no current position, the rectangle is anchored at the origin instead.
			if (aPosition != null)
			{
				aDefaultPosVector = new Point2D(aPosition.X, aPosition.Y);
				aEndPoint = new Point2D(aDefaultPosVector.X + aMaterialRect.Width, aDefaultPosVector.Y + aMaterialRect.Height);
			}
			else
			{
				aDefaultPosVector = new Point2D(0, 0);
				aEndPoint = new Point2D(aMaterialRect.Width, aMaterialRect.Height);
			}

			SaveMaterialPosition(aDefaultPosVector, aEndPoint);
		}

        /// <summary>
        /// Only the direction and the midpoint of the two points are used, because the diagonal
        /// length comes from the material size. Returns null if either point is null, the points
        /// are not strictly increasing in X and Y, or either size is not positive.
        /// </summary>
        private static Polyline2D computeRectangleByPointsAndSize(Point2D theLowerLeftPnt,
                                                                  Point2D theUpperRightPnt,
                                                                  double theMaterialWidth,
                                                                  double theMaterialHeight)
        {
            Polyline2D aResult = null;

            if(theLowerLeftPnt == null ||
                    theUpperRightPnt == null ||
                    theLowerLeftPnt.X >= theUpperRightPnt.X ||
                    theLowerLeftPnt.Y >= theUpperRightPnt.Y ||
                    theMaterialWidth <= 0 ||
                    theMaterialHeight <= 0)
            {
                return aResult;
            }

            var aHypoLength = Math.Sqrt(theMaterialWidth * theMaterialWidth +
                                        theMaterialHeight * theMaterialHeight);

            Vector2D aVec = new Vector2D(theLowerLeftPnt, theUpperRightPnt);
            aVec.Normalize();

            // These are the angles between the diagonal and each side. For width 4 and height 3
            // the diagonal is 5, so the width angle is acos(0.8), about 36.87 degrees, and the
            // height angle is acos(0.6), about 53.13 degrees.
            double aWidthAngle = Math.Acos(theMaterialWidth / aHypoLength);
            double aHeightAngle = Math.Acos(theMaterialHeight / aHypoLength);

            aResult = new Polyline2D();
            aResult.CloseArea = true;

            var aCenterPnt = new Point2D((theLowerLeftPnt.X + theUpperRightPnt.X) / 2,
                                         (theLowerLeftPnt.Y + theUpperRightPnt.Y) / 2);

            var aHalfHypoVector = aVec * (aHypoLength / 2);

            // Corner 0 sits half a diagonal back from the centre, and corner 2 half a diagonal
            // forward.
            aResult.Points.Add(aCenterPnt + aHalfHypoVector * -1);

            Vector2D aHeightVec = aVec * theMaterialHeight;
            aHeightVec.Rotate(aHeightAngle);
            // Corner 1 is reached along the height side and corner 3 along the width side, so the
            // ring runs 0, 1, 2, 3 around the rectangle.
            aResult.Points.Add(aResult.Points[0] + aHeightVec);

            aResult.Points.Add(aCenterPnt + aHalfHypoVector);

            Vector2D aWidthVec = aVec * theMaterialWidth;
            aWidthVec.Rotate(-aWidthAngle);
            aResult.Points.Add(aResult.Points[0] + aWidthVec);

            return aResult;
        }
        
        /// <summary>
        /// Both points are dereferenced, so they must not be null. Returns false only when no
        /// preferences controller exists.
        /// </summary>
        protected static bool SaveMaterialPosition(Point2D theLowerLeftPnt, Point2D theUpperRightPnt)
        {
            var aPreferencesController = PreferencesController.GetInstance();
            if (aPreferencesController == null)
                return false;
            
            aPreferencesController.SetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionX, theLowerLeftPnt.X);
            aPreferencesController.SetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstatePositionY, theLowerLeftPnt.Y);
            aPreferencesController.SetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionX, theUpperRightPnt.X);
            aPreferencesController.SetDoubleValue(null, (int)Core.Utility.CorePreferences.PreferenceKey.machSubstateEndPositionY, theUpperRightPnt.Y);

            return true;
        }

        protected void UpdateDialogData()
        {
            if (myMachine.MaterialArea != null)
            {
                // Mirroring runs first so the corners and angle below are read from the area as it
                // will be shown.
                MirrorMaterialAreaIfNeeded(myMachine.MaterialArea);

                myDialog.SetLowerLeftPnt(new Point2D(myMachine.MaterialArea.Points[0]));
                myDialog.SetUpperRightPnt(new Point2D(myMachine.MaterialArea.Points[2]));

                // The angle of the edge from corner 0 to corner 3 is shown in degrees as the
                // material rotation.
                var aDirectionVector = new Vector2D(myDialog.GetLowerLeftPnt(), myMachine.MaterialArea.Points[3]);
                aDirectionVector.Normalize();
                myDialog.SetAngle(MathUtils.RadianToDegree(aDirectionVector.Angle));

                myDialog.SetSurfaceLevelBtn(myPritalio.ScopedDirectServices.SurfacePositioning.NominalPosition);
            }
            else
            {
                myDialog.SetLowerLeftPnt(null);
                myDialog.SetUpperRightPnt(null);
                // A value of -1 is sent for the surface level button when there is no material
                // area.
                myDialog.SetSurfaceLevelBtn(-1);
            }

            myDialog.SetHeight(Position.GetInstance().GetHeight());
            // The surface-level prompt flag is reset on each refresh.
            myIsAskedForSurfaceLevel = false;
        }

        public static bool IsMaterialPlacementActive()
        {
            return myIsOperatingMaterialPlacement;
        }

        public void SetParameter(object theParameter)
		{
		    myParameters.SetParameter(theParameter);
		}

        private void onDialogViewKeyDown(object theSender, KeyEventArgs theArgs)
		{
			// The first open form is taken as the main frame. Keys are forwarded only when a
			// visible positioning view is active, and the view's result decides whether the key
			// counts as handled.
			var aMainFrame = Application.OpenForms[0] as FormMainFrame;
			ViewFramePositioning aView = aMainFrame.ActiveView as ViewFramePositioning;
			if (aView != null && aView.Visible)
			{
                theArgs.Handled = aView.ProcessKey(theArgs.KeyCode);
			}
		}
	}
}
