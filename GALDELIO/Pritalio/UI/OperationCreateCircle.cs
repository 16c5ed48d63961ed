using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Opertaion: create circle
	/// </summary>
	internal class OperationCreateCircle : OperationGeomBase
	{
		public OperationCreateCircle(int theOperationID)
			: base(theOperationID)
		{
			base.OperationView = new FormCreateCircle();
			((FormCreateCircle)base.OperationView).LocKey = (theOperationID == CommandIDs.InsertSolidCircle) ? "FRM_CREATE_CIRCLE" : "FRM_CREATE_CIRCLE_PATH";
			((FormCreateCircle)base.OperationView).LocalizeObject();
		}

		/// <summary>
		/// create circle
		/// </summary>
		/// <param name="theLayerID"> layer ID </param>
		protected override int createObject(int theLayerID)
		{
			// The form keeps a diameter, so half of it is passed as the radius; the last argument
			// decides between a filled circle and an outline.
			FormCreateCircle circle = (FormCreateCircle)base.OperationView;

			// create circle
			int id = this.myModel.CreateCircle(theLayerID, circle.CenterPoint.X, circle.CenterPoint.Y, circle.Diameter / 2d, base.ID == CommandIDs.InsertSolidCircle, false);

			// set new anchor point
			if (id != BaseModel.InvalidID)
			{
				// The new anchor sits on the rim at the right of the centre, for example centre
				// (10, 5) with diameter 4 gives (12, 5).
				AnchorPointProvider.SetAnchorPoint(circle.CenterPoint.X + circle.Diameter / 2d, circle.CenterPoint.Y);
			}
			return id;
		}

		/// <summary>
		/// start circle creation
		/// </summary>
		protected override void startObjectCreation()
		{
			// create temporary object
			int tempObj = OperationUtilities.GetView2D().DisplayerPrimitives.CreateTemporary(PrimitiveType.Circle);
			myTempObjList.Add(tempObj);

			base.startObjectCreation();
		}

		/// <summary>
		/// one clicked on the view
		/// </summary>
		/// <param name="args"> arguments </param>
		protected override void OnPointClick(object sender, ClickEventArgs args)
		{
			// one clicked
			FormCreateCircle circle = (FormCreateCircle)this.OperationView;
			// If a diameter has already been typed in, the first click only places the centre and
			// finishes the circle, so no second click is needed.
			if (myFirstClick)
			{
				// set center point
				circle.CenterPoint.SetCoords(args.X, args.Y);
				myFirstClick = false;
				if (circle.Diameter != 0)
				{
					// end the creation process
					endObjectCreation();
				}
			}
			else
			{
				// calc radius
				double xpow = args.X - circle.CenterPoint.X;
				double ypow = args.Y - circle.CenterPoint.Y;

				// and set diameter
				circle.Diameter = 2 * Math.Sqrt(xpow * xpow + ypow * ypow);

				// end the creation process
				endObjectCreation();
			}
		}

		/// <summary>
		/// the mouse was moved over the view
		/// </summary>
		/// <param name="args"> arguments </param>
		protected override void OnPointMoved(object sender, ClickEventArgs args)
		{
			// Before the centre is set, moving the mouse leaves the diameter unchanged.
			if (!myFirstClick)
			{
				FormCreateCircle circle = (FormCreateCircle)this.OperationView;

				// calc radius
				double xpow = args.X - circle.CenterPoint.X;
				double ypow = args.Y - circle.CenterPoint.Y;

				circle.Diameter = 2 * Math.Sqrt(xpow * xpow + ypow * ypow);
			}
		}

		protected override void OnObjectModified(object sender, EventArgs e)
		{
			// Editing the form counts as placing the centre, so the next click sets the diameter
			// instead of moving the centre.
			if (myFirstClick)
			{
				myFirstClick = false;
			}
			updatePreview();
			base.OnObjectModified(sender, e);
		}

		/// <summary>
		/// update preview
		/// </summary>
		private void updatePreview()
		{
			// organize geometry
			FormCreateCircle circle = (FormCreateCircle)this.OperationView;
			// The temporary circle takes centre X, centre Y and the radius, in that order.
			IList<double> coords = new List<double>(4);
			coords.Add(circle.CenterPoint.X);
			coords.Add(circle.CenterPoint.Y);
			coords.Add(circle.Diameter / 2.0);

			// and display it
			ViewController view = OperationUtilities.GetView2D();
			// Uses the temporary object created in startObjectCreation, so it assumes that method
			// has already run.
			view.DisplayerPrimitives.DisplayTemporary(myTempObjList[0], coords, this.BuildColor, LineWidth);
			view.DisplayerPrimitives.UpdateTemporaryContext();
		}

		protected override string getObjectName()
		{
			switch (ID)
			{
			case CommandIDs.InsertSolidCircle: return TranslationController.tr("MSG_FILLED_CIRCLE", this);
			case CommandIDs.InsertCircle: return TranslationController.tr("MSG_CIRCLE", this);
			default: return base.getObjectName();
			}
		}
	}
}
