// Namespaces that the files of this part import and that hold no type the part uses.
namespace GALDELIO.Core.Utility.Message { }
namespace GALDELIO.Core.UI.SysUtil { }
namespace GALDELIO.Core.CAAManager { }
namespace GALDELIO.CPro2DBase.Backend { }
namespace GALDELIO.CPro2DBase.Machines { }
namespace GALDELIO.CPro2DBase.OCC.Common { }
namespace GALDELIO.CPro2DBase.Backend.Machines { }
namespace GALDELIO.CPro2DBase.Machines.VirtualMachine { }
