#region Using directives

using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	///  Operation class for storing a fixed circle into the layer.
	/// </summary>
	internal class OperationCreateFixedCircle : OperationGeomBase, IParameterizable
	{
		#region ... constants

		private const int MNU_CREATE_CIRCLE = 1020;
		private const int MNU_GEOM_FIDUCIAL = 1017;
		private const int MN_GEOM_TOPOGRAPHY = 1121;

		#endregion

		#region ... Variables

		private double myDiameter;
	
		#endregion

		#region ... Construction
				
		public OperationCreateFixedCircle() : 
			base(MNU_CREATE_CIRCLE)
		{
			OperationView = new FormCreateCircle();
		}
		#endregion
		
		#region ... Interface IParameterizable

		/// <summary>
		/// Sets the diameter for a fiducial.
		/// </summary>
		/// <param name="theParameter">The (diameter) parameter.</param>
		public void SetParameter(object theParameter)
		{
			// Parameters of any other type are ignored and leave the diameter and title unchanged.
			// Operation IDs other than fiducial and topography keep the current title.
			if (theParameter is QuiteInputParams)
			{
				QuiteInputParams info = (QuiteInputParams)theParameter;
				myDiameter = info.Diameter;

				switch (info.OperationID)
				{
					case MNU_GEOM_FIDUCIAL:
						((Form)OperationView).Text = TranslationController.tr("MSG_CREATE_FIDUCIAL", this);
						break;
					case MN_GEOM_TOPOGRAPHY:
						((Form)OperationView).Text = TranslationController.tr("MSG_CREATE_TOPOGRAPHY", this);
						break;
				}
			}
		}
		
		#endregion

		#region ... Implemenation

		protected override int createObject(int theLayerID)
		{
			FormCreateCircle dialog = OperationView as FormCreateCircle;
			// The dialog gives a diameter, and the model takes a radius, so a diameter of 1.0
			// gives a radius of 0.5.
			return myModel.CreateCircle(theLayerID, dialog.CenterPoint.X, dialog.CenterPoint.Y, dialog.Diameter / 2.0, true, true);
		}

		protected override void startObjectCreation()
		{
			// The preset diameter is shown but locked, so every circle of this operation gets the
			// size set through SetParameter.
			base.startObjectCreation();
			((FormCreateCircle) OperationView).Diameter = myDiameter;
			((FormCreateCircle) OperationView).EnableDiameter = false;
		}

		/// <summary>
		/// Handle mouse clicks in the create point mode
		/// </summary>
		/// <param name="sender">Who send this event.</param>
		/// <param name="args">Which coordinates on the global screen.</param>
		protected override void OnPointClick(object sender, ClickEventArgs args)
		{
			// Set the point dimension
			(OperationView as FormCreateCircle).CenterPoint.SetCoords(args.X, args.Y);
			// One click is enough: the clicked position becomes the center and creation ends at
			// once.
			base.endObjectCreation();
		}

		#endregion

		#region ... nested types

		/// <summary>
		/// Carries the diameter and the calling operation's ID. The ID only selects the dialog
		/// title.
		/// </summary>
		public struct QuiteInputParams
		{
			public int OperationID;
			public double Diameter;
		}

		#endregion
	}
}
