// Namespaces that the files of this part import and that hold no type the part uses.
namespace GALDELIO.Core.Client.Connection { }
namespace GALDELIO.Core.Data { }
namespace GALDELIO.Core.Drawing { }
namespace GALDELIO.Core.Remoting { }
namespace GALDELIO.Core.IContracts.ModelContract { }
namespace GALDELIO.Core.Utility.DataStructure { }
namespace GALDELIO.Core.Client.Connection.Account { }
namespace GALDELIO.Core.Client.Connection.Communication { }
namespace GALDELIO.Core.Drawing.DrawStyle { }
