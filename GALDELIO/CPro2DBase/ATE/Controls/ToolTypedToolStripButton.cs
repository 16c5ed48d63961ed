namespace GALDELIO.CPro2DBase.ATE.Controls
{
   using System.Windows.Forms;
   using GALDELIO.CPro2DBase.ATE.Core;
   using GALDELIO.Core.UI.Common.CoreResources.Controls;

   /// <summary>
   /// Implements a tool bar button that stores an information about its tool type.
   /// </summary>
   public class ToolTypedToolStripButton
      : CProToolStripButton
   {
      /// <summary>
      /// Gets or sets the type of the tool.
      /// </summary>
      /// <value>The type of the tool.</value>
      public ApertureType ToolType
      {
         // Only stores the value; setting it neither changes the button image nor raises an event,
         // so the caller must keep the button look in step.
         get { return this.toolType; }
         set { this.toolType = value; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ToolTypedToolStripButton"/> class.
      /// </summary>
      public ToolTypedToolStripButton()
      {
         // Fixes the button at 24 by 24 pixels so typed buttons line up on the toolbar; set Size
         // again after construction to change it.
         this.Size = new System.Drawing.Size(24, 24);
      }

      /// <summary>
      /// Implements the tool type.
      /// </summary>
      private ApertureType toolType; 
   }
}
