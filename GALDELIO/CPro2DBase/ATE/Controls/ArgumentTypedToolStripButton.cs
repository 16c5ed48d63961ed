namespace GALDELIO.CPro2DBase.ATE.Controls
{
   using System;
   using System.Drawing;
   using System.Windows.Forms;
   using GALDELIO.CPro2DBase.ATE.Core;
   using GALDELIO.Core.UI.Common.CoreResources.Controls;

   /// <summary>
   /// Implements a tool bar button that stores an information about its argument type.
   /// </summary>
   public class ArgumentTypedToolStripButton
      : CProToolStripButton
   {
      /// <summary>
      /// Gets or sets the color.
      /// </summary>
      /// <value>The color.</value>
      public Color Color
      {
         // Defaults to Color.Empty until set, since Color is a struct and no value is given in the
         // constructor.
         get { return this.color; }
         set { this.color = value; }
      }

      /// <summary>
      /// Gets or sets the type.
      /// </summary>
      /// <value>The type.</value>
      public ArgumentType Type
      {
         // Defaults to DCode, the first enum member, until set.
         get { return this.argumentType; }
         set { this.argumentType = value; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ArgumentTypedToolStripButton"/> class.
      /// </summary>
      public ArgumentTypedToolStripButton()
      {
         // Same 24 by 24 pixel size as the tool typed button, so both kinds sit evenly on one
         // toolbar.
         this.Size = new System.Drawing.Size(24, 24);
      }

      /// <summary>
      /// Tool color.
      /// </summary>
      private Color color; 

      /// <summary>
      /// Argument type of the tool.
      /// </summary>
      private ArgumentType argumentType; 

      /// <summary>
      /// Defines type of a argument.
      /// </summary>
      public enum ArgumentType
      {
         /// <summary>
         /// Members rely on default numbering from zero in this order; inserting or reordering
         /// changes the stored integer values.
         /// </summary>
         DCode, 
         AArgument, 
         BArgument, 
         CArgument, 
         DArgument, 
         Text, 
         Skip
      }
   }
}
