/*
 * Holds the shared state of a geometry-building operation edited in a PropertyGrid: the target
 * document, the layer, a read-only flag and an apply flag. Setters raise Modified, and setting
 * DoApply to true raises Apply. Assigning View moves a private Button into the grid's internal
 * view control and hooks its Invalidated event; ApplyButtonEditor later positions that button over
 * the DoApply row. Clicking the button selects the Do Apply row and sets DoApply. Each
 * invalidation hides the button where it overlaps and hides the grid's own editor on that row.
 */
using System;

using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
  [TypeConverter(typeof(RuntimePropertyConverter))]
  public class PropertyGeomBuild
  {
    /// <summary>
    /// Apply is raised only when DoApply is set to true; Modified is raised through RaiseModified.
    /// </summary>
    public EventHandler Apply;
    public EventHandler Modified;


    public PropertyGeomBuild(OccDocument doc)
    {
      myDocument    = doc;
      myLayerID     = BaseModel.InvalidID;
      myApply       = false;
      myLayerReadOnly   = false;
      myGrid          = null;
      // The handler is created once, so install and uninstall attach and detach the same delegate.
      myGridHandler     = new InvalidateEventHandler( onGridInvalidated );
      // The button starts hidden and is shown only once ApplyButtonEditor has computed a row
      // position for it.
      myButton        = new Button();
      myButton.Visible    = false;
      myButton.BackColor    = SystemColors.Control;
      myButton.Font       = SystemFonts.DialogFont;
      myButton.TabIndex   = 0;
      myButton.Click      += new EventHandler( onButtonClick );
      myButton.Paint      += new PaintEventHandler( onButtonPaint );
    }


    public virtual OccDocument Document
    {
      get
      { 
        OccDocument ret = myDocument;
        return ret;
      }
      // Changing the document drops the chosen layer and its read-only flag; PropertyCreateFlash
      // extends this to clear its aperture as well.
      set
      { 
        myDocument    = value;
        myLayerID     = BaseModel.InvalidID;
        myLayerReadOnly   = false;
      }
    }

    [LocalizedCategory("CAT_OPERATION", "PropertyGeomBuild")]
    [LocalizedDisplayName("PR_DO_APPLY_NAME", "PropertyGeomBuild")]
    [LocalizedDescription("PR_DO_APPLY_DESCR", "PropertyGeomBuild")]
    [DefaultValue(false)]
    [Editor(typeof(ApplyButtonEditor), typeof(UITypeEditor))]
    public bool DoApply
    {
      get
      { 
        bool ret = myApply;
        return ret;
      }
      // Setting true fires Apply synchronously every time, even when it is already true; setting
      // false only stores the value, and Init also resets it.
      set
      { 
        myApply = value;

        if (myApply && Apply != null)
        {
          Apply(this, new EventArgs());
        }
      }
    }

    [LocalizedCategory("CAT_OBJECT_DATA", "PropertyGeomBuild")]
    [LocalizedDescription("PR_OBJECT_DATA_DESCR", "PropertyGeomBuild")]
    [RuntimeChanger(typeof(ReadOnlyAttribute), "IsLayerReadOnly")]
    [TypeConverter(typeof(LayerTypeConverter))]
    public int Layer
    {
      get
      { 
        int ret = myLayerID;
        return ret;
      }
      set
      { 
        myLayerID = value;
        RaiseModified();
      }
    }                                                                           

    [Browsable(false)]
        public bool IsLayerReadOnly
    {
      get
      { 
        bool ret = myLayerReadOnly;
        return ret;
      }
      set
      { 
        myLayerReadOnly = value;
      }
    }

    [Browsable(false)]
    public PropertyGrid View
    {
      get
      {
        PropertyGrid ret = myGrid;
        return ret;
      }
      set
      {
        // The old grid's view loses the button and the handler before the new grid is stored;
        // assigning null simply detaches.
        uninstallEventHandlers();
        myGrid = value;
        installEventHandlers();
      }
    }

    /// <summary>
    /// Overrides clear their own fields and then call this, so a single Modified event follows a
    /// complete reset.
    /// </summary>
    public virtual void Init()
    {
      myApply     = false;
      myLayerID   = BaseModel.InvalidID;
      myLayerReadOnly = false;
      RaiseModified();
    }

    protected void RaiseModified()
    {
      if (Modified != null)
      {
        Modified(this, new EventArgs());
      }
    }

    /// <summary>
    /// Reaches the grid's private view control through the field named gridView and adds the button
    /// as its child, so the button is drawn over the rows. A focused grid is repainted immediately
    /// so the button gets placed. Any exception is swallowed and leaves the button without a
    /// parent, which makes ApplyButtonEditor draw its fallback.
    /// </summary>
    private void installEventHandlers()
    {
      Control ctrl1;
      object org1;
      FieldInfo fldInfo;
      Type typeG = null;

      fldInfo = null;
      org1    = null;
      ctrl1   = null;

      if (myGrid != null)
      {
        try
        {
          typeG = myGrid.GetType();
          fldInfo = typeG.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
          if (fldInfo != null)
          {
            org1 = fldInfo.GetValue(myGrid);
            if (org1 != null && typeof(Control).IsInstanceOfType(org1))
            {
              ctrl1 = org1 as Control;
              ctrl1.Controls.Add(myButton);
              ctrl1.Invalidated += myGridHandler;
              if (myGrid.ContainsFocus)
              {
                ctrl1.Invalidate();
                ctrl1.Update();
              }
            }
          }

        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Reverses installEventHandlers on the same view control; failures are swallowed in the same
    /// way.
    /// </summary>
    private void uninstallEventHandlers()
    {
      object  org1;
      Control ctrl1;
      FieldInfo fldInfo;
      Type typeG = null;
      fldInfo = null;
      org1    = null;
      ctrl1   = null;

      if (myGrid != null)
      {
        try
        {
          typeG = myGrid.GetType();
          fldInfo = typeG.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
          if (fldInfo != null)
          {
            org1 = fldInfo.GetValue(myGrid);
            if (org1 != null && typeof(Control).IsInstanceOfType(org1))
            {
              ctrl1 = org1 as Control;
              ctrl1.Controls.Remove(myButton);
              ctrl1.Invalidated -= myGridHandler;
            }
          }

        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// When the selected row is not Do Apply, climbs to the root and selects the Operation
    /// category's Do Apply row by its label, so the grid shows that row as current; DoApply is then
    /// set regardless.
    /// </summary>
    private void onButtonClick(object sender, EventArgs e)
    {
      GridItem gi1;
      GridItem giSel = null;

      gi1 = null;

      GridItem giOps1 = null;
      GridItem giApply1 = null;

      if (myGrid != null)
      {
        giSel = myGrid.SelectedGridItem;

        if (giSel != null && giSel.Label != "Do Apply")
        {
          gi1 = giSel;
          while (gi1 != null && gi1.GridItemType != GridItemType.Root)
          {
            gi1 = gi1.Parent;
          }

          if (gi1 != null)
          {
            giOps1 = gi1.GridItems["Operation"];
            if (giOps1 != null)
            {
              giApply1 = giOps1.GridItems["Do Apply"];
              myGrid.SelectedGridItem = giApply1;
            }
          }
        }
      }

      DoApply = true;
    }

    private void onButtonPaint(object sender, PaintEventArgs e)
    {
      StringFormat sf1 = null;

      sf1 = new StringFormat();
      sf1.Alignment = StringAlignment.Center;
      // The text is centered in the clip rectangle inset by one pixel on each side.
      RectangleF r1 = (RectangleF)Rectangle.Inflate(e.ClipRectangle, -1, -1);
      e.Graphics.DrawString("Apply", SystemFonts.DialogFont, SystemBrushes.ControlText, r1, sf1);
    }

    /// <summary>
    /// Any invalidation overlapping the button hides it; the next PaintValue of the DoApply row
    /// shows it again at a fresh position. While DoApply is selected, the grid's edit box and
    /// dropdown button are hidden through the view's non-public Edit and DropDownButton properties,
    /// so they do not sit over the button.
    /// </summary>
    private void onGridInvalidated(object sender, InvalidateEventArgs e)
    {
      Object gridView;
      GridItem gi1 = null;
      Object objEditor;
      Object objDrops;
      Type typeC;
      FieldInfo fldInfo;
      Type typeG = null;

      fldInfo = null;
      gridView    = null;
      typeC   = null;
      objEditor = null;
      objDrops  = null;

      Rectangle rct1 = myButton.Bounds;
      Rectangle rct2 = e.InvalidRect;

      if (rct2.IntersectsWith(rct1))
      {
        myButton.Visible = false;
      }

      if (myGrid != null && myButton.Parent != null)
      {
        gi1 = myGrid.SelectedGridItem;
        if (gi1 != null && gi1.GridItemType == GridItemType.Property && gi1.PropertyDescriptor.Name == "DoApply")
        {
          //workaround via reflection: keep the edit control and its dropdown button
          //of the grid hidden on the apply button item
          try
          {
            typeG = myGrid.GetType();
            fldInfo = typeG.GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fldInfo != null)
            {
              gridView = fldInfo.GetValue(myGrid);
              typeC = gridView.GetType();
              objEditor = typeC.InvokeMember("Edit",
                               BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty,
                               null, gridView, new object[] {});

              if (objEditor != null)
              {
                (objEditor as Control).Visible = false;
              }

              objDrops = typeC.InvokeMember("DropDownButton",
                               BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty,
                               null, gridView, new object[] {});

              if (objDrops != null)
              {
                (objDrops as Control).Visible = false;
              }
            }
          }
          catch (Exception)
          {
          }
        }
      }

    }

    private OccDocument   myDocument;
    private int       myLayerID;
    private bool      myApply;
    private bool      myLayerReadOnly;
    private PropertyGrid  myGrid;
    /// <summary>
    /// Owned by this object; it is parented to a grid view only while View is set and installation
    /// succeeded.
    /// </summary>
    private Button      myButton;

    private InvalidateEventHandler myGridHandler;
  }
}
