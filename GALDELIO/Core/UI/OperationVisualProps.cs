using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using EventArgs = System.EventArgs;


namespace GALDELIO.Core.UI {
  /// <summary>
  /// Controller for setting visual properties of objects.
  /// </summary>
  public partial class OperationVisualProps : OperationTransaction, IObjectsModifier  {
    /// <summary>
    /// The solids of the selection whose colour the dialog shows and sets.
    /// </summary>
    private IList<int> myObjects;

    /// <summary>
    /// Reads and writes the colours of the solids of the current document.
    /// </summary>
    private BRepModel myBRepModel;

    public OperationVisualProps()
      : base((int)OperationID.OBJPROPS) {
      FormVisualProperties view = new FormVisualProperties();
      view.ColorPressed += OnColorPressed;
      OperationView = view;
      myBRepModel = new BRepModel(UILogicController.Document as OccDocument);
      UILogicController.Instance.DocumentSet += OnDocumentSet;
    }

    /// <summary>
    /// Called if the selected objects have been modified.
    /// </summary>
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    /// <summary>
    /// Called when a new document was set.
    /// </summary>
    /// <param name="sender">event sender</param>
    /// <param name="args">event arguments</param>
    protected virtual void OnDocumentSet(object sender, DocumentEventArgs args) {
      OccDocument doc = null;
      if(null != args) {
        doc = args.Document as OccDocument;
      } else {
        doc = null;
      }
      // A null document, or one that is not an OccDocument, detaches the model.
      myBRepModel.Document = doc;
    }

    /// <summary>
    /// Called if the color button was pressed.
    /// </summary>
    /// <param name="theSender">event sender</param>
    /// <param name="theArgs">event arguments</param>
    private void OnColorPressed(object theSender, EventArgs theArgs) {
      Button button = null;
      ColorDialog dlg = null;
      DialogResult res = DialogResult.None;
      // Only a button can act as sender here, because its BackColor is both the start colour and
      // the result.
      if (null != theSender && theSender is Button) {
        button = (Button)theSender;
        dlg = new ColorDialog();
        dlg.Color = button.BackColor;
        res = dlg.ShowDialog(OperationView as FormVisualProperties);
        if (DialogResult.OK == res) {
          button.BackColor = dlg.Color;
        }
      }
    }

    /// <summary>
    /// Is called to start an operation. This method is abstract and needs to be overwritten by all operation classes.
    /// </summary>
    protected override void startOperation() {
      OperationView.ShowView(UILogicController.MainFrame);
      SelectionChanged();
    }

    /// <summary>
    /// Called if the selection has been changed.
    /// </summary>
    public override void SelectionChanged() {
      String name = "";
      FormVisualProperties view = null;
      Color color;
      ViewController ctrl;
      int count = 0;

      view = OperationView as FormVisualProperties;
      myObjects = filterSelected();
      if (null != myObjects) {
        count = myObjects.Count;
      }

      //set name
      if (count == 1) {
        name = UILogicController.Document.GetObjectName(myObjects[0]);
      } else if (count > 1) {
        // With several objects the name field shows their count.
        name = count.ToString();
      }
      view.SetObjectName(name);

      //visual properties
      if (count > 0) {
        // Only the first selected solid fills the dialog; the others may differ and are
        // overwritten on apply.
        color = GetColor(myObjects[0]);
        if (Color.Empty != color) {
          // Stored alpha is opacity; the dialog shows transparency in 0..1. Alpha 255 gives 0.0,
          // alpha 64 gives about 0.75.
          view.ObjectTransparency = 1.0 - (color.A / 255.0);
          // The alpha is forced to 255 so the colour swatch always shows an opaque colour;
          // transparency is held in its own field.
          view.ObjectColor = Color.FromArgb(255, color);
          view.UseDefault = false;
        } else {
          // With no own colour, the values shown come from the first 3D view that can report them;
          // if no 3D view exists the previous values stay in the dialog.
          view.UseDefault = true;
          // 3d view 
          foreach (IDisplayView view3d in UILogicController.DisplayController.DisplayViews(ViewType.V3DView)) {
            ctrl = (ViewController)view3d;
            if (null != ctrl) {
              view.ObjectColor = ctrl.GetColor(myObjects[0]);
              view.ObjectTransparency = ctrl.GetTransparency(myObjects[0]);
              break;
            }
          }
        }
      }

      //selection contains no suitable objects
      if (State == OperationState.View && UILogicController.SelectionController.Selected().Count > 0) {
        if (null == myObjects || 0 == myObjects.Count) {
          UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("ￄￒￆ￐ￃￏﾓﾒﾍﾒﾋ", this));
        }
      }
    }

    /// <summary>
    /// Filter the list of selected objects for the operation.
    /// </summary>
    /// <returns>The filtered objects</returns>
    protected virtual IList<int> filterSelected() {
      IDictionary<ObjectType, IList<int>> sel;
      List<int> ret = new List<int>();

      sel = UILogicController.SelectionController.SelectedByTypes();
      if (null != sel && sel.ContainsKey(ObjectType.ModelSolid)) {
        ret.AddRange(sel[ObjectType.ModelSolid]);
      }
      return ret;
    }


    /// <summary>
    /// Get the color of an object.
    /// </summary>
    /// <param name="theObject">the object</param>
    protected virtual Color GetColor(int theObject) {
      return myBRepModel.GetColor(theObject);
    }


    /// <summary>
    /// Set the color of an object.
    /// </summary>
    /// <param name="theObject">the object</param>
    /// <param name="theColor">new color</param>
    protected virtual void SetColor(int theObject, Color theColor) {
      myBRepModel.SetColor(theObject, theColor);
    }

    /// <summary>
    /// Apply the view properties.
    /// </summary>
    /// <param name="theSender">the event sender</param>
    /// <param name="theArgs">the event arguments</param>
    protected override void onViewApply(object theSender, EventArgs theArgs) {
      FormVisualProperties view = null;
      Color color;

      // Nothing to change, so no transaction is opened and no event is raised.
      if(myObjects == null || myObjects.Count == 0) {
        return;
      }

      // All colour changes and the modified event fall inside one transaction, so they undo as a
      // single step.
      openTransaction();
      view = OperationView as FormVisualProperties;

      // Use default
      color = Color.Empty;
      if (!view.UseDefault) {
        // Inverse of the read in SelectionChanged: transparency 0.75 gives alpha (int)63.75 = 63,
        // so a round trip can lose one step of alpha.
        color = Color.FromArgb((int)(255d - view.ObjectTransparency * 255d), view.ObjectColor);
      }
  
      //set the solid colors of the sue shape
      foreach (int theObject in myObjects) {
        SetColor(theObject, color);
      }
      //set solids colors and transparency
      if (null != ObjectsModified) {
        ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.V3DView, myObjects));
      }
      commitTransaction();
    }
  }
}
