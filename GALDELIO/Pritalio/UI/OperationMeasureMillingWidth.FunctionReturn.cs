/*
 * Declares a protected nested holder class inside OperationMeasureMillingWidth that bundles three
 * values into one object: a result form, a width in millimetres and a tool shape. It has no logic
 * of its own; the values are set and read only through its properties.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Common.Milling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

using GALDELIO.CPro2DBase.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Server;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.UI.UILogicSupplements;

using GALDELIO.Core;

using GALDELIO.Core.Application;
using GALDELIO.Core.Application.Menu;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

using GALDELIO.Core.Data;
using GALDELIO.Core.Data.DataSource;
using GALDELIO.Core.Data.DataSourceSettings;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using LPCommon = GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Controls;
using GALDELIO.Core.UI.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UI;

using GALDELIO.Core.IContracts;

using EnumBackUpSettings = GALDELIO.Core.Client.IContracts.Enumerations.BackUpSettings;
using ToolShapeType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType;
using LPCopperType = GALDELIO.Core.Client.IContracts.Enumerations.Type.CopperType;
using GALDELIO.Core.UI.View3D;


/*
 * Controller for measuring milling-width in manual mode
 */
namespace GALDELIO.Pritalio.UI {
	class OperationMeasureMillingWidth : OperationController, IParameterizable {
        /// <summary>
        /// Protected, so only this class and classes derived from it can name it.
        /// </summary>
        protected class FunctionReturn
        {
        internal FormCheckMillingWidthResult Form { get; set; }
        /// <summary>
        /// The double defaults to 0, so an unset width cannot be told apart from a measured width
        /// of zero.
        /// </summary>
        internal double MeasuredWidth_mm { get; set; }
        internal ToolShapeType ToolShape { get; set; }

        /// <summary>
        /// Does nothing, so each property keeps its default until a caller sets it: null for the
        /// form, 0 for the width and the enum's zero value for the tool shape.
        /// </summary>
        public FunctionReturn()
        {
        }
        }
    }
}
