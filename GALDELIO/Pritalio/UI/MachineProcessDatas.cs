using System;
using System.Collections.Generic;

using GALDELIO.Core.CAAManager;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Verwaltung der Einträge, die für den Maschinenprozess in der 
    /// Phasenliste aufgeführt werden sollen
    /// </summary>
    public class MachineProcessDatas : CPro2DBase.UI.MachineProcessDatas
    {
        #region Construction

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MachineProcessDatas"/> Klasse.
        /// </summary>
        public MachineProcessDatas()
            : base()
        {
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Methode zum Abbrechen eines Maschinenprozesses mit z.B. Toolabbruch etc. Die 
        /// Abbruchmeldung wird in den Einstellungen gespeichert und das Dokument als 
        /// geändert markiert
        /// </summary>
        public override void SaveAbortStatus(CPro2DBase.UI.ProcessTask theTask, PhaseDescriptorObject thePhase,
            int theToolpath, int theElement, uint theTransactionID, double theCurrentDepth)
        {
            base.SaveAbortStatus(theTask, thePhase, theToolpath,
                theElement, theTransactionID, theCurrentDepth);

            // The base handling runs even without a phase; the message needs the phase's
            // technology, so nothing is stored in that case.
            if (thePhase == null)
            {
                return;
            }

            String aTaskString;
            // A mirrored phase is reported as running on the registered spindle rather than as a
            // task, which changes the last argument of the message.
            if (thePhase.IsMirrored)
            {
                aTaskString = TranslationController.tr("RegisteredSpindle", this);
            }
            else
            {
                aTaskString = TranslationController.tr("Task", this);
            }

            String aMessage = TranslationController.format("ToolbreakAbortMessage", this,
                getUserFriendlyMachineName, ProcessTaskText.GetNameOfProcessTask(theTask),
                PhaseTexts.GetNameOfTechDescriptor((GALDELIO.CPro2DBase.UI.PhaseID)thePhase.Technology), aTaskString);

            // Stored under preference key 1084 so the abort message remains with the settings
            // after the process stops.
            UILogicController.PreferencesController.SetValue(null, 1084, aMessage);

            // Marking the document modified makes the stored abort status part of the next save.
            UILogicController.Document.SetModified(true);
        }
        #endregion

        #region PrivateFunctions
        
        /// <summary>
        /// Gets the user friendly machine name.
        /// </summary>
        /// <value>The user friendly name of the machine.</value>
        private string getUserFriendlyMachineName
        {
            get
            {
                // Translation context under which the machine names are looked up.
                String aMachineTranslation = "GALDELIO.Pritalio.UI.FormConnection";
                
                PritalioTypes aMachine = UILogicController.InstanceRP.MachineControllerPritalio.ConnectedMachine;

                switch (aMachine)
                {
                    // Only the M and S models are translated; the other known models use fixed
                    // names.
                    case PritalioTypes.PritalioM:
                        return TranslationController.tr("PritalioM", aMachineTranslation);
                    case PritalioTypes.PritalioS:
                        return TranslationController.tr("PritalioS", aMachineTranslation);
                    case PritalioTypes.PritalioT:
                        return "PritalioT";
                    case PritalioTypes.PritalioC60:
                        return "PritalioC60";
                    case PritalioTypes.PritalioC100:
                        return "PritalioC100";
                    case PritalioTypes.PritalioC30:
                        return "PritalioC30";
                    case PritalioTypes.PritalioE:
                        return "PritalioE";
                    case PritalioTypes.PritalioU:
                    case PritalioTypes.PritalioUUV:
                    default:
                        break;
                }

                // U, UUV and any unlisted model fall back to the enum member name.
                return aMachine.ToString();
            }
        }

        #endregion

        #region Document Event Handler
        /// <summary>
        /// Handle the DocumentSet Event. Set the actual Material.
        /// </summary>
        /// <param name="theSender">Sender of the event.</param>
        /// <param name="theArgs">EventArgs of the event.</param>
        protected override void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            base.onDocumentSet(theSender, theArgs);

            Material anActualMaterial = null;
            // Without a project material from the document or machine, the current tool material
            // and the machine settings are left unchanged.
            if (!OperationMaterialProperties.GetProjectMaterial(out anActualMaterial))
            {
                // no material found in document or machine
                return;
            }

            UILogicController.InstanceRP.ProcessTools.ActualMaterial = anActualMaterial;

            // The inserted material type is written to the machine only while it is connected, and
            // the tool info is then refreshed so it uses the new material.
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null
                && UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.IsConnected)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Material.Material_InsertedType
                    = anActualMaterial.GUID;
                UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
            }
        }

        #endregion

        #region UpdateProcessingPhases

        /// <summary>
        /// Überschreibt die Methode, die die technologiespezifischen Phaseneinträge aktualisiert um 
        /// spezielle Phasen für die Pritaliomaschine hinzuzufügen
        /// </summary>
        /// <param name="theSaveSelected">Flag ob Phase, die vorher einmal selektiert war wieder selektiert 
        /// werden soll</param>
        public override void UpdateProcessingPhases(bool theSaveSelected)
        {
            // Throws if the main frame is not a FormMainFrame; returns if it has no positioning
            // view frame, leaving the phase list untouched.
            ViewFramePositioning anAccessViewPos = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
            if (anAccessViewPos == null)
            {
                return;
            }

            // save the actual selected phase
            int aPhaseID = 1001;
            // Stays false when nothing was selected or theSaveSelected is false, which leads to
            // the all-phases entry (1001) being selected at the end.
            bool aIsSelected = false;
            if (theSaveSelected)
            {
                PhaseDescriptorObject aLastPhase = anAccessViewPos.GetSelectedPhase();
                if (null != aLastPhase)
                {
                    // A selected special phase has ID -2 and is recorded by its technology (1001
                    // for all phases, 1002 for selected elements), so it is restored without being
                    // matched against the phase list below.
                    if (aLastPhase.ID == -2)
                    {
                        // special phases are identified by their technology
                        aPhaseID = aLastPhase.Technology;
                        aIsSelected = true;
                    }
                    else
                    {
                        aPhaseID = aLastPhase.ID;
                    }
                }
            }

            // delete all phases that were added earlier
            anAccessViewPos.ClearPhases();

            IList<PhaseDescriptorObject> aPhases = myPhaseModel.GetPhases(false);
            // The two special entries are added only when at least one real phase exists, so an
            // empty or null phase list leaves the view without entries while
            // SetSelectedPhase(1001) still runs.
            if (aPhases != null && 0 < aPhases.Count)
            {
                // add user defined phases
                anAccessViewPos.AddLocalizablePhase(new PhaseDescriptorObject(-2, SpecialPhases.AllPhases,
                    1001, 0, -1, false, false));
                anAccessViewPos.AddLocalizablePhase(new PhaseDescriptorObject(-2, SpecialPhases.SelectedElements, 
                    1002, 0, -1, false, false));

                // add new phase
                foreach (PhaseDescriptorObject aDescriptor in aPhases)
                {
                    anAccessViewPos.AddPhase(aDescriptor);
                    // A regular phase counts as restorable only if it still exists after the
                    // rebuild; otherwise selection falls back to 1001, the all-phases entry.
                    if (!aIsSelected && aDescriptor.ID == aPhaseID)
                    {
                        aIsSelected = true;
                    }
                }
            }

            // set the new selected phase
            if (aIsSelected)
            {
                anAccessViewPos.SetSelectedPhase(aPhaseID);
            }
            else
            {
                anAccessViewPos.SetSelectedPhase(1001);
            }
        }

        #endregion

        #region drill phases
        /// <summary>Whether the phase drills holes (plated or unplated).</summary>
        public bool IsDrillPhase(PhaseID thePhase)
        {
            return thePhase == PhaseID.DrillingPlated || thePhase == PhaseID.DrillingUnplated;
        }
        #endregion

        #region process step after a machine fault
        /// <summary>The material placement counts as valid once the material surface level is defined.</summary>
        public bool IsMaterialPlacementValid
        {
            get { return IsSurfaceLevelDefined; }
        }

        /// <summary>Steps back to the toolpath element that the fault interrupted, so it is processed again.</summary>
        public void ResetCurrentStep()
        {
            ActualToolpathElementIndex = Math.Max(0, ActualToolpathElementIndex - 1);
        }

        /// <summary>Takes the saved abort position (toolpath, element) back as the current step.</summary>
        public void RestoreProcessState()
        {
            int aToolpath = 0, anElement = 0;
            uint aTransaction = 0;
            double aDepth = 0;
            GetAbortValues(ref aToolpath, ref anElement, ref aTransaction, ref aDepth);
            ActualToolpathIndex = aToolpath;
            ActualToolpathElementIndex = anElement;
        }
        #endregion

        #region milling phases
        /// <summary>Whether the phase mills a copper layer (top, inner layers or bottom).</summary>
        public bool IsMillingPhaseID(CPro2DBase.UI.PhaseID thePhase)
        {
            return thePhase >= CPro2DBase.UI.PhaseID.MillingTop && thePhase <= CPro2DBase.UI.PhaseID.MillingBottom;
        }
        #endregion
    }
}
