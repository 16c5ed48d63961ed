/*
 * Builds and configures a tool-magazine dialog with one row of controls per tool-holder spot: a
 * tool combo box, a machine pick check box, a tool holder and a status marker. CreateForm moves
 * construction onto the UI thread when needed. The private constructor creates the rows, wires
 * their events and adds two help panels. Each help panel is recorded in myInfoPanels so that
 * LocalizeObject can re-split its text later. The ToolPickEnabled setter, also kept on the UI
 * thread, enables the pick controls only for spots holding a known tool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Diese Dialog zur Verwaltung des Werkzeugmagazins dient auch zum Auflisten und assoziieren der Werkzeuge
    /// die zur Herstellung einer Leiterplatte benötigt werden.
    /// </summary>
    public partial class FormToolMagazin : OperationView
    {
        /// <summary>
        /// Called with null, it constructs on the calling thread. Called from a worker thread, it
        /// calls itself again through Invoke, which blocks until the UI thread has built the form.
        /// That second call sees InvokeRequired false and takes the last branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FormToolMagazin CreateForm(Control theControlToInvoke, int theNumberOfSpots)
        {
            FormToolMagazin aFormToolMagazin;

            if (theControlToInvoke == null)
            {
                aFormToolMagazin = new FormToolMagazin(theNumberOfSpots);
            }
            else if(theControlToInvoke.InvokeRequired)
            {
                aFormToolMagazin = theControlToInvoke.Invoke(new Func<Control, int, FormToolMagazin>(CreateForm), theControlToInvoke, theNumberOfSpots) as FormToolMagazin;
            }
            else
            {
                aFormToolMagazin = new FormToolMagazin(theNumberOfSpots);
            }

            return aFormToolMagazin;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormToolMagazin"/> class.
        /// </summary>
        /// <param name="theNumOfSpots">The number of toolholders.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FormToolMagazin(int theNumOfSpots)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            Invalidate(false);

            myButtonApply.PrimaryButton = true;

            myToolPickEnabled = true;

            // Each status marker is a 14x14 bitmap taken from an icon resource, so all markers in
            // a row share one size.
            myErrorMarker = new Icon(Properties.Resources.Icon_FormResultError, new Size(14, 14)).ToBitmap();
            myOKMarker = new Icon(Properties.Resources.Icon_FormResultClearance, new Size(14, 14)).ToBitmap();
            myWarnMarker = new Icon(Properties.Resources.Icon_FormResultWarn, new Size(14, 14)).ToBitmap();

            //UI anpassen
            fillTheForm(theNumOfSpots);

            // The loop indexes myListMachineCheckBox and myListToolMarkers with the combo box
            // index, so fillTheForm must leave all three lists with the same length.
            for (int i = 0; i < myListComboBoxTool.Count; i++)
            {
                //Durch die NumberOfSpots ist die Liste nun schon gefüllt.
                myListComboBoxTool[i].SelectedIndexChanged += onSelectedToolItemChanged;
                myListMachineCheckBox[i].Click += onMachineToolPick;
                myListToolMarkers[i].GotFocus += onListToolMarkersFocused;
            }

            // Each tooltip gets its translated text now and its key as well, so
            // myMainToolTip.LocalizeObject can translate it again when the language changes. The
            // pop delay is 15000 ms, i.e. 15 seconds.
            myMainToolTip.SetToolTip(myDiscardToolBtn, CoreTranslation.GetTranslation("FormToolMagazin_Info_3", this));
            myMainToolTip.SetToolTip(myCheckMillingWidthButton, CoreTranslation.GetTranslation("FormToolMagazin_Info_1", this));
            myMainToolTip.SetToolTipLocKey(myDiscardToolBtn, "FormToolMagazin_Info_3");
            myMainToolTip.SetToolTipLocKey(myCheckMillingWidthButton, "FormToolMagazin_Info_1");
            myMainToolTip.AutoPopDelay = 15000;

            myButtonApply.Click += onOkPressed;

            // Both help panels go into column 0 of myMachineLayout, in rows 1 and 2, one for the
            // tools icon and one for the machines icon.
            Control anExtendTooltip = generateHelpMessage("FormToolMagazin_Description_0", Properties.Resources.Icon_Tools);
            myMachineLayout.Controls.Add(anExtendTooltip, 0, 1);
            anExtendTooltip = generateHelpMessage("FormToolMagazin_Description_1", Properties.Resources.Icon_Machines);
            myMachineLayout.Controls.Add(anExtendTooltip, 0, 2);

            Icon = Properties.Resources.Icon_ToolMagazin;

            myToolInstancesList = new List<ToolInstanceItem>();
            myToolClassesList = new List<ToolClassItem>();
        }

        /// <summary>
        /// Localizes the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean LocalizeObject()
        {
            // Re-translates each help panel registered by generateHelpMessage, using the same
            // split at "U" as when the panel was built.
            Boolean aResult = base.LocalizeObject();

            String[] aSplitChars = new String[1];
            aSplitChars[0] = "U";

            foreach(KeyValuePair<String, FlowLayoutPanel> aKeyValue in myInfoPanels)
            {
                //Im Index 0 steht der Text für den linken Label, im Index 1 der für den rechten Label
                String[] aKeySplitText = CoreTranslation.GetTranslation(aKeyValue.Key, this).Split(aSplitChars, StringSplitOptions.RemoveEmptyEntries);
                // A panel whose text did not split into two parts at creation has no labels, so
                // the count check skips it. Controls[1] is the picture label, which is why only
                // indices 0 and 2 are rewritten.
                if (aKeySplitText.Length == 2 && aKeyValue.Value.Controls.Count > 2)
                {
                    ((aKeyValue.Value.Controls[0]) as CProLabel).Text = aKeySplitText[0];
                    ((aKeyValue.Value.Controls[2]) as CProLabel).Text = aKeySplitText[1];
                }
            }

            myMainToolTip.LocalizeObject(this);

            return aResult;
        }

        /// <summary>
        /// Creates a panel with a translated help text, split around the given picture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Control generateHelpMessage(String theTranslationKey, Bitmap thePicture)
        {
            FlowLayoutPanel aPanel = new FlowLayoutPanel();
            aPanel.AutoSize = true;

            String[] aSplitChars = new String[1];
            aSplitChars[0] = "U";

            // Splitting at each "U" and dropping empty parts must give exactly two pieces, e.g.
            // "abUcd" gives "ab" and "cd". The picture sits between the two pieces. Any other
            // count leaves the panel empty, but it is still returned and registered.
            String[] aSplitText = CoreTranslation.GetTranslation(theTranslationKey, this).Split(aSplitChars, StringSplitOptions.RemoveEmptyEntries);

            if (aSplitText.Length == 2)
            {
                CProLabel aLeftLabel = new CProLabel();
                aLeftLabel.UseCompatibleTextRendering = false;
                aLeftLabel.Text = aSplitText[0];
                aLeftLabel.TextAlign = ContentAlignment.MiddleLeft;
                aLeftLabel.AutoSize = true;
                aLeftLabel.Anchor = AnchorStyles.Left;
                aLeftLabel.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                aLeftLabel.StyleTheme = StyleTheme.Info;
                // The side labels have a zero right margin and the picture label has no margin at
                // all, so the three controls sit tightly together as one line of text with an
                // inline picture.
                aLeftLabel.Margin = new Padding(3, 3, 0, 3);

                CProLabel aPictureLabel = new CProLabel();
                aPictureLabel.UseCompatibleTextRendering = false;
                aPictureLabel.Image = thePicture;
                aPictureLabel.Size = new Size(18, 18);
                aPictureLabel.Anchor = AnchorStyles.Left;
                aPictureLabel.StyleTheme = StyleTheme.Info;
                aPictureLabel.Margin = new Padding(0);

                CProLabel aRightLabel = new CProLabel();
                aRightLabel.UseCompatibleTextRendering = false;
                aRightLabel.Text = aSplitText[1];
                aRightLabel.TextAlign = ContentAlignment.MiddleLeft;
                aRightLabel.AutoSize = true;
                aRightLabel.Anchor = AnchorStyles.Left;
                aRightLabel.StyleTheme = StyleTheme.Info;
                aRightLabel.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                aRightLabel.Margin = new Padding(3, 3, 0, 3);

                aPanel.Controls.Add(aLeftLabel);
                aPanel.Controls.Add(aPictureLabel);
                aPanel.Controls.Add(aRightLabel);
                aPanel.Dock = DockStyle.Fill;
                aPanel.Margin = new Padding(0);
            }

            // Only the first panel per translation key is registered. A later call with the same
            // key returns a new panel that LocalizeObject will not update.
            if (!myInfoPanels.ContainsKey(theTranslationKey))
            {
                myInfoPanels[theTranslationKey] = aPanel;
            }

            return aPanel;
        }

        public String UserInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myUserInfo = value;

                // Null or empty info shows the translated "na" and sets LocKey to match. Real info
                // is shown as given, with LocKey cleared so the key no longer pairs with the
                // label.
                if (String.IsNullOrEmpty(myUserInfo))
                {
                    myMainInfoLbl.Text = CoreTranslation.GetTranslation("na", this);
                    myMainInfoLbl.LocKey = "na";
                }
                else
                {
                    myMainInfoLbl.LocKey = null;
                    myMainInfoLbl.Text = myUserInfo;
                }
            }
        }

        public String CurrentMaterialGUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myMaterialGUID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { myMaterialGUID = value; }
        }

        public Boolean ToolPickEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The delegate calls this same setter, so an Invoke from another thread re-runs
                // the whole logic on MainFrame's thread.
                Action<Boolean> aSetterToolPickEnabled = delegate(Boolean theValue) { ToolPickEnabled = theValue; };
                Int32 anIndex;
                String anCurrentToolItemValue;

                if (UILogicController.MainFrame.InvokeRequired)
                {
                    UILogicController.MainFrame.Invoke(aSetterToolPickEnabled, value);
                    return;
                }

                // Runs on the UI thread only; a call from another thread re-enters this setter
                // through UILogicController.MainFrame.Invoke and returns at once, so the loop below never
                // touches controls off that thread.
                for (anIndex = 0; anIndex < myListMachineCheckBox.Count; anIndex++)
                {
                    // A CProTranslatedItem selection overrides SelectedValue with its own Value.
                    // The result is what gets compared with the two special holder values.
                    anCurrentToolItemValue = (String)myListComboBoxTool[anIndex].SelectedValue;
                    if (myListComboBoxTool[anIndex].SelectedItem is CProTranslatedItem<String>)
                    {
                        anCurrentToolItemValue = (myListComboBoxTool[anIndex].SelectedItem as CProTranslatedItem<String>).Value;
                    }

                    // An empty holder and an unknown tool both disable the spot's check box and
                    // holder whatever value is passed. Only spots holding a known tool follow the
                    // requested state.
                    if (anCurrentToolItemValue == ToolController.EmptyToolHolder)
                    {
                        myListMachineCheckBox[anIndex].Enabled = false;
                        myListToolHolders[anIndex].Enabled = false;
                    }
                    else if (anCurrentToolItemValue == ToolController.UnknownToolInToolHolder)
                    {
                        myListMachineCheckBox[anIndex].Enabled = false;
                        myListToolHolders[anIndex].Enabled = false;
                    }
                    else
                    {
                        myListMachineCheckBox[anIndex].Enabled = value;
                        myListToolHolders[anIndex].Enabled = value;
                    }
                }

                // The requested state is stored even when some spots were forced to disabled, so
                // myToolPickEnabled reflects the request rather than each spot.
                myToolPickEnabled = value;
            }
        }
    }
}
