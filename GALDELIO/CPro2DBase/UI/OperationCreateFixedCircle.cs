/*
 * Creates a circle of preset diameter whose center comes from one view click. SetParameter stores
 * the diameter, sets the FormCreateCircle caption and disables its diameter field.
 * startObjectCreation then puts the stored diameter into the form. A point click sets the center
 * and ends creation, and createObject builds the circle on the given layer from the form's center
 * and half its diameter.
 */
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
  //##################################################
  public partial class OperationCreateFixedCircle : OperationGeomBase, IParameterizable
  {
      /// <summary>
      /// The diameter and the calling operation's ID; the ID only selects the dialog title.
      /// </summary>
      public struct QuiteInputParams
      {
        public int OperationID;
        public double Diameter;
      }

      /// <summary>
      /// Stays 0 until SetParameter receives a QuiteInputParams, so creation before that starts
      /// with diameter 0.
      /// </summary>
      private double myDiameter;

      public OperationCreateFixedCircle()
        : base((int)OperationID2DBase.CreateFixedCircle)
      {
        OperationView = new FormCreateCircle();
      }

    //================================================
    public void SetParameter(object theParameter)
    {
      // A parameter of any other type is ignored, which leaves both the diameter and the view
      // unchanged.
      if (theParameter is QuiteInputParams)
      {
        QuiteInputParams cfcp = (QuiteInputParams)theParameter;
        myDiameter = cfcp.Diameter;
        int opID = cfcp.OperationID;
        // Only the fiducial and topography operations change the caption key; any other ID keeps the current
        // key but still relocalizes the view.
        if (opID == (int)OperationID2DBase.CreateFiducial)
        {
          (OperationView as FormCreateCircle).LocKey = "string-view-operation-create-circle-3points";
        }
        else if (opID == (int)OperationID2DBase.SetTopography)
        {
          (OperationView as FormCreateCircle).LocKey = "string-view-operation-create-circle-fixed";
        }
        (OperationView as FormCreateCircle).LocalizeObject();
        (OperationView as FormCreateCircle).DiameterEnabled = false;
      }
    }
    //================================================
    protected override int createObject(int theLayerID)
    {
      FormCreateCircle form = OperationView as FormCreateCircle;
      // The radius is half the form's diameter; for example, a diameter of 10 gives a radius of 5.
      return myModel.CreateCircle(theLayerID, form.CenterPoint.X, form.CenterPoint.Y, form.Diameter / 2, true, true);
    }
    //================================================
    protected override void startObjectCreation()
    {
      // The diameter is written after the base call, so the form holds the stored value once
      // creation starts.
      base.startObjectCreation();
      ((FormCreateCircle)OperationView).Diameter = myDiameter;
    }
    //================================================
    protected override void onPointClick(object sender, ClickEventArgs args)
    {
      (OperationView as FormCreateCircle).CenterPoint.SetCoords(args.X, args.Y);
      // A single click both sets the center and ends creation, with no second point needed.
      base.endObjectCreation();
    }
    //================================================
  }
}
