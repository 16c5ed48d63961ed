/*
 * Builds a circle interactively: the center comes from a first click or a center edit on the form,
 * and then pointer moves set the diameter to twice the cursor's distance from the center while a
 * temporary ellipse preview is redrawn. A second click ends creation, and so does a first click
 * when a diameter is already entered. Creation then adds the circle to the model on the given
 * layer. The operation ID selects the form's localization key, the object name and a flag passed
 * to the model.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	public class OperationCreateCircle: OperationGeomBase
	{
		public OperationCreateCircle(int theOperationID)
			: base(theOperationID)
		{
			OperationView = new FormCreateCircle();
			((FormCreateCircle)OperationView).LocKey = theOperationID == (int)OperationID2DBase.CreateCircle ? "FRM_CREATE_CIRCLE" : "FRM_CREATE_CIRCLE_PATH";
			((FormCreateCircle)OperationView).LocalizeObject();
		}


		protected override void installEventsHandlers()
		{
			base.installEventsHandlers();
			FormCreateGeomBase form = OperationView as FormCreateGeomBase;
			if (form == null)
				return;
			form.CenterPointModified += onCenterPointModified;
			form.DiameterModified += onDiameterModified;
		}

		protected override int createObject(int theLayerID)
		{
			FormCreateCircle form = OperationView as FormCreateCircle;
			int id = myModel.CreateCircle(theLayerID, form.CenterPoint.X, form.CenterPoint.Y,
				form.Diameter / 2, ID == (int)OperationID2DBase.CreateCircle, false);
			// An ID of -1 means no circle was made; otherwise the anchor is the rightmost point,
			// e.g. center (2,3) with diameter 4 gives anchor (4,3).
			if (id != -1)
				setAnchorPoint(new Point2D(form.CenterPoint.X + form.Diameter / 2, form.CenterPoint.Y));
			return id;
		}

		protected override void startObjectCreation()
		{
			int id = OperationUtilities.GetView2D().DisplayerPrimitives.CreateTemporary(PrimitiveType.Ellipse);
			// The ellipse must be the first temporary object, because updatePreview draws
			// myTempObjList[0].
			myTempObjList.Add(id);

			base.startObjectCreation();
		}

		protected override void onPointClick(object sender, ClickEventArgs args)
		{
			FormCreateCircle form = OperationView as FormCreateCircle;
			double dx, dy;

			if (myFirstClick) {
				form.CenterPoint.SetCoords(args.X, args.Y);
				if (form.Diameter != 0)
					endObjectCreation();
			} else {
				dx = args.X - form.CenterPoint.X;
				dy = args.Y - form.CenterPoint.Y;

				// A cursor offset of (3,4) gives diameter 10.
				form.Diameter = 2 * Math.Sqrt(dx * dx + dy * dy);
				endObjectCreation();
			}
		}

		protected override void onPointMoved(object sender, ClickEventArgs args)
		{
			FormCreateCircle form = OperationView as FormCreateCircle;
			double dx, dy;

			if (!myFirstClick) {
				dx = args.X - form.CenterPoint.X;
				dy = args.Y - form.CenterPoint.Y;

				form.Diameter = 2 * Math.Sqrt(dx * dx + dy * dy);
			}
		}

		private void onCenterPointModified(object sender, EventArgs e)
		{
			if (!myFirstClick) {
				updatePreview();
			} else {
				// Clearing the flag lets later moves and clicks set the diameter.
				myFirstClick = false;
				updatePreview();
			}
		}

		private void onDiameterModified(object sender, EventArgs args)
		{
			updatePreview();
		}

		private void updatePreview()
		{
			FormCreateCircle form = OperationView as FormCreateCircle;
			IList<double> pts;
			ViewController view;

			// The preview is drawn only once a valid center exists.
			if (!form.CenterPoint.IsValid())
				return;

			view = OperationUtilities.GetView2D();
			pts = new List<double>(4);
			pts.Add(form.CenterPoint.X);
			pts.Add(form.CenterPoint.Y);
			pts.Add(form.Diameter / 2);
			view.DisplayerPrimitives.DisplayTemporary(myTempObjList[0], pts, BuildColor, LineWidth);
			view.DisplayerPrimitives.UpdateTemporaryContext();
		}
		protected override string getObjectName(int theObjectID)
		{
			switch (ID) {
				case (int)OperationID2DBase.CreateCirclePath:
					return TranslationController.tr(GlobalStrings.MaskCircle, this);
				case (int)OperationID2DBase.CreateCircle:
					return TranslationController.tr(GlobalStrings.CopperCircle, this);
				default:
					return base.getObjectName(theObjectID);
			}
		}
	}
}
