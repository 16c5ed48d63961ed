namespace GALDELIO.Pritalio.UI
{
   using GALDELIO.Core.UI;
   using GALDELIO.Core.UI.Common;
   using GALDELIO.Core.IContracts;

   ///<summary>
   ///Controller, welche Operation zum Umstellen der Layervisibility ausfuehrt
   ///</summary>
   internal sealed class OperationSelectedLayersChangeVisibility : OperationController
   {
      /// <summary>
      /// Target state applied to every layer view; whether it means visible/hidden or
      /// selected/deselected depends on the operation ID.
      /// </summary>
      private bool myNewValue;

      private int myOperationID;

      ///<summary>
      ///Ctor. fuer OperationLayersChangeVisibility
      ///</summary>
      public OperationSelectedLayersChangeVisibility(bool theNewValue, int theOperationID)
         : base(theOperationID, TransactionSupport.NoTransactions)
      {
         // The -1 is overwritten two lines below, so myOperationID always ends up equal to
         // theOperationID.
         myOperationID = -1;
         myNewValue = theNewValue;
         myOperationID = theOperationID;
      }
      ///<summary>
      ///startet die eigentliche Verarbeitung der Operation, z.B. bei einem Copy-Thread das 
      ///starten des Threads
      ///</summary>
      protected override void startOperation()
      {
         //Operation anhand der ID des Controllers unterscheiden.
         switch (myOperationID)
         {
            // IDs 1135 and 1136 share one branch, so the same myNewValue is applied whichever of
            // the two started the operation.
            case 1135:
            case 1136: //Sichtbarkeit der Layer umstellen
               {
                  // Every view of type LayerView is cast to LayerViewController; a view of another
                  // class would throw InvalidCastException here.
                  foreach (IDisplayView disp in UILogicController.DisplayController.DisplayViews(ViewType.LayerView))
                  {
                     ((LayerViewController)disp).UpdateVisProp(myNewValue);
                  }

                  break;
               }
            // Any ID outside 1135 to 1138 changes nothing and still reaches Commit.
            case 1137:
            case 1138: //Auswahl der Layer umstellen
               {
                  foreach (IDisplayView disp in UILogicController.DisplayController.DisplayViews(ViewType.LayerView))
                  {
                     ((LayerViewController)disp).UpdateSelProp(myNewValue);
                  }


                  break;
               }
         }

         // Commit runs right after the synchronous loop, so the operation completes at once and
         // the stop, suspend and resume hooks have nothing to act on.
         Commit();
      }

      ///<summary>
      ///Beenden einer Operation wobei Aenderungen revidiert werden.
      ///</summary>
      protected override void abortOperation()
      {

      }

      ///<summary>
      ///Beenden einer Operation wobei Aenderungen gebilligt werden.
      ///</summary>
      protected override void commitOperation()
      {

      }

      ///<summary>
      ///Stoppt die Verarbeitung der Operation, z.B.
      ///bei einem Copy-Thread das Abbrechen des Kopierens
      ///</summary>
      protected override void stopOperation()
      {
      }

      ///<summary>
      ///Aktivieren des Threads.
      ///</summary>
      protected override void resumeOperation()
      {
      }

      ///<summary>
      ///Anhalten eines Threads.
      ///</summary>
      protected override void suspendOperation()
      {
      }
   }
}
