/*
 * Switches the UI layout to one named by a parameter: SetParameter stores values in
 * myLayoutKeysContainer, and startOperation takes the last stored value, passes it to the layout
 * controller if it is a string, refreshes all operation modes, then commits at once.
 */
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI {
   public class OperationSetCustomLayout : OperationController, IParameterizable {

      public override bool IsGranted() {
         return(true);
      }

      protected override void startOperation() {
         object e = myLayoutKeysContainer.GetLastParameter();
         // A non-string value, null included, changes no layout, but the operation still commits.
         if(e is string) {
            UILogicController.LayoutController.SetLayout((string)e);
            // Called after SetLayout, so the mode refresh runs against the new layout.
            UILogicController.OperationTracker.UpdateAllOperationModes();
         }
         Commit();
      }

      protected override void abortOperation() {
      }

      protected override void commitOperation() {
      }

      protected override void stopOperation() {
      }

      protected override void resumeOperation() {
      }

      protected override void suspendOperation() {
      }

      public void SetParameter(object theParameter) {
          myLayoutKeysContainer.AddParameter(theParameter);
      }

      public override string ToString() {
         return OperationStack.ToString(this);
      }
   }
}
