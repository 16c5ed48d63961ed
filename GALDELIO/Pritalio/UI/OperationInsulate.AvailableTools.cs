/*
 * Fills the insulate operation's parameter panel with two tool lists, both limited to six accepted
 * tool types. Library tools of those types are mapped to the selected material by
 * OperationPritalioTools, with a flag per tool. Class IDs in myNonPrimaryTools are then dropped
 * from that map, and non-obsolete tools of those types from OperationTools.NotAvailableTools are
 * gathered as the secondary list. On init the raw map is passed to the panel; otherwise the map is
 * split by its flags, the panel is updated, and tool settings are refreshed and optionally
 * reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Implementation of operation insulate.
    /// </summary>
    sealed partial class OperationInsulate : OperationMillingBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isAcceptableToolType(ToolType theType)
        {
            // Accepts only these six cutter types; both the library filter and the not-available
            // filter use it.
            return (theType == ToolType.EngravingCutter ||
                    theType == ToolType.EngravingCutter5 ||
                    theType == ToolType.EngravingCutter10 ||
                    theType == ToolType.SpiralCutter ||
                    theType == ToolType.PipCutter ||
                    theType == ToolType.EngravingCutter15);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTools(bool theInit)
        {
            // Same as the two-argument overload with no settings dialog, so no settings are
            // reloaded after an update.
            UpdateTools(theInit, null);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTools(bool theInit, SettingsDialog theSettings)
        {
            // Without a panel there is nothing to fill, so no maps are built and no settings are
            // touched.
            if (myParametersPanel == null)
                return;

            var tools = new List<ToolClass>();
            var primaryTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), SelectedMaterial);

            foreach(string anKeyTool in myNonPrimaryTools)
            {
                foreach(var pair in primaryTools)
                {
                    if(pair.Key.ClassID == anKeyTool)
                    {
                        primaryTools.Remove(pair.Key);
                        // Leaving the inner loop right after Remove stops the enumeration of the
                        // collection that was just changed; only the first entry with that class
                        // ID is removed.
                        break;
                    }
                }
            }
            foreach (ToolClass aTool in OperationTools.NotAvailableTools)
            {
                if (isAcceptableToolType(aTool.Type) == true && aTool.IsObsolete == false && !myNonPrimaryTools.Contains(aTool.ClassID))
                {
                    tools.Add(aTool);
                }
            }

            if (theInit == true)
            {
                myParametersPanel.InitToolsObjects(primaryTools, tools);
            }
            else
            {
                var aActive = new List<ToolClass>();

                foreach (var pair in primaryTools)
                {
                    // Example: a map {A: true, B: false} with not-available tool C gives active
                    // [A] and secondary [C, B], with flagged-off tools appended after the
                    // not-available ones.
                    if (pair.Value == true)
                    {
                        aActive.Add(pair.Key);
                    }
                    else
                    {
                        tools.Add(pair.Key);
                    }
                }

                myParametersPanel.UpdateToolsObjects(aActive, tools);

                // Runs after the panel update, so settings refer to the lists just shown; a given
                // dialog is loaded last.
                updateToolSettings();

                if (theSettings != null)
                    loadSettings(theSettings);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ToolClass> getAvailableTools()
        {
            IList<ToolClass> aTools = new List<ToolClass>();
            foreach (ToolClass aTool in OperationTools.LibraryTools)
            {
                if (isAcceptableToolType(aTool.Type))
                {
                    aTools.Add(aTool);
                }
            }
            return aTools;
        }
    }
}
