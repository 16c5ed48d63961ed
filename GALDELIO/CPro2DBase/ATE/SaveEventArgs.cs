namespace GALDELIO.CPro2DBase.ATE
{
   using System;

   /// <summary>
   /// Event data that carries the requested save mode when an aperture table file is saved; a
   /// handler reads Mode to choose how to save.
   /// </summary>
   public class SaveEventArgs
      : EventArgs
   {
      /// <summary>
      /// Gets or sets the mode.
      /// </summary>
      /// <value>The mode.</value>
      public SaveMode Mode
       {
         get { return this.mySaveMode; }
         set { this.mySaveMode = value; }
       }

      /// <summary>
      /// Initializes a new instance of the <see cref="ATE.SaveEventArgs"/> class.
      /// </summary>
      public SaveEventArgs()
      {
         // Defaults to SaveAs, so a sender that never sets Mode requests a save under a new name.
         this.mySaveMode = SaveMode.SaveAs;
      }

      /// <summary>
      /// Save mode of a ATE file.
      /// </summary>
      private SaveMode mySaveMode; 
   }
}
