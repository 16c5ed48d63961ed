/*
 * Draws a grid cell whose content area is split into two side-by-side boxes, the left filled with
 * Color1 and the right with Color2, each outlined in the cell style's fore colour. Changing either
 * colour on a cell that sits in a grid row asks the grid to repaint that cell, so Paint runs again
 * with the new value. Paint draws the background, the border and the two boxes only when their
 * paint-part flag is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GALDELIO.Core.UI.Common
   {
   public class DataGridViewTwoColorCell : DataGridViewButtonCell
   {
      // graphical object data
      private Color myColor1;
      private Color myColor2;

      public Color Color1
      {
         get
         {
            return myColor1;
         }
         set
         {
            // RowIndex -1 means the cell is not in a grid row, for example a column template, so
            // there is nothing to invalidate; equal ARGB values skip a needless repaint.
            if (myColor1.ToArgb() != value.ToArgb() && RowIndex != -1)
            {  
               DataGridView.InvalidateCell(ColumnIndex, RowIndex);
            }
            myColor1 = value;
         }
      }

      public Color Color2
      {
         get
         {
            return myColor2;
         }
         set
         {
            if (myColor2.ToArgb() != value.ToArgb() && RowIndex != -1)
            {
               DataGridView.InvalidateCell(ColumnIndex, RowIndex);
            }
            this.myColor2 = value;
         }
      }
      protected override void Paint(Graphics theGraphics, Rectangle theClipBounds, Rectangle theCellBounds, int theRowIndex, DataGridViewElementStates theElementState, Object theValue, Object theFormattedValue, String theErrorText,
                                       DataGridViewCellStyle theCellStyle, DataGridViewAdvancedBorderStyle theAdvancedBorderStyle, DataGridViewPaintParts thePaintParts)
        {
         // Paint the cell background border and rectangle area with default style.
         if ( (thePaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background )
         {
            SolidBrush cellBackground = new SolidBrush(theCellStyle.BackColor);

            theGraphics.FillRectangle(cellBackground, theCellBounds);

            cellBackground.Dispose();
         } 

         if ( (thePaintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border )
         {
            PaintBorder(theGraphics, theClipBounds, theCellBounds, theCellStyle, theAdvancedBorderStyle);
         }

         if ( (thePaintParts & DataGridViewPaintParts.ContentBackground) == DataGridViewPaintParts.ContentBackground )
         {
            Rectangle r = theCellBounds;
            // Remove the visible border area from the client bounds.
            Rectangle borderStyleSize = BorderWidths(theAdvancedBorderStyle);

            r.X += borderStyleSize.X;
            r.Y += borderStyleSize.Y;
            // The extra pixel allows for DrawRectangle drawing one pixel beyond the given width
            // and height.
            r.Height -= borderStyleSize.Height + 1;
            r.Width -= borderStyleSize.Width + 1;
            r.Inflate(-1, -1);

            // Half the width, rounded up: a width of 21 becomes 11.
            r.Width = (r.Width + 1) / 2;
            Pen borderPen = new Pen(theCellStyle.ForeColor);
            SolidBrush innerCellColor = new SolidBrush(myColor1);
            theGraphics.FillRectangle(innerCellColor, r);
            // Draw a border around the inside rectangle
            theGraphics.DrawRectangle(borderPen, r);

            // Shifting by one less than the width makes the right box start on the left box's last
            // column; with width 11 it starts at X+10 and its outline reaches X+21, the right edge
            // before halving.
            r.Offset(r.Width - 1, 0);
            // When both colours are equal, the brush already made is reused.
            if (myColor1.ToArgb() != myColor2.ToArgb() )
            {
               innerCellColor.Dispose();
               innerCellColor = new SolidBrush(myColor2);
            }
            theGraphics.FillRectangle(innerCellColor, r);
            theGraphics.DrawRectangle(borderPen, r);

            innerCellColor.Dispose();
            borderPen.Dispose();
         }
      }
 }
}
