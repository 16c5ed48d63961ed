/*
 * Passes the form's Parameters property through to the options panel, so the form keeps no array
 * of its own and the panel alone holds the values.
 */
using System.Windows.Forms;

using CPDocument = GALDELIO.CPro2DBase.BaseConstructionData;
using CElement = GALDELIO.CPro2DBase.OCC.Algo.CommonElement;
using TaskState = GALDELIO.Core.UI.Common.OperationView.TaskState;
using ImportTestResult = GALDELIO.CPro2DBase.OCC.Algo.ImportTester.ImportTestResult;
using ImportTester = GALDELIO.CPro2DBase.OCC.Algo.ImportTester;

using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.Utility;

using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class FormImport : OperationView
    {
        /// <summary>
        /// Es werden die Parameter geladen, die 
        /// Vorgaben zum Einlesen der Datei macht. 
        /// 
        /// Jeder Filter hat unterschiedliche 
        /// Parameterfelder, z.B. Skalierungsfaktor
        /// </summary>
        public string[] Parameters
        {
            get
            {
                // Reads whatever the panel holds now; InitializeComponent sets the panel's
                // Parameters to null, so this returns null until something assigns it.
                return m_optionsPanel.Parameters;
            }
            set
            {
                // The form hands the array on unchanged and does no checking of its own, null
                // included.
                m_optionsPanel.Parameters = value;
            }
        }
    }
}
