/*
 * Extends the shared CPro2D UI controller for the Pritalio machine. It supplies the machine's
 * template catalogue, adds machine menu setup after the shared UI customization, and provides the
 * new-document wizard and its icon. The wizard is not started directly: it is looked up on the
 * operation stack under the process planning wizard ID and started through that stack. The
 * template array is written into the inherited myTemplates field, and all template handling after
 * that happens in the base class.
 */
using System.Drawing;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
    public sealed partial class UILogicController : GALDELIO.CPro2DBase.UI.UILogicController
    {
        #region UILogicController Members

        /// <summary>
        /// Initializes templates
        /// </summary>
        protected override void initTemplates()
        {
            // Replaces any earlier contents of myTemplates with a fresh array, so calling this
            // again rebuilds the same catalogue. Each entry takes three strings: a dotted name
            // ending in .cpro_t, a slash-separated path, and a .jpg file name. The path repeats
            // the dotted name without the leading "Vorlagen." and without the extension, with dots
            // turned into slashes. For example, "Vorlagen.Schaltungsdruck.Lotpaste.cpro_t" becomes
            // "/Schaltungsdruck/Lotpaste". One entry swaps the space before "(1)" for an
            // underscore in its path. Image names are not unique: "Bauteilebeschriftung.jpg",
            // "Lotstop.jpg" and "2Lotstop.jpg" each serve several entries. Keep new entries in
            // this same form, and place them by the blank-line groups the array already uses.
            myTemplates = new TemplateInfo[]{   new TemplateInfo("Vorlagen.Einfache_Vorlagen.Rückseiten_kupfern.cpro_t", "/Einfache_Vorlagen/Rückseiten_kupfern", "ruckseitenkupfern.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Skizze.cpro_t", "/Einfache_Vorlagen/Skizze", "Skizze.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Vorderseite_Bohrloch_kupfern.cpro_t", "/Einfache_Vorlagen/Vorderseite_Bohrloch_kupfern", "VSKupferBohrloecher.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Vorderseite_Lotpaste_Bohrloch_kupfern.cpro_t", "/Einfache_Vorlagen/Vorderseite_Lotpaste_Bohrloch_kupfern", "VS_Kupfer_Lotpaste_Laminatbeidseitig.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Vorderseite_Lotpaste_Bohrloch_kupfern_Deckschicht.cpro_t", "/Einfache_Vorlagen/Vorderseite_Lotpaste_Bohrloch_kupfern_Deckschicht", "VS_Kupfer_Lotpaste.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Vorderseite_Lotrahmen_Bohrloch_kupfern.cpro_t", "/Einfache_Vorlagen/Vorderseite_Lotrahmen_Bohrloch_kupfern", "VS_Kupfer_Lotrahmen.jpg"),
                                                new TemplateInfo("Vorlagen.Einfache_Vorlagen.Zweiseitig_Bohren.cpro_t", "/Einfache_Vorlagen/Zweiseitig_Bohren", "ZS2.jpg"),

                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile.cpro_t", "/Schaltungsdruck/Bauteile", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_Lotstop_Deckschicht.cpro_t", "/Schaltungsdruck/Bauteile_Lotstop_Deckschicht", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_Lotstop_Deckschicht_Bohren.cpro_t", "/Schaltungsdruck/Bauteile_Lotstop_Deckschicht_Bohren", "2Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_negativ_RWD.cpro_t", "/Schaltungsdruck/Bauteile_negativ_RWD", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_negativ_RWD_Bohrloch.cpro_t", "/Schaltungsdruck/Bauteile_negativ_RWD_Bohrloch", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_RWD_VWD.cpro_t", "/Schaltungsdruck/Bauteile_RWD_VWD", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_RWD_VWD_Fraesen.cpro_t", "/Schaltungsdruck/Bauteile_RWD_VWD_Fraesen", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Bauteile_RWD_VWD_Fraesen_Lotstop_Deckschicht.cpro_t", "/Schaltungsdruck/Bauteile_RWD_VWD_Fraesen_Lotstop_Deckschicht", "Bauteilebeschriftung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotpaste.cpro_t", "/Schaltungsdruck/Lotpaste", "Lotpaste.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotrahmen_kupfern_alss_Text.cpro_t", "/Schaltungsdruck/Lotrahmen_kupfern_alss_Text", "ALSS_Lotrahmen.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotrahmen_kupfern_alss_Text_lettered.cpro_t", "/Schaltungsdruck/Lotrahmen_kupfern_alss_Text_lettered", "ALSS_Lotrahmen_Abschaltung.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_Rohdaten_bohren.cpro_t", "/Schaltungsdruck/Lotstop_Rohdaten_bohren", "Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_RWD_Rohdaten_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_RWD_Rohdaten_Bohren", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_Rohdaten_Deckschicht.cpro_t", "/Schaltungsdruck/Lotstop_Rohdaten_Deckschicht", "Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_Vorlagen_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_Vorlagen_Bohren", "Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_Vorlagen_Deckschicht_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_Vorlagen_Deckschicht_Bohren", "Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Rohdaten_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Rohdaten_Bohren", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Rohdaten_Bohren_Fraesen.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Rohdaten_Bohren_Fraesen", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Rohdaten_Deckschicht_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Rohdaten_Deckschicht_Bohren", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Vorlagen_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Vorlagen_Bohren", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Vorlagen_Deckschicht_Bohren (1).cpro_t", "/Schaltungsdruck/Lotstop_VWD_Vorlagen_Deckschicht_Bohren_(1)", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Vorlagen_Deckschicht_Bohren.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Vorlagen_Deckschicht_Bohren", "2Lotstop.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Lotstop_VWD_Vorlagen_Fraesen.cpro_t", "/Schaltungsdruck/Lotstop_VWD_Vorlagen_Fraesen", "2Lotstop.jpg"),

                                                new TemplateInfo("Vorlagen.Schaltungsdruck.negativ_rückseitig_gefräst.cpro_t", "/Schaltungsdruck/negativ_rückseitig_gefräst", "Innenlagen.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.negativ_rückseitig_gefräst_Lotstop_Deckschicht.cpro_t", "/Schaltungsdruck/negativ_rückseitig_gefräst_Lotstop_Deckschicht", "Innenlagen.jpg"),
                                                new TemplateInfo("Vorlagen.Schaltungsdruck.Vorderseite_gefräst_rückseitig_gefräst_Lotstop_Deckschicht.cpro_t", "/Schaltungsdruck/Vorderseite_gefräst_rückseitig_gefräst_Lotstop_Deckschicht", "2Innenlagen.jpg")
                                           };
        }

        /// <summary>
        /// Initializes the UI customazation
        /// </summary>
        protected override void initUICustomazation()
        {
            // The base customization runs first and the Pritalio machine's customization second,
            // so machine-specific settings are applied on top of the shared ones and override them
            // where both touch the same element.
            base.initUICustomazation();
            // Runs only after the base customization has returned, so the machine and camera menus
            // are built on the shared UI state. The true argument is passed straight through.
            // Nothing else here depends on its meaning.
            MachineControllerPritalio.UpdateMachineAndCameraMenus(true);
        }

        /// <summary>
        /// Runs the wizard a new document
        /// </summary>
        /// <param name="isForce">run wizard anyway</param>
        public override void RunNewDocumentWizard(bool isForce)
        {
            // Declared apart from its assignment because it is filled from the operation stack
            // lookup below.
            IOperationController operationController;

            // Operation modes are refreshed for the wizard's ID before the operation is fetched
            // and tested. The running check below then works on state refreshed just before it,
            // not on whatever was left from an earlier call.
            myOperationTracker.RefreshOperationModes((int)OperationID.ProcessPlanningWizard);
            // The lookup may return null, for example when no operation is registered under the
            // wizard ID. The check on the next line covers that case.
            operationController = myOperationStack.GetOperation((int)OperationID.ProcessPlanningWizard);
            // The wizard starts only when its operation exists and is not already running. In
            // every other case the call does nothing and raises no error, so a second request
            // while the wizard is open does not start another instance. isForce is not part of
            // this test. It is only passed on to StartOperation, so forcing cannot restart a
            // wizard that is already running.
            if (operationController != null && !operationController.IsRunning())
                myOperationStack.StartOperation((int)OperationID.ProcessPlanningWizard, isForce);
        }

        /// <summary>
        /// Overrides the base icon with this application's wizard icon, for whatever base UI shows
        /// the new-document wizard.
        /// </summary>
        public override Icon NewDocumentWizardIcon
        {
            // Read-only: it has no setter and keeps no field. Every read goes back to the resource
            // accessor below.
            get
            {
                // Comes from the project's generated resource class, so the icon must stay in the
                // project resources under the name DocumentWizard.
                return Properties.Resources.DocumentWizard;
            }
        }
        #endregion
    }
}
