/*
 * Base for the properties of one part of a toolpath shown in the 3D view, holding the name of the
 * toolpath's tool. Attach first lets the base bind the document and selection, then loads the data
 * through InitData. Detach clears the data through the virtual Reset before the base detaches, so
 * derived classes clear their own fields in the same pass.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.CAM;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CAAManager;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// The ToolpathComponent Properties.
  /// </summary
  [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.RuntimePropertyConverter)),
   DefaultProperty("ToolpathTool")]
  public partial class PropertyToolpathComponents : PropertyIObject
  {
    public PropertyToolpathComponents()
      : base(ViewType.ViewTypeOCC3D)
    {
      // If the setup throws, the finally block disposes the half-built object before the exception
      // leaves the constructor.
      bool completed = false;
      try
      {
        myToolpathTool = String.Empty;
        completed = true;
      }
      finally
      {
        if (!completed)
          Dispose(true);
      }
    }

    public override void Detach()
    {
      // Reset runs while the base is still attached, and since it is virtual it also clears the
      // fields of derived types.
      Reset();
      base.Detach();
    }

    public override unsafe void Attach(OccDocument theDocument, ObjectWithComponents* theSelected)
    {
      // The base must bind the document and selection first, since InitData reads from the
      // selection.
      base.Attach(theDocument, theSelected);
      InitData(theSelected);
    }
    /// <summary>
    /// Name of the tool of the toolpath.
    /// </summary
    [LocalizedCategory("CAT_TOOLPATH_PROPERTIES", "PropertyToolpathComponents"),
     LocalizedDisplayName("PR_TOOL_NAME", "PropertyToolpathComponents"),
     LocalizedDescription("PR_TOOL_DESCR", "PropertyToolpathComponents")]
    public String ToolpathTool { get { return myToolpathTool; } }
    /// <summary>
    /// The name of the object.
    /// </summary>
    [MergableProperty(true)]
    public override String Name
    {
      // Overridden only to carry MergableProperty, so the name can show when several objects are
      // selected; reads and writes go to the base.
      get { return base.Name; }
      set { base.Name = value; }
    }
    /// <summary>
    /// Database ID of the object (Read-Only).
    /// </summary>
    [MergableProperty(true)]
    public override Int32 ID
    {
      get { return base.ID; }
    }
    #region Implementation
    protected virtual void Reset()
    {
      myToolpathTool = String.Empty;
    }

    String myToolpathTool;
    #endregion
  } // PropertyToolpathComponents
}
