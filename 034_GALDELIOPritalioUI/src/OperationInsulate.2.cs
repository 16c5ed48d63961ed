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
        private Material getCurrentMaterial(Settings theMainSettings)
        {
            IEnumerable<Material> aMaterialCollection = LibMaterials.GetAvailableMaterials();
            foreach (Material aMaterial in aMaterialCollection)
            {
                // The name match ignores case, and the first matching material in library order
                // wins.
                if (string.Equals(theMainSettings.CurrentMaterialName, aMaterial.Name, StringComparison.OrdinalIgnoreCase) == true)
                    return aMaterial;
            }
            // If no material in the library matches the configured name, a default-constructed
            // Material is returned, so callers never get null here.
            return new Material();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ToolpathEvaluationParameter initToolpathEvaluator()
        {
            ToolpathEvaluationParameter aRet = new ToolpathEvaluationParameter();

            Pritalio.Machines.Machine.PritalioController aController = (Pritalio.Machines.Machine.PritalioController)ApplicationServices.Current.MachineManager.Controller;
            // Without a controller, one is created, initialized and registered here. If creation
            // fails, the method returns null, so every caller must handle a null result.
            if (aController == null)
            {
                PritalioTypes aType = ApplicationServices.Current.MachineManager.MachineType;
                // Nothing is initialized or registered unless creation reports PRITALIO_SUCCESS.
                if (Pritalio.Machines.Machine.PritalioController.CreatePritalioController(aType, out aController, HostApplication.CPro) != Result.PRITALIO_SUCCESS)
                    return null;
                aController.Initialize(MachineConnection.PortName, MachineConnection.BaudRate, ApplicationServices.Current.Client);
                ApplicationServices.Current.MachineManager.ControllerCreated();
            }

            Settings aMainSettings = (Settings)aController.Settings;
            DefaultMovementValues aDefaultMovementValues = (DefaultMovementValues)aController.DefaultMovementValues;

            aRet.ToolUp = 25000;

            // Spindle sleep delay
            aRet.SpindleSleepDelay = aMainSettings.SpindleSleepDelay;
            // A stored value at or below 1e-06 counts as unset and falls back to the machine
            // default. The same rule applies to ZTravel and both feedrates below.
            if (aRet.SpindleSleepDelay <= 1e-06)
                aRet.SpindleSleepDelay = aDefaultMovementValues.SpindleSleepDelay;

            aRet.DefaultPullInTime = 0.0;
            aRet.ToolChangeTime = 0.0;

            double aZTravel = aMainSettings.ZTravel;

            if (aZTravel <= 1e-06)
                aZTravel = aDefaultMovementValues.ProcessZValue;

            ToolTaskFilter aFilter = new ToolTaskFilter(aController.SpindleType);
            Material aCurrentMaterial = getCurrentMaterial(aMainSettings);
            ToolTaskFilter aMaterialFilter = new ToolTaskFilter(aCurrentMaterial);

            aRet.ToolDependent = new Dictionary<string, ToolpathEvaluationParameter.ToolDependentParameter>();

            // Every library tool gets an entry, even when no tool task matches it. Lookups by tool
            // key therefore only fail for keys outside LibraryTools.
            foreach (ToolClass aTool in OperationTools.LibraryTools)
            {
                aRet.ToolDependent[aTool.Key] = new ToolpathEvaluationParameter.ToolDependentParameter();

                // A task must pass the tool, spindle-type and material filters together to be
                // used.
                ToolTaskFilter aToolFilter = new ToolTaskFilter(aTool);
                aToolFilter.AddFilter(aFilter);
                aToolFilter.AddFilter(aMaterialFilter);

                IEnumerable<ToolTask> aTaskCollection = LibTools.GetFilteredToolTasks(aToolFilter);
                bool aDataFound = false;
                double aPullInTime = 0.0;
                // Only the first matching task is read. The loop exists only to take that first
                // element, and it breaks at once.
                foreach (ToolTask aTask in aTaskCollection)
                {
                    aRet.ToolDependent[aTool.Key].PullInDistance = aTask.PullInDistance;
                    aPullInTime = aTask.PullInTime;
                    aDataFound = true;
                    break;
                }
                // With no matching task, the pull-in distance falls back to the Z travel and the
                // pull-in time stays 0.
                if (aDataFound == false)
                {
                    aRet.ToolDependent[aTool.Key].PullInDistance = aZTravel;
                }

                double aDistance = aController.Configuration.GetToolSizeMMByFilter(aTool.Type);
                double aXYFeedrate = aMainSettings.XYFeedrate;
                if (aXYFeedrate <= 1e-06)
                    aXYFeedrate = aDefaultMovementValues.XYFeedrate;
                double aZFeedrate = aMainSettings.ZFeedrate;
                if (aZFeedrate <= 1e-06)
                    aZFeedrate = aDefaultMovementValues.ZFeedrate;

                // For example, a tool size of 2 and an XY feedrate of 500 give 2 / 500 * 1000 = 4.
                // The task's pull-in time is then added to that.
                aRet.ToolDependent[aTool.Key].AdditionalEngraveTime = 
                    aDistance / aXYFeedrate * 1000.0 +
                    aPullInTime;

                // This uses the same scaling with the Z feedrate, so a size of 2 at a Z feedrate
                // of 100 gives 20.
                aRet.ToolDependent[aTool.Key].ToolDown = aDistance / aZFeedrate * 1000.0;
            }

            return aRet;
        }

        /// <summary>
        /// Generate the report items for milling the material.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName)
        {
            List<FormReport.Message> aReportList = new List<FormReport.Message>();
            // Messages from the base report come first, followed by the insulation-specific
            // warnings.
            IList<FormReport.Message> aResult = base.GenerateReport(theResult, theAlgoType, theGroupName);
            if (aResult != null && aResult.Count > 0)
            {
                aReportList.AddRange(aResult);
            }
            // One warning holds a line per layer that has zero-width objects, and each line gives
            // that layer's object count.
            IList<ObjectsByLayersInfo> aZeroWidthObjectsInfo = insulationAlgo().GetZeroWidthObjectsInfo();
            if(aZeroWidthObjectsInfo != null && aZeroWidthObjectsInfo.Count > 0)
            {
                IList<String> aDescriptions = new List<String>(aZeroWidthObjectsInfo.Count);
                foreach (ObjectsByLayersInfo aInfo in aZeroWidthObjectsInfo)
                {
                    aDescriptions.Add(TranslationController.format(LocsicFramework.Modules.Resources.ZeroWidthObjectsOmitted,
                                                                  this, aInfo.Layer, aInfo.Objects.Count));

                }
                string aMessage = TranslationController.tr(LocsicFramework.Modules.Resources.ZeroWidthObjectsTitle, this);
                aReportList.Add(new Message(MSG_TYPE.MSG_WARNING, theGroupName, getMultiLineMessage(aMessage, aDescriptions)));
            }
            
            IList<String> aRuboutErrors = null;
            IList<String> aRuboutWarnings = null;
            IList<String> aConfigWarnings = null;
            // The three lists are only examined when the algorithm reports a stored result. Each
            // list is checked for null and empty on its own.
            if (insulationAlgo().GetLastRuboutError(out aRuboutErrors, out aRuboutWarnings, out aConfigWarnings) == true)
            {
                if (aRuboutErrors != null && aRuboutErrors.Count > 0)
                {
                    List<string> aMessageList = new List<string>();
                    string[] aMultiLineMessage = getMultiLineMessage(TranslationController.tr(LocsicFramework.Modules.Resources.RuboutErrors, this), aRuboutErrors);
                    if (aMultiLineMessage != null) aMessageList.AddRange(aMultiLineMessage);
                    // A closing line pointing to the job window is always appended after the error
                    // lines.
                    aMessageList.Add(TranslationController.tr(LocsicFramework.Modules.Resources.MoreErrorsInJobWindow, this));
                    aReportList.Add(new Message(MSG_TYPE.MSG_WARNING, theGroupName, aMessageList.ToArray()));
                }
                if (aRuboutWarnings != null && aRuboutWarnings.Count > 0)
                {
                    aReportList.Add(new Message(MSG_TYPE.MSG_WARNING, theGroupName, getMultiLineMessage(TranslationController.tr(LocsicFramework.Modules.Resources.RuboutWarnings, this), aRuboutWarnings)));
                }
                if (aConfigWarnings != null && aConfigWarnings.Count > 0)
                {
                    aReportList.Add(new Message(MSG_TYPE.MSG_WARNING, theGroupName, getMultiLineMessage(TranslationController.tr(LocsicFramework.Modules.Resources.ConfigWarnings, this), aConfigWarnings)));
                }

            }
            //add the message if DRC may be executed to clear some objects
            if(myDRCLayers != null && myDRCLayers.Count > 0)
            {
                int aCount = 0;
                IList<String> aLayerNames = new List<string>();
                // Only layers that still reference objects add to the count and the name list. The
                // warning is still added when every layer turns out empty, with a count of 0.
                foreach (int aLayer in myDRCLayers)
                {
                    IList<int> aObjects = this.LayerModel.GetReferencedObjects(aLayer);
                    if(aObjects != null && aObjects.Count > 0)
                    {
                        aCount += aObjects.Count;
                        aLayerNames.Add(UILogicController.Document.GetObjectName(aLayer));
                    }
                }
                string aMessage = TranslationController.format(LocsicFramework.Modules.Resources.TinyObjectsNotExecuted,
                                                             this, aCount) 
                                    + " " + LocsicFramework.Modules.Resources.TinyObjectLayers;
                aReportList.Add(new Message(MSG_TYPE.MSG_WARNING, theGroupName, getMultiLineMessage(aMessage, aLayerNames)));
            }
            return aReportList; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isAcceptableToolType(ToolType theType)
        {
            // Only these engraving, spiral and pip cutter types are offered for insulation
            // milling.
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
            UpdateTools(theInit, null);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTools(bool theInit, SettingsDialog theSettings)
        {
            // Without a parameters panel there is nothing to fill, so the tool lists are not built
            // at all.
            if (myParametersPanel == null)
                return;

            var tools = new List<ToolClass>();
            var primaryTools = OperationPritalioTools.GetMapToolsToCurrentMaterial(getAvailableTools(), CurrentMaterial);

            // Tools listed as non-primary are taken out of the primary map, so they never appear
            // among the primary tools.
            foreach(string anKeyTool in myNonPrimaryTools)
            {
                foreach(var pair in primaryTools)
                {
                    if(pair.Key.Key == anKeyTool)
                    {
                        // Remove changes the collection being enumerated. The break right after it
                        // is needed, because continuing the inner loop would throw.
                        primaryTools.Remove(pair.Key);
                        break;
                    }
                }
            }
            foreach (ToolClass aTool in OperationTools.NotAvailableTools)
            {
                // Non-primary tools are skipped here too, so they are listed in neither group.
                if (isAcceptableToolType(aTool.Type) == true && aTool.IsObsolete == false && !myNonPrimaryTools.Contains(aTool.Key))
                {
                    tools.Add(aTool);
                }
            }

            // On init, the whole primary map goes to the panel. Otherwise it is split by its flag:
            // true entries become active, and false entries join the other tools.
            if (theInit == true)
            {
                ((FormInsulateBase)myParametersPanel).InitToolsObjects(primaryTools, tools);
            }
            else
            {
                var aActive = new List<ToolClass>();

                foreach (var pair in primaryTools)
                {
                    if (pair.Value == true)
                    {
                        aActive.Add(pair.Key);
                    }
                    else
                    {
                        tools.Add(pair.Key);
                    }
                }

                ((FormInsulateBase)myParametersPanel).UpdateToolsObjects(aActive, tools);

                // Tool settings are refreshed only after the panel has the new tool lists, and any
                // passed settings are loaded last so they apply to the updated tools.
                updateToolSettings();

                if (theSettings != null)
                    loadSettings(theSettings);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ToolClass> getAvailableTools()
        {
            // This builds a new list of acceptable library tools on every call, keeping library
            // order.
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
