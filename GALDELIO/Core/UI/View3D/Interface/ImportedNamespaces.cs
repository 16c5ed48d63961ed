// Namespaces that the files of this part import and that hold no type the part uses.
namespace GALDELIO.Core.UI.View3D.Interface { }
namespace GALDELIO.Core.UI.View3D.Interface.UIInternal { }
namespace GALDELIO.Core.UI.Common.CoreResources.BaseClasses { }
namespace GALDELIO.Core.UI.Common.CoreResources.Libraries { }
namespace GALDELIO.Core.UI.Common.CoreResources.Scripting.BaseClasses { }
namespace GALDELIO.Core.UI.Common.CoreResources.Scripting.Interfaces { }
