/*
 * Lets the user pick a set of objects to move and one reference object, then moves each picked
 * object so that its center lands on the reference object's center. Each selection change fills
 * either the set to move or the reference, depending on which one the form is defining, and the
 * form shows the resulting center point. Applying reads every center again, runs all the moves
 * inside one transaction, notifies listeners with the moved ids and reports how many moved and how
 * many failed. A transform model bound to the current document does the center and move
 * calculations, and it is rebound whenever the document changes.
 */
namespace GALDELIO.CPro2DBase.UI {
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.EventArgs;
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using EventArgs = System.EventArgs;
  
  public partial class OperationMatchUpObjects : OperationTransaction, IObjectsModifier {
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    /// <summary>
    /// Only selected objects of these types are taken from the selection; objects of any other type
    /// are ignored.
    /// </summary>
    private readonly ObjectType[] myMovedObjectTypes;
    private IList<int> myObjectsToAlign;
    /// <summary>
    /// The value -1 means no reference object has been chosen, and apply refuses to run in that
    /// state.
    /// </summary>
    private int myRefObject;
    private Point2D myStartPnt;
    private Point2D myEndPnt;
    private TransformModel myTransformModel;

    public OperationMatchUpObjects()
      : base((int)OperationID2DBase.MatchUpObjects) {
      // The kinds that the anchor operations move as well.
      myMovedObjectTypes = new ObjectType[] { ObjectType.GeomObject, ObjectType.TextObject, ObjectType.ToolpathObject };
      OperationView = new FormMatchUpObjects();
      myStartPnt = new Point2D();
      myEndPnt = new Point2D();
      myTransformModel = new TransformModel(UILogicController.Document as OccDocument);
      // Keeps the transform model on the active document; an event with null args sets a null
      // document.
      UILogicController.Instance.DocumentSet += onDocumentSet;
    }
    
    #region Event raiser, Event handler
    
    private void onDocumentSet(object sender, DocumentEventArgs args) { 
      OccDocument theCheckedDocument = null;
      if (args != null) {
        theCheckedDocument = args.Document as OccDocument;
      }
      myTransformModel.Document = theCheckedDocument;
    }

    /// <summary>
    /// Only the delete operation may run alongside this one.
    /// </summary>
    public override bool IsValid(int theOtherOperationID) {
      return theOtherOperationID == (int)OperationID.Delete;
    }

    protected override void startOperation() {
      // Clears the picks from the previous run so they cannot be applied again.
      myRefObject = -1;
      myObjectsToAlign = null;
      (OperationView as FormMatchUpObjects).Clear();
      OperationView.ShowView((IWin32Window)UILogicController.MainFrame);
    }

    public override void SelectionChanged(){
      FormMatchUpObjects theForm = OperationView as FormMatchUpObjects;
      IList<int> theSelectedObjects = filterSelectedObjects();
      // An empty filtered selection leaves the earlier picks unchanged.
      if (theSelectedObjects == null || theSelectedObjects.Count <= 0) {
        return;
      }
      if (theForm.IsDefineObjectToAlign) {
        myObjectsToAlign = theSelectedObjects;
        // For several objects the form shows the common center of the whole group, but that center
        // is only for display, because apply moves each object by its own center.
        if (theSelectedObjects.Count > 1) {
          double x, y, z;
          myTransformModel.GetCenter((IEnumerable<int>)theSelectedObjects, out x, out y, out z);
          myStartPnt = new Point2D(x, y);
          string theName = TranslationController.format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(80686), (object)this, new object[] { theSelectedObjects.Count });
          theForm.SetCenterPoint(theName, myStartPnt.X, myStartPnt.Y, true);
        }
        else {
          myStartPnt = getCenterPointOfObject(theSelectedObjects[0]);
          theForm.SetCenterPoint(UILogicController.Document.GetObjectName(theSelectedObjects[0]), myStartPnt.X, myStartPnt.Y, true);
        }
      }
      else {
        // Only the first id becomes the reference, which is the first selected object of the
        // earliest listed type present; any further selected objects are ignored.
        myRefObject = theSelectedObjects[0];
        myEndPnt    = getCenterPointOfObject(theSelectedObjects[0]);
        theForm.SetCenterPoint(UILogicController.Document.GetObjectName(theSelectedObjects[0]), myEndPnt.X, myEndPnt.Y, false);
      }
    }

    protected override void onViewApply(object theSender, EventArgs theArgs) {
      if (myObjectsToAlign == null || myObjectsToAlign.Count == 0 || -1 == myRefObject) {
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(80740), (object)this));
        return;
      }
      // The reference center is read again here, so a move made after picking is taken into
      // account.
      myEndPnt = getCenterPointOfObject(myRefObject);
      int theMovedCount = 0;
      int theFailedCount = 0;
      List<int> theModifiedObjects = new List<int>();
      openTransaction();
      foreach (int theObjectId in myObjectsToAlign) {
        // Each object is moved from its own center. For example, centers at (0,0) and (5,5) with
        // the reference at (10,10) give shifts of (10,10) and (5,5), so both objects end up
        // centered on (10,10).
        myStartPnt = getCenterPointOfObject(theObjectId);
        if (myTransformModel.Translate((IEnumerable<int>)new List<int>(){ theObjectId }, myStartPnt.X, myStartPnt.Y, 0, myEndPnt.X, myEndPnt.Y, 0)) {
          theMovedCount++;
          theModifiedObjects.Add(theObjectId);
        }
        else {
          theFailedCount++;
        }
      }
      // Listeners receive only the ids that moved, and they are notified before the transaction is
      // committed or aborted.
      raiseModified(theModifiedObjects);
      if (theMovedCount > 0) {
        commitTransaction();
      }
      else {
        abortTransaction();
      }
      // The result is info when every object moved, warning when some failed, and error when none
      // moved; the error check comes last, so it overrides the warning.
      MSG_TYPE theMessageType = MSG_TYPE.MSG_INFO;
      if (theFailedCount > 0) {
        theMessageType = MSG_TYPE.MSG_WARNING;
      }
      if (theMovedCount == 0) {
        theMessageType = MSG_TYPE.MSG_ERROR;
      }
      UILogicController.MessageController.AddMessage(theMessageType, TranslationController.format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(80798), (object)this, new object[] { theMovedCount, theFailedCount }));
    }

    protected override void stopOperation() {
      UILogicController.SelectionController.ClearSelected();
    }

    private Point2D getCenterPointOfObject(int theObjectId) {
      double x, y, z;
      // The z value is discarded, because the alignment is planar and the moves use z = 0.
      myTransformModel.GetCenter((IEnumerable<int>)new List<int>(){ theObjectId}, out x, out y, out z);
      return new Point2D(x, y);
    }

    private IList<int> filterSelectedObjects() {
      List<int> theFilteredObjects = new List<int>();
      IDictionary<ObjectType, IList<int> > theSelectedByTypes = GALDELIO.Core.UI.UILogicController.SelectionController.SelectedByTypes();
      if (theSelectedByTypes != null) {
        // Ids are gathered type by type in the order of the array, which decides which id counts
        // as first.
        foreach (ObjectType theType in myMovedObjectTypes) {
          if (theSelectedByTypes.ContainsKey(theType)) {
            theFilteredObjects.AddRange((IEnumerable<int>)theSelectedByTypes[theType]);
          }
        }
      }
      return theFilteredObjects;
    }

    protected void raiseModified(IList<int> aModifiedObjects) {
      // With no subscribers, or a null list, nothing is raised.
      if (ObjectsModified != null && aModifiedObjects != null)
       {
        ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.GeometricalView, ObjectModifiedEventArgs.ViewUpdateType.Modify, aModifiedObjects));
      }
    }
    #endregion
  }
}
