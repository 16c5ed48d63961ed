/*
 * Shows import options as checkboxes on a tab page and converts them to and from an array of six
 * strings of the form PREFIX_true or PREFIX_false. Parameters reads the checkboxes through
 * getParameters and writes them through setParameters, which matches entries by prefix.
 * DefaultParameters builds a similar array from stored preferences unless ApplyAllGerber is
 * checked. While its own setters change checkboxes, the panel sets myBusy, so onValueChanged
 * raises ValueChanged only for other changes, and then asynchronously through BeginInvoke.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using System.Windows.Forms;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    public partial class ImportOptionsPanel: CProTabPage
    {
        /// <summary>
        /// True while the panel's own code is changing checkboxes; onValueChanged reads it so those
        /// changes do not raise ValueChanged.
        /// </summary>
        private bool myBusy;

        public ImportOptionsPanel()
        {
            InitializeComponent();
            this.Text = "ImportOptionsPanel";
            UseVisualStyleBackColor = true;
        }

        public event EventHandler ValueChanged;

        public bool ApplyAllGerber
        {
            get { return myApplyAllChk.Checked; }
            set
            {
                // A change handler routed to onValueChanged during this assignment sees myBusy and
                // stays silent; the flag is cleared right after.
                myBusy = true;
                myApplyAllChk.Checked = value;
                myBusy = false;
            }
        }

        public string[] Parameters
        {
            get { return getParameters(); }
            set { setParameters(value); }
        }

        /// <summary>
        /// Names of the data the options act on, as the designer lists them.
        /// </summary>
        public string[] DataSources { get; set; }

        public string[] DefaultParameters
        {
            get { return getDefaultParameters(); }
        }

        /// <summary>
        /// With ApplyAllGerber unchecked, each of six entries takes the built-in default for its
        /// key, replaced by the stored preference when one is found; for example, a default of true
        /// with a stored false gives PUP_false. Order and prefixes differ from getParameters: PNG
        /// and ASA appear here and RSQ and ROC do not, and setParameters ignores PNG and ASA. With
        /// ApplyAllGerber checked, the current checkbox state is returned instead.
        /// </summary>
        private string[] getDefaultParameters()
        {
            string[] ourParameters = null;

            if (!ApplyAllGerber)
            {
                ourParameters = new string[6];

                PreferencesController ourController =
                    UILogicController.PreferencesController;

                bool ourValue;

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1056));
                if (ourController.IsValueFound(null, 1056))
                    ourValue = ourController.GetBoolValue(null, 1056);

                // Lower-casing the bool text gives true or false, the same form getParameters
                // writes.
                ourParameters[0] = "PNG_" + ourValue.ToString().ToLower();

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1052));
                if (ourController.IsValueFound(null, 1052))
                    ourValue = ourController.GetBoolValue(null, 1052);

                ourParameters[1] = "PUP_" + ourValue.ToString().ToLower();

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1053));
                if (ourController.IsValueFound(null, 1053))
                    ourValue = ourController.GetBoolValue(null, 1053);

                ourParameters[2] = "ULN_" + ourValue.ToString().ToLower();

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1054));
                if (ourController.IsValueFound(null, 1054))
                    ourValue = ourController.GetBoolValue(null, 1054);

                ourParameters[3] = "SAR_" + ourValue.ToString().ToLower();

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1055));
                if (ourController.IsValueFound(null, 1055))
                    ourValue = ourController.GetBoolValue(null, 1055);

                ourParameters[4] = "XDI_" + ourValue.ToString().ToLower();

                ourValue = Convert.ToBoolean(UILogicController.Instance.GetDefaultParameterValue(1057));
                if (ourController.IsValueFound(null, 1057))
                    ourValue = ourController.GetBoolValue(null, 1057);

                ourParameters[5] = "ASA_" + ourValue.ToString().ToLower();
            }
            else
                ourParameters = getParameters();

            return ourParameters;
        }

        /// <summary>
        /// The order is fixed as ULN, PUP, RSQ, SAR, ROC, XDI, each followed by the lower-cased
        /// checkbox state.
        /// </summary>
        private string[] getParameters()
        {
            var ourParameters = new string[6];

            ourParameters[0] = "ULN_" + myUseLayerNameChk.Checked.ToString().ToLower();
            ourParameters[1] = "PUP_" + myUseLayerPolarityChk.Checked.ToString().ToLower();
            ourParameters[2] = "RSQ_" + myRotateSquareChk.Checked.ToString().ToLower();
            ourParameters[3] = "SAR_" + myStepAndRepeatChk.Checked.ToString().ToLower();
            ourParameters[4] = "ROC_" + myRotateOctagonChk.Checked.ToString().ToLower();
            ourParameters[5] = "XDI_" + myDefInterpolationChk.Checked.ToString().ToLower();

            return ourParameters;
        }

        /// <summary>
        /// A null array leaves the checkboxes unchanged. Entries are matched by prefix in any
        /// order. Unknown prefixes are skipped, absent ones leave their checkbox as it is, and for
        /// a repeated prefix the last entry wins.
        /// </summary>
        private void setParameters(string[] theParameters)
        {
            if (theParameters == null)
                return;

            myBusy = true;

            string ourParameter;
            string ourValue;

            for (int i = 0; i < theParameters.Length; i++)
            {
                ourParameter = theParameters[i];

                if (ourParameter.StartsWith("PUP_"))
                {
                    ourValue = valueOf(ourParameter);

                    // Boolean.Parse accepts true or false in any letter case and throws
                    // FormatException for other text.
                    myUseLayerPolarityChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }

                if (ourParameter.StartsWith("ULN_"))
                {
                    ourValue = valueOf(ourParameter);

                    myUseLayerNameChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }

                if (ourParameter.StartsWith("RSQ_"))
                {
                    ourValue = valueOf(ourParameter);

                    myRotateSquareChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }

                if (ourParameter.StartsWith("SAR_"))
                {
                    ourValue = valueOf(ourParameter);

                    myStepAndRepeatChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }

                if (ourParameter.StartsWith("ROC_"))
                {
                    ourValue = valueOf(ourParameter);

                    myRotateOctagonChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }

                if (ourParameter.StartsWith("XDI_"))
                {
                    ourValue = valueOf(ourParameter);

                    myDefInterpolationChk.Checked = Boolean.Parse(ourValue);

                    continue;
                }
            }

            // The flag is cleared only after the loop, so every checkbox change above counts as
            // programmatic.
            myBusy = false;
        }

        /// <summary>
        /// The value of a parameter entry: the text after its first ':', or after its four-character
        /// prefix when the entry has no colon.
        /// </summary>
        private static string valueOf(string theParameter)
        {
            // For PUP_true there is no colon, so the value is the text from index 4, which is
            // true.
            int aColon = theParameter.IndexOf(':');
            return aColon >= 0 ? theParameter.Substring(aColon + 1) : theParameter.Substring(4);
        }

        /// <summary>
        /// myBusy is tested when the change happens, not when the posted call runs. BeginInvoke
        /// queues the raise on the control's thread, so subscribers run after the current checkbox
        /// event finishes. The inner null test covers handlers that were removed in between.
        /// </summary>
        private void onValueChanged(Object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                if (myBusy == false)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                        { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); }));
                }
            }
        }
    }
}
