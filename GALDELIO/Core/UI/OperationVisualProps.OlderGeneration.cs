/*
 * Lets the user view and change the color and transparency of selected PCB objects through a
 * FormVisualProperties dialog. The constructor connects the form's color button event to a
 * ColorDialog and subscribes to selection changes, so the form is refreshed whenever the selection
 * moves. startOperation shows the form and runs the same refresh once. Both the refresh and the
 * apply step pass the selection through filterObjects, which keeps only foil, hole and
 * solder-layer objects that are displayed in the PCB view. Apply writes the form's values to every
 * PCB display view inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Core.UI
{
    public sealed class OperationVisualProps : OperationTransaction
    {
        public OperationVisualProps()
            : base(UICommand.VISUAL_PROPERTIES)
        {
            FormVisualProperties aFormProps = new FormVisualProperties();
            aFormProps.ColorPressed += new EventHandler(OnColorPressed);
            OperationView = aFormProps;
            // The subscription is made in the constructor rather than in startOperation, so the
            // form follows the selection from construction on.
            UILogicController.SelectionController.SelectionChanged += new EventHandler(OnSelectionChanged);
        }

        void OnColorPressed(object theSender, EventArgs theArgs)
        {
            // Only a Button sender is handled. The dialog opens on the button's current color, and
            // only an OK result writes the chosen color back to the button's BackColor.
            if (theSender != null && theSender is Button) {
                Button aBtn = theSender as Button;
                ColorDialog aDlgClr = new ColorDialog();
                aDlgClr.Color = aBtn.BackColor;
                DialogResult aResult = aDlgClr.ShowDialog(UILogicController.MainFrame);
                if (aResult == DialogResult.OK) {
                    aBtn.BackColor = aDlgClr.Color;
                }
            }
        }

        protected override void startOperation()
        {
            OperationView.ShowView(UILogicController.MainFrame);
            IList<int> aSelected = UILogicController.SelectionController.Selected(ViewType.PCB);
            // The handler ignores its arguments and reads the selection itself, so the list passed
            // here has no effect on the refresh.
            this.OnSelectionChanged(this, new ObjectCollectionEventArgs(aSelected));
        }

        private void OnSelectionChanged(object theSender, System.EventArgs theArgs)
        {
            string aSelName = "";
            FormVisualProperties aProps = OperationView as FormVisualProperties;
            IList<int> aSelection = UILogicController.SelectionController.Selected();
            IList<int> aObjects = filterObjects(aSelection);
            int aObjNum = 0;
            if (aObjects != null) {
                aObjNum = aObjects.Count;
            }
            // With exactly one valid object, the form shows its name and takes its color and
            // transparency from the first PCB display view. With several, only the count is shown
            // (three objects give "3"). With none, the name is empty and the color fields keep
            // their previous values.
            if (aObjNum == 1) {
                aSelName = UILogicController.Document.GetObjectName(aObjects[0]);
                IList<IDisplayView> aPCBDispView = UILogicController.DisplayController.DisplayViews(ViewType.PCB);
                if (aPCBDispView != null && aPCBDispView.Count > 0) {
                    ViewController aCtrl = aPCBDispView[0] as ViewController;
                    aProps.ObjectColor = aCtrl.GetColor(aObjects[0]);
                    aProps.ObjectTransparency = aCtrl.GetTransparency(aObjects[0]);
                }
            } else if (aObjNum > 1) {
                aSelName = aObjNum.ToString();
            }
            aProps.SetObjectName(aSelName);
        }

        private bool isObjectTypeValid(int objID)
        {
            ObjectType aObjType = UILogicController.Document.GetObjectType(objID);
            return aObjType == ObjectType.FOIL || aObjType == ObjectType.HOLE || aObjType == ObjectType.SOLDER_LAYER;
        }

        private IList<int> filterObjects(IList<int> selectedObjs)
        {
            if (selectedObjs == null || selectedObjs.Count == 0) {
                // Null stands for no selection, and callers check for both null and an empty list.
                return null;
            }

            // Create a list for the valid objects and only add objects that are accepted by isObjectTypeValid
            IList<int> aValidObjects = new List<int>(selectedObjs.Count);
            DisplayController aDispCntrl = UILogicController.DisplayController;
            foreach (int aSelected in selectedObjs) {
                if (isObjectTypeValid(aSelected) &&
                    aDispCntrl.IsDisplayed(aSelected, ViewType.PCB)) {
                    aValidObjects.Add(aSelected);
                }
            }
            return aValidObjects;
        }

        protected override void onViewApply(object theSender, System.EventArgs theArgs)
        {
            IList<int> aSelected = UILogicController.SelectionController.Selected(ViewType.PCB);
            IList<int> aValidObjects = filterObjects(aSelected);
            if (aValidObjects == null || aValidObjects.Count == 0) {
                return;
            }
            // Returning before openTransaction means an empty valid selection never opens a
            // transaction.
            openTransaction();
            FormVisualProperties aProps = OperationView as FormVisualProperties;
            // Every PCB view gets the same values, so each object looks alike in all of them.
            foreach (IDisplayView aDispView in UILogicController.DisplayController.DisplayViews(ViewType.PCB)) {
                ViewController aViewCntrl = aDispView as ViewController;
                foreach (int aValidObj in aValidObjects) {
                    aViewCntrl.SetColor(aValidObj, aProps.ObjectColor);
                    aViewCntrl.SetTransparency(aValidObj, aProps.ObjectTransparency);
                }
            }
            commitTransaction();
        }
    }
}
