/*
 * Dialog that gathers the inputs for a 2.5D milling toolpath run: source objects, cutting tools,
 * an optional fiducial tool, the side to process, a tolerance and several flags. The caller first
 * loads the lists through InitSourceObjects, InitToolsObjects, InitFiducialToolsObjects and the
 * Init…FiducialObjects methods. It then applies earlier choices through SelectedSources,
 * SelectedTools and the other setters, which only act on items already loaded, so loading must
 * come first. The side is stored across one checkbox and two radio buttons, and
 * onGenerateBothCheckedChanged keeps the radios disabled and cleared while processing both sides.
 */
using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI
{
	#region using

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.UI.View3D;
	using GALDELIO.Core.Utility;
	using GALDELIO.Pritalio.Machines;
	using GALDELIO.CPro2DBase;
	using GALDELIO.CPro2DBase.Machines;
	using GALDELIO.CPro2DBase.OCC.Algo;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.ToolLibrary;

	#endregion
	public partial class FormMilling25DToolpath : OperationView
	{
		#region fields

		private int[] myRestoreSourceObjects;
		private GALDELIO.Core.ToolLibrary.ToolClass[] myRestoreTools;
		private ProcessingSide myRestoreSide;
		private bool myRestoreReplaceExisting;
		private bool myGenerateStartDrills;
		private bool myRestoreIsGenerateFiducials;
		private int myRestoreSelectedFiducialsTool;
		private double myRestoreTolerance;
		/// <summary>
		/// Public flag that is true only while the SelectedTools setter checks or unchecks a single
		/// item of myTools, and false again right after.
		/// </summary>
		public bool myWorking;
		/// <summary>
		/// Stays -1 until InitSourceFiducialObjects gets a non-empty array or SourceObjectID is
		/// set.
		/// </summary>
		private int mySelectedSourceID;
		private int mySelectedPhaseID;
		private System.Windows.Forms.ItemCheckEventHandler myItemCheckHandler;
		private System.EventHandler myChangedHandler;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel label3;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox myTools;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckedListBox mySourceObjects;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myIsReplaceExisting;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myGenerateBoth;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myIsDoStartDrills;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myIsGenerateFiducials;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myTopRadio;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProRadioButton myBottomRadio;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel mySourceLbl;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToolLbl;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myFiducialTools;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToleranceLBL;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myTolSpn;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myPhaseLbl;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myPhaseLblValue;
		private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel mySourceLblValue;

		#endregion

		#region ctor

		///<summary>C'TOR.<summary>
		public FormMilling25DToolpath()
		{
			#region [DI.215 : 16.07.2010]

			mySelectedSourceID = -1;// init

			#endregion

			#region initialize VA25_Inputs from last execution

			// The restore defaults are empty arrays rather than null, and the side defaults to
			// both sides with replace enabled.
			myRestoreSourceObjects = new int[0];
			myRestoreTools = new GALDELIO.Core.ToolLibrary.ToolClass[0]; 
			myRestoreSide = ProcessingSide.TopAndBottom;
			myRestoreReplaceExisting = true;
			#endregion

			myGenerateStartDrills = true;

			#region [MR.166 : 26.04.2010]
			myRestoreIsGenerateFiducials = true;

			mySelectedPhaseID = -1;// init
			#endregion

			// The OK button text is assigned after InitializeComponent, so it overrides whatever
			// text the component setup gives the button.
			InitializeComponent();

			#region [MR.230 : 27.08.2010]

			this.myOkBtn.Text = GALDELIO.Core.UI.Common.CoreResources.Strings.AppButtonText_OK;
			#endregion
		}

		#endregion

		#region [MR.166 : 26.04.2010]

		/// <summary>
		/// init source objects with existing phase objects.
		/// </summary>
		public BaseDescriptorObject[] InitSourceObjects
		{

			set
			{
				// The list is cleared first, so assigning again replaces the items instead of
				// appending. Null or empty input leaves the list empty with no selection. Index 0
				// is only highlighted, not checked, and SelectedSources reads checked items only.
				this.mySourceObjects.Items.Clear();

				if ((value != null) && (value.Length > 0))
				{
					this.mySourceObjects.Items.AddRange(value);
					this.mySourceObjects.SelectedIndex = 0;
				}
				
			}
		}

		#endregion

		#region Tolerance
		/// <summary>
		/// Set or get tolerance
		/// </summary>
		public double Tolerance
		{
			get
			{
				return this.myTolSpn.DoubleValue;
			}
			set
			{
				this.myTolSpn.DoubleValue = value;
			}

		}
		#endregion
		#region Source ID

		/// <summary>
		/// returns currently selected SourceObjID.
		/// </summary>
		public int SourceObjectID
		{
			get
			{
				return this.mySelectedSourceID;
			}
			set
			{
				this.mySelectedSourceID = value;
			}
		}
		#endregion
		#region Phase ID
		
		/// <summary>
		/// returns currently selected PhaseID.
		/// </summary>
		public int PhaseID
		{
            get { return mySelectedPhaseID; }
            set { mySelectedPhaseID = value; }
		}

		#endregion

		#region Tool
		/// <summary>
		/// Selected Fiducial Tool or nul in case of no fiducial
		/// </summary>
		public object Tool
		{
			get
			{ 
				// Null when the combo box is empty or nothing is selected.
				return myFiducialTools.SelectedItem;
			}
			
			set
			{ 
				myFiducialTools.SelectedItem = value;
			}			
		}
		#endregion
		#region Source selection

		///<summary>Gets and sets the selection state of the source objects.<summary>
		///<value>The selection state of the source objects.</value>
		public int[] SelectedSources
		{
			// Returns the IDs of the checked items in the order of CheckedItems, or an empty array
			// when none are checked. Each checked item is cast to BaseDescriptorObject.
			get
			{
				int[] aSrcList = new int[this.mySourceObjects.CheckedItems.Count];

				for (int i = 0; i < this.mySourceObjects.CheckedItems.Count; i++)
				{
					aSrcList[i] = ((BaseDescriptorObject)(mySourceObjects.CheckedItems[i])).ID;
				}
				return aSrcList;
			}

			// Every loaded item is set explicitly, so items whose ID is not in value are unchecked
			// and null unchecks all. Example: items with IDs 3, 5 and 7 and value {5, 9} leave
			// only 5 checked, and 9 is ignored because no item has it.
			set
			{
				CheckedListBox.ObjectCollection aCollection = this.mySourceObjects.Items;
				for (int i = 0; i < aCollection.Count; i++)
				{
					bool aIsCheck = false;
					BaseDescriptorObject o = (BaseDescriptorObject)aCollection[i];

					if (value != null)
					{
						for (int j = 0; j < value.Length; j++)
						{
							if (o.ID == value[j])
							{
								aIsCheck = true;
								break;
							}
						}
					}

					mySourceObjects.SetItemChecked(i, aIsCheck);
				}
			}
		}
		#endregion

		#region [MR.166 : 27.04.2010]


		#region init tools objects
		/// <summary>
		/// Init Tools
		/// </summary>
		public void InitToolsObjects(GALDELIO.Core.ToolLibrary.ToolClass[] theObjects)
		{
			{
				// Same pattern as InitSourceObjects: clear, add, highlight the first entry without
				// checking it.
				myTools.Items.Clear();

				if ((theObjects != null) && (theObjects.Length > 0))
				{
					myTools.Items.AddRange(theObjects);
					myTools.SelectedIndex = 0;
				}
			}
		}
		#endregion
		#region InitFiducialToolsObjects
		/// <summary>
		/// Init Fiducial Tools
		/// </summary>
		/// <param name="theObjects">init objects</param>
		public void InitFiducialToolsObjects(object[] theObjects)
		{
			myFiducialTools.Items.Clear();

			if ((theObjects != null) && (theObjects.Length > 0))
			{
				myFiducialTools.Items.AddRange(theObjects);
				myFiducialTools.SelectedIndex = 0;
			}
		}
		#endregion
		#region InitPhaseFiducialObjects
		/// <summary>
		/// Init
		/// </summary>
		public void InitPhaseFiducialObjects(GALDELIO.Core.Utility.BaseDescriptorObject[] theObjects)
		{
			// Only the first element is used. An empty array leaves the previous phase ID and
			// label unchanged.
			if (theObjects.Length > 0)
			{
				mySelectedPhaseID = theObjects[0].ID;
				this.myPhaseLblValue.Text = theObjects[0].Name;// init label
			}
		}
		#endregion
		#region InitSourceFiducialObjects
		/// <summary>
		/// Init
		/// </summary>
		public void InitSourceFiducialObjects(GALDELIO.Core.Utility.BaseDescriptorObject[] theObjects)
		{
			// Only the first element is used. An empty array leaves mySelectedSourceID at its
			// previous value, which is -1 after construction.
			if (theObjects.Length > 0)
			{
				mySelectedSourceID = theObjects[0].ID;
				this.mySourceLblValue.Text = theObjects[0].Name;// init label
			}
		}
		#endregion

		#region selected tools

		/// <summary>
		/// Get/ Set Selected Tools
		/// </summary>
		public GALDELIO.Core.ToolLibrary.ToolClass[] SelectedTools
		{
			set
			{
                // Walks every item of myTools and checks it only if it passes ToolClass.IsValid
                // and equals, by ToolClass's == operator, an entry of value. Entries that are not
                // ToolClass become null through the as cast. Example: items A, B and C with value
                // {C} leave only C checked, and a null value unchecks all items.
                int aCounter = 0;

				while (aCounter < this.myTools.Items.Count)
				{
					ToolClass aCurrentTool = this.myTools.Items[aCounter] as ToolClass;
					bool aNeedToSelect = false;

					if (ToolClass.IsValid(aCurrentTool) && (value != null))
					{
						for (int aInCounter = 0; aInCounter < value.Length; aInCounter++)
						{
							object aCheckTool   = value[aInCounter];

							if (aCurrentTool == (aCheckTool as ToolClass))
							{
								aNeedToSelect = true;
								break;
							}
						}
					}
                    // myWorking brackets each single SetItemChecked call, so it is true exactly
                    // while one item's check state is being changed here.
                    myWorking = true;
                    myTools.SetItemChecked(aCounter, aNeedToSelect);
                    myWorking = false;

					aCounter++;
				}
			}
			get
			{
				// Checked items that are not ToolClass end up as null entries, because the array
				// length comes from CheckedItems.Count and the as cast yields null.
				GALDELIO.Core.ToolLibrary.ToolClass[] aSelected = new GALDELIO.Core.ToolLibrary.ToolClass[this.myTools.CheckedItems.Count];

				for (int aCounter = 0; aCounter < this.myTools.CheckedItems.Count; aCounter++)
				{
					aSelected[aCounter] = this.myTools.CheckedItems[aCounter] as GALDELIO.Core.ToolLibrary.ToolClass;
				}
				
				
				return aSelected;
			}
		}
		#endregion

		#endregion

		#region Replace Existing

		///<summary>Gets and sets the replace existing parameter.<summary>
		///<value>The replace existing parameter.</value>
		public bool IsReplaceExisting
		{
			get
			{ 
				return this.myIsReplaceExisting.Checked;
			}
			set
			{
				this.myIsReplaceExisting.Checked = value;
			}
		}
		#endregion
		#region Start Drill Holes

		///<summary>Gets and sets the start drill holes parameter.<summary>
		///<value>The start drill holes parameter.</value>
		public bool GenerateStartDrills
		{
			get
			{
				return myIsDoStartDrills.Checked;
			}
			set
			{
				myIsDoStartDrills.Checked = value;
			}
		}
		#endregion
		#region Generate Fiducials
	
		/// <summary>
		/// Set the state Generate Fiducials checkbox.
		/// </summary>
		public bool GenerateFiducials
		{
			get
			{
				return this.myIsGenerateFiducials.Checked;
			}
			set
			{
				this.myIsGenerateFiducials.Checked = value;
			}

		}
		#endregion
		#region Sides

		/// <summary>
		/// get/ set Sides
		/// </summary>
		public ProcessingSide SidesToProcess
		{
			get
			{
				// If neither radio is checked, the result falls through to Bottom.
				ProcessingSide aSide;

				if (this.myTopRadio.Checked)
					aSide = ProcessingSide.Top;
				else
					aSide = ProcessingSide.Bottom;

				// The both-sides checkbox overrides the radios. For example, with it checked and
				// both radios cleared, the result is TopAndBottom.
				if (this.myGenerateBoth.Checked)
					aSide = ProcessingSide.TopAndBottom;
					
				
				return aSide;
			}
			set
			{
				// For TopAndBottom, the checkbox is checked and both radios are set unchecked. For
				// Top or Bottom, only the matching radio is checked and the checkbox is cleared.
				myGenerateBoth.Checked = (value == ProcessingSide.TopAndBottom);

				myTopRadio.Checked = (value == ProcessingSide.Top);
				myBottomRadio.Checked = (value == ProcessingSide.Bottom);

				// The handler is called directly so the radios' Enabled state follows the new
				// value even when the checkbox state did not change.
				onGenerateBothCheckedChanged(this, null);
			}
		}
		#endregion

		#region [DI.215 : Slot Milling :0 7.2010]
		#region onGenerateBothCheckedChanged
		/// <summary>
		///	Enables or disables the side radio buttons if checkbox value has changed
		/// </summary>
		private void onGenerateBothCheckedChanged(object sender, EventArgs e)
		{
			// Both radios are disabled exactly while the both-sides box is checked.
			this.myTopRadio.Enabled = !this.myGenerateBoth.Checked;
			this.myBottomRadio.Enabled = !this.myGenerateBoth.Checked;

			// Clearing both radios means that unchecking the both-sides box later makes
			// SidesToProcess report Bottom until a radio is picked.
			if (this.myGenerateBoth.Checked == true)
			{
				this.myBottomRadio.Checked = false;
				this.myTopRadio.Checked = false;
			}
		}
		#endregion
		#endregion
	}
}
