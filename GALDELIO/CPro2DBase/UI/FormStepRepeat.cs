/*
 * A dialog for step-and-repeat settings: the X and Y repeat counts and step distances, plus an
 * optional choice to combine into a flash using an aperture list. The properties read and write
 * the designer's spinners, checkbox and combo directly. Whether the aperture combo is shown
 * follows the checkbox through onCombineFlashCheckedChanged. InitApertureLists fills the combo,
 * and an empty list forces the flash option off and disabled.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class FormStepRepeat : OperationView
    {
        #region Constructor

        public FormStepRepeat()
        {
            InitializeComponent();
            myFlashCheck.Checked = false;

            // The handler is called directly because it is not yet subscribed, so the combo's
            // visibility is set to match the unchecked state from the start.
            onCombineFlashCheckedChanged(this, new EventArgs());
            myFlashCheck.CheckedChanged += new EventHandler(onCombineFlashCheckedChanged);
        }

        #endregion Constructor

        #region Public Properties

        public bool IsCombineToFlash
        {
            get
            {
                return myFlashCheck.Checked;
            }
            set
            {
                myFlashCheck.Checked = value;
            }
        }

        public bool IsCombineToFlashEnable
        { 
            get
            {
                return myFlashCheck.Enabled;
            }
            // Disabling also clears the check, which hides the combo through the CheckedChanged
            // handler; enabling leaves the check as it was.
            set
            {
                if(value == false)
                    myFlashCheck.Checked = false;
                myFlashCheck.Enabled = value;
                myApListCombo.Enabled = value;
            }
        }

        public int CountX
        {
            get
            {
                // The designer limits both count spinners to 0..100 as positive integers.
                return (int)myCountXSpn.Value;
            }
            set
            {
                myCountXSpn.Value = value;
            }
        }

        public int CountY
        {
            get
            {
                return (int)myCountYSpn.Value;
            }
            set
            {
                myCountYSpn.Value = value;
            }
        }

        public double StepX
        {
            get
            {
                return (double)myStepXSpn.Value;
            }
            set
            {
                myStepXSpn.Value = value;
            }
        }

        public double StepY
        {
            get
            {
                return (double)myStepYSpn.Value;
            }
            set
            {
                myStepYSpn.Value =value;
            }
        }

        public object ApertureList
        {
            get
            {
                // With nothing selected, the text typed in the combo is wrapped in a new
                // descriptor with id -1, so a caller always gets an object back.
                if(myApListCombo.SelectedIndex == -1)
                    return new ApertureListDescriptorObject(-1, myApListCombo.Text, string.Empty);
                else
                return myApListCombo.SelectedItem;
            }
            set
            {
                myApListCombo.SelectedItem = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void InitApertureLists(BaseDescriptorObject[] theObjects)
        {
            myApListCombo.Items.Clear();
            if(theObjects != null && theObjects.Length > 0)
            {
                myApListCombo.Items.AddRange(theObjects);
                // The first entry is selected so that ApertureList returns a real item rather than
                // typed text.
                myApListCombo.SelectedIndex = 0;
            }

            if(myApListCombo.Items.Count > 0)
                myFlashCheck.Enabled = true;
            else
            {
                myFlashCheck.Checked = false;
                // Called directly because, when the box was already unchecked, setting Checked
                // raises no event, and the combo must still end up hidden.
                onCombineFlashCheckedChanged(this, new EventArgs());
                myFlashCheck.Enabled = false;
            }
        }

        #endregion Public Methods

        #region Event Handlers

        private void onCombineFlashCheckedChanged(object sender, EventArgs e)
        {
            bool eEnable = myFlashCheck.Checked;
            myApListCombo.Visible = eEnable;
        }

        #endregion Event Handlers
    }
}
