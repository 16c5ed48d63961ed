using System;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Form step and repeat
	/// </summary>
	public partial class FormStepRepeat : OperationView
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public FormStepRepeat()
		{
			InitializeComponent();

			// check change event for combine to flash prg list
			myFlashCheck.Checked = false;
			// Runs the handler once by hand because it is attached only on the next line, so the
			// combo's visibility matches the unchecked box from the start.
			onCombineFlashCheckedChanged(this, new EventArgs());
			myFlashCheck.CheckedChanged += onCombineFlashCheckedChanged;
		}
	
		/// <summary>
		/// Combine to flash structure
		/// </summary>
		public bool IsCombineToFlash
		{
			get { return myFlashCheck.Checked; }
			set{ myFlashCheck.Checked = value; }
		}

		/// <summary>
		/// Combine to flash structure enabled
		/// </summary>
		public bool IsCombineToFlashEnable
		{
			get { return myFlashCheck.Enabled; }
			set
			{
				// if disabled, uncheck "combine to flash structure"
				if (value == false)
				{
					// The box is unchecked before being disabled so a disabled control never keeps
					// flash combining on.
					myFlashCheck.Checked = false;
				}

				// enable checkbox and aperture list
				myFlashCheck.Enabled = value;
				myApListCombo.Enabled = value;
			}
		}
		
		/// <summary>
		/// Repearing count in X direction
		/// </summary>
		public int CountX
		{
			// The spinners have Minimum 1 and Maximum 10000 with no decimals, so the cast gives 1
			// to 10000.
			get { return (int)(myCountXSpn.Value); }
			set { myCountXSpn.Value = value; }
		}

		/// <summary>
		/// Repearing count in Y direction
		/// </summary>
		public int CountY
		{
			get { return (int)(myCountYSpn.Value); }
			set { myCountYSpn.Value = value; }
		}

		/// <summary>
		/// Step size
		/// </summary>
		public double StepX
		{
			get { return myStepXSpn.Value; }
			set { myStepXSpn.Value = value; }
		}

		/// <summary>
		/// Step size
		/// </summary>
		public double StepY
		{
			get { return myStepYSpn.Value; }
			set { myStepYSpn.Value = value; }
		}

        /// <summary>
        /// Selected aperture list
        /// </summary>
        public Object ApertureList
        {
            get
            {
                // With no item selected, returns a new descriptor carrying InvalidID and the combo
                // text instead of a null SelectedItem.
                if (myApListCombo.SelectedIndex == BaseModel.InvalidID)
                {
                    return new ApertureListDescriptorObject(BaseModel.InvalidID, myApListCombo.Text, string.Empty);
                }
 
                return myApListCombo.SelectedItem;
            }
            set
            {
                myApListCombo.SelectedItem = value;
            }
        }

		/// <summary>
		/// Init aperture list
		/// </summary>
		/// <param name="theObjects">aperture list</param>
		/// <argument name="theObjects">Reference list of all aperture elements</argument>
		public void InitApertureLists(BaseDescriptorObject[] theObjects)
		{
			myApListCombo.Items.Clear();
			// A null or empty array leaves the combo empty; a non-empty one selects its first
			// entry.
			if (theObjects != null && theObjects.Length > 0)
			{
				myApListCombo.Items.AddRange(theObjects);
				myApListCombo.SelectedIndex = 0;
			}

			// uncheck "Combine to Flash structure" if aperture list empty
			if (myApListCombo.Items.Count > 0)
			{
				myFlashCheck.Enabled = true;
			}
			else
			{
				myFlashCheck.Checked = false;
				// Setting Checked to false raises no CheckedChanged if the box was already
				// unchecked, so the handler is called directly to keep the combo hidden.
				onCombineFlashCheckedChanged(this, new EventArgs());
				myFlashCheck.Enabled = false;
			}
		}

		/// <summary>
		/// Show/hide aperture list
		/// </summary>
		private void onCombineFlashCheckedChanged(object sender, EventArgs e)
		{
			bool isChecked = myFlashCheck.Checked;
			myApListCombo.Visible = isChecked;
		}

    }
}
