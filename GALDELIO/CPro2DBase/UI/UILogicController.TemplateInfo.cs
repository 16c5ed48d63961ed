/*
 * Groups three public string fields, a file name, a template name and a description, into a small
 * value type nested in the UI controller, with no behavior of its own.
 */
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// UILogicController (abstract class to be implemented by sub-classes)
  /// </summary>
  public abstract partial class UILogicController : Core.UI.UILogicController
  {
    protected partial struct TemplateInfo
    {
      /// <summary>
      /// Null in a default instance until assigned, as string fields of a struct start out null.
      /// </summary>
      public string FileName;
      public string TemplateName;
      /// <summary>
      /// Copied along with the other fields whenever the struct is assigned or passed, since it is
      /// a value type.
      /// </summary>
      public string Description;
    }
  }
}
