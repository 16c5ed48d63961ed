/*
 * Positions the Apply button owned by a PropertyGeomBuild or PropertyBooleanBase instance over the
 * value cell of the property being painted in a WinForms PropertyGrid. PaintValue reads the
 * owner's private grid and button fields by reflection. It then asks the grid's internal view for
 * its column widths, row height and the row of the entry being painted, and sets the button's
 * bounds from those. If that path fails, or the button has no parent yet, it draws a static button
 * face with a green arrow into the paint rectangle instead. GetEditStyle returns None, so the grid
 * offers no dropdown or dialog for the value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.ComponentModel;


namespace GALDELIO.Pritalio.OCC.Algo
{
  public class ApplyButtonEditor : UITypeEditor
  {
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      // Returning true makes the grid call PaintValue for every paint of this value cell, which is
      // where the button gets placed.
      return true;
    }

    public override void PaintValue(PaintValueEventArgs e)
    {
      ITypeDescriptorContext iface = null;
      Button btnA = null; 
      Type typeG;
      Type typeC;
      Type baseType;
      object grid = null;
      PropertyGeomBuild pgbd1 = null;
      PropertyBooleanBase pbbd1 = null;
      FieldInfo fldInfoT = null;
      object objView = null;
      Type typeV = null;
      object[] args = null;
      typeC = null;
      baseType = null;
      typeG = null;
      typeC = null;
      iface = e.Context;

      if (iface != null && iface.Instance != null)
      {
        // Only these two owner types are handled; for any other instance nothing is painted at
        // all.
        if (typeof(PropertyGeomBuild).IsInstanceOfType(iface.Instance) 
          || typeof(PropertyBooleanBase).IsInstanceOfType(iface.Instance))
        {
          // Stays true unless the real button was positioned; it selects the fallback drawing
          // below.
          bool yes = true;
          grid = null;
          btnA = null;

          if (typeof(PropertyGeomBuild).IsInstanceOfType(iface.Instance))
          {
            pgbd1 = iface.Instance as PropertyGeomBuild;
            typeC = pgbd1.GetType();
            // GetField with NonPublic does not return private fields declared on a base class, and
            // the instance is usually a derived type such as PropertyCreateFlash, so the loop
            // climbs to the class that declares myGrid.
            while (typeC != null && typeC.Name != "PropertyGeomBuild")
            {
              typeC = typeC.BaseType;
            }
            fldInfoT = typeC.GetField("myGrid", BindingFlags.Instance | BindingFlags.NonPublic);
            grid = fldInfoT.GetValue(pgbd1);
            fldInfoT = typeC.GetField("myButton", BindingFlags.Instance | BindingFlags.NonPublic);
            btnA = fldInfoT.GetValue(pgbd1) as Button;
          }
          else if (typeof(PropertyBooleanBase).IsInstanceOfType(iface.Instance))
          {
            pbbd1 = iface.Instance as PropertyBooleanBase;
            baseType = pbbd1.GetType();
            while (baseType != null && baseType.Name != "PropertyBooleanBase")
            {
              baseType = baseType.BaseType;
            }
            fldInfoT = baseType.GetField("myGrid", BindingFlags.Instance | BindingFlags.NonPublic);
            grid = fldInfoT.GetValue(pbbd1);
            // PropertyBooleanBase keeps its button under a different field name than
            // PropertyGeomBuild.
            fldInfoT = baseType.GetField("myApplyButton", BindingFlags.Instance | BindingFlags.NonPublic);
            btnA = fldInfoT.GetValue(pbbd1) as Button;
          }

          // A parent exists only after the button was added to the grid's view control, so an
          // unattached button falls through to the drawn fallback.
          if (grid != null && btnA != null && btnA.Parent != null)
          {
            try
            {
              typeG = grid.GetType();
              fldInfoT = typeG.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
              if (fldInfoT != null)
              {
                objView = fldInfoT.GetValue(grid);
                typeV = objView.GetType();
                // The four metrics are the label column width, splitter width, value column width
                // and entry height of the grid view.
                Int32 width1 = (int) typeV.InvokeMember("GetLabelWidth", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, objView, new object[] {});
                Int32 width2 = (int) typeV.InvokeMember("GetSplitterWidth", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, objView, new object[] {});
                Int32 width3 = (int) typeV.InvokeMember("GetValueWidth", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, objView, new object[] {});
                Int32 height1 = (int) typeV.InvokeMember("GetGridEntryHeight", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, objView, new object[] {});
                args = new object[1];
                args[0] = e.Context;
                // e.Context is the grid entry being painted, so this yields that entry's visible
                // row; a negative row hides the button.
                Int32 row1 = (int) typeV.InvokeMember("GetRowFromGridEntry", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, objView, args);
                if (row1 > -1)
                {
                  // The button spans the value column, one pixel is added per preceding row, and 2
                  // pixels are added on top; e.g. label 120, splitter 1, value 100, height 16, row
                  // 3 gives x=121, y=3*16+3+2=53, width 99, height 17.
                  btnA.SetBounds(width1 + width2, row1 * height1 + row1 + 2, width3 - 1, height1 + 1);
                  btnA.Visible = true;
                }
                else
                {
                  btnA.Visible = false;
                }
                // Reached only after every reflective call succeeded; an exception anywhere above
                // leaves yes true, so the fallback is drawn.
                yes = false;
              }
            }
            catch (Exception)
            {
            }
          }

          if (yes)
          {
            // Fallback: draws a button face with a small green arrow, placed by offsets from the
            // top-left corner of rc1.
            Rectangle rc1 = e.Bounds;
            ControlPaint.DrawButton(e.Graphics, rc1, ButtonState.Normal);

            Pen p1 = new Pen(Color.FromArgb(192, 255, 192));
            Pen p2 = new Pen(Color.FromArgb(0, 192, 0));
            Pen p3 = new Pen(Color.FromArgb(0, 128, 0));
            Pen p4 = new Pen(Color.FromArgb(0, 64, 0));
            Pen p5 = new Pen(Color.FromArgb(0, 0, 0));

            // Saving and restoring the state keeps the translation from affecting whatever the
            // grid draws after this value.
            System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(rc1.X, rc1.Y);
            e.Graphics.DrawLine(p1, 15, 2, 10, 7);
            e.Graphics.DrawLine(p2, 16, 2, 10, 8);
            e.Graphics.DrawLine(p3, 16, 3, 10, 9);
            e.Graphics.DrawLine(p4, 16, 4, 10, 10);
            e.Graphics.DrawLine(p5, 16, 5, 10, 11);
            e.Graphics.DrawLine(p1, 6, 5, 5, 6);
            e.Graphics.DrawLine(p3, 7, 5, 9, 7);
            e.Graphics.DrawLine(p2, 7, 6, 9, 8);
            e.Graphics.DrawLine(p2, 6, 6, 9, 9);
            e.Graphics.DrawLine(p3, 6, 7, 9, 10);
            e.Graphics.DrawLine(p4, 5, 7, 9, 11);
            e.Graphics.DrawLine(p5, 4, 7, 8, 11);
            e.Graphics.Restore(state);

            p1.Dispose();
            p2.Dispose();
            p3.Dispose();
            p4.Dispose();
            p5.Dispose();
          }
        }

      }
      return;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.None;
    }
  }
}
