/*
 * Drives the add-tool dialogs: a mode selection dialog leads to the main add form, which this
 * controller fills with tools and materials taken from the filter controller and the data handler.
 * When the form raises its add event, the controller may first create a custom tool, rejecting a
 * duplicate name, and then creates one tool task per selected material. Each new task is seeded
 * from a reference material's task when exactly one such task exists. Listeners of AddedToolTask
 * get the last created task, and the form is then reinitialized. The main form is created by the
 * first ShowDialog call and reused, and the fill, naming and base-tool methods dereference it, so
 * they need that call first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
	internal class ControllerAddTool
	{
		/// <summary>
		/// Raised once per add click with the last task created; it carries null when no materials
		/// were selected.
		/// </summary>
		public event EventHandler<AddedToolTaskArgs> AddedToolTask;
		ControllerPritalioFilter myFilterController;
		/// <summary>
		/// Null until the first ShowDialog with a mode; after that the same instance is reused, so
		/// its click handler is subscribed only once.
		/// </summary>
		FormAddTool myFormAddTool;
		FormAddToolSelect myFormAddToolSelect;
		ToolDataHandler myDataHandler;

		// ------------------------------------------------------------
		// C-Tor
		public ControllerAddTool(ControllerPritalioFilter theFilterController, ToolDataHandler theDataHandler)
		{
			myFilterController = theFilterController;
			myDataHandler = theDataHandler;
		}

		/// <summary>
		/// Each read runs a new query with a default ToolClassFilter.
		/// </summary>
		public IEnumerable<ToolClass> Tools
		{
			get
			{
				return myDataHandler.GetFilteredToolClasses(new ToolClassFilter());
			}
		}

		public IEnumerable<Material> Materials
		{
			get
			{
				return myFilterController.Materials;
			}
		}

		// ------------------------------------------------------------
		// Adding custom tools
		public ToolClass AddCustomTool(ToolClass theBaseTool,
									   string theName, double theDiameter, string theDescription)
		{
			// Returns the tool even when it is invalid, so callers must check ToolClass.IsValid;
			// an instance is created only for a valid tool, and the out value is not used.
			ToolClass myNewTool = null;				// the new ToolClass

			// create the new tool in the ToolLib
			myNewTool = myDataHandler.AddCustomTool(theBaseTool, theName, theDiameter, theDescription);

			if (ToolClass.IsValid(myNewTool)) {
				ToolInstance myInstance = null;

				myDataHandler.CreateToolInstance(myNewTool, out myInstance);
			}
			return myNewTool;						// return the new tool
		}

		/// <summary>
		/// Builds two lists for a tool, limited to the current spindle type and the filter
		/// controller's materials. A custom tool may take any material. Any other tool may take a
		/// material that is custom or has a default task for that tool. For an invalid tool the
		/// possible list stays empty.
		/// </summary>
		public void ReviewMaterialsOfTool(ToolClass theToolToReview, out List<Material> theListOfPossibleMaterial, out List<Material> theListOfAlreadyAddedMaterial)
		{
			ToolTaskFilter myToolTaskFilter;

			theListOfAlreadyAddedMaterial = new List<Material>();
			theListOfPossibleMaterial = new List<Material>();

			myToolTaskFilter = new ToolTaskFilter(ControllerFormPritalio.SpindleType);	// all tool tasks with current milling type
			myToolTaskFilter.MaterialList = myFilterController.Materials;

			if (ToolClass.IsValid(theToolToReview))
			{
				myToolTaskFilter.CombineWith(new ToolTaskFilter(theToolToReview));

				if (theToolToReview.Custom)
				{
					// custom tool: all materials are possible
					theListOfPossibleMaterial.AddRange(myFilterController.Materials);
				}
				else
				{
					// existing tool: custom materials and materials with default tasks are possible
					myToolTaskFilter.IsAvailable = FilterOption.NotDefined;
					myToolTaskFilter.IsEnabled = FilterOption.NotDefined;

					IEnumerable<ToolTask> myDefaultTasks = myDataHandler.GetDefaultFilteredToolTasks(myToolTaskFilter);

					foreach (Material aFilteredMaterial in myFilterController.Materials)
					{
						if (aFilteredMaterial.Custom
							|| myDefaultTasks.Any(aTask => ToolTask.IsValid(aTask) && aTask.Material.IsEqual(aFilteredMaterial)))
							theListOfPossibleMaterial.Add(aFilteredMaterial);
					}
				}
			}

			// Materials which are already added to the tool
			myToolTaskFilter.IsAvailable = FilterOption.True;
			myToolTaskFilter.IsEnabled = FilterOption.True;

			foreach (ToolTask aTask in myDataHandler.GetFilteredToolTasks(myToolTaskFilter)) {
				// Uses the default equality of Material; fillMaterialsList compares by ID instead.
				if (!theListOfAlreadyAddedMaterial.Contains(aTask.Material))
					theListOfAlreadyAddedMaterial.Add(aTask.Material);
			}
		}

		/// <summary>
		/// Custom mode offers every material and checks none. Otherwise the selected tool is
		/// reviewed, and its already added materials, matched by MaterialIDComparer, are checked
		/// and disabled in the list.
		/// </summary>
		internal void fillMaterialsList()
		{
			List<Material> myPossibleMaterial, myAlreadyAddedMaterial;

			myFormAddTool.m_ListBoxMaterials.Items.Clear();
			myFormAddTool.m_ListBoxMaterials.ClearDisableItems();

			myAlreadyAddedMaterial = new List<Material>();
			myPossibleMaterial = new List<Material>();

			if (myFormAddTool.Mode == ToolTypeToAdd.CUSTOM) {
				myPossibleMaterial.AddRange(myFilterController.Materials);
			}
			else {
				ReviewMaterialsOfTool(myFormAddTool.SelectedTool, out myPossibleMaterial,
																			out myAlreadyAddedMaterial);
			}

			var myMaterialComparer = new MaterialIDComparer();

			foreach (Material aMaterial in myPossibleMaterial) {
				int myItemIndex = myFormAddTool.m_ListBoxMaterials.Items.Add(aMaterial);

				if (!myAlreadyAddedMaterial.Contains(aMaterial, myMaterialComparer)) {
					continue;
				}

				myFormAddTool.m_ListBoxMaterials.SetItemChecked(myItemIndex, true);
				myFormAddTool.m_ListBoxMaterials.SetItemDisabled(myItemIndex);
			}
		}

		internal void fillToolsList()
		{
			myFormAddTool.myComboTools.Items.Clear();

			using (var enumerator = myFilterController.FilteredTools(false).GetEnumerator()) {
				while (enumerator.MoveNext()) {
					ToolClass theTool = enumerator.Current;
					myFormAddTool.myComboTools.Items.Add(theTool);
				}
			}
		}

		/// <summary>
		/// initForm runs before Mode is set, so the reset fields and the refilled tool list are in
		/// place before the modal form opens.
		/// </summary>
		public void ShowDialog(ToolClass theToolClassSelected, Form theParentForm, ToolTypeToAdd theMode)
		{
			if (myFormAddTool == null)
			{
				myFormAddTool = new FormAddTool(this);
				myFormAddTool.AddToolClicked += onAddToolClicked;
			}
			initForm(theToolClassSelected);
			myFormAddTool.Mode = theMode;
			myFormAddTool.ShowDialog(theParentForm);
		}

		/// <summary>
		/// The selection dialog opens without an owner, and the main form follows only on OK; the
		/// selection dialog's result is returned either way.
		/// </summary>
		public DialogResult ShowDialog(ToolClass theToolClassSelected, Form theParentForm)
		{
			DialogResult myDialogResult;
			if (myFormAddToolSelect == null)
				myFormAddToolSelect = new FormAddToolSelect();

			myDialogResult = myFormAddToolSelect.ShowDialog();
			if (myDialogResult == DialogResult.OK)
				ShowDialog(theToolClassSelected, theParentForm, myFormAddToolSelect.SelectedMode);

			return myDialogResult;
		}

		public string GetNewToolName(string theInitialName)
		{
			return CProTextBoxDialog.GetInputString(TranslationController.tr("New Name", this),
					TranslationController.tr("Specify name for new tool:", this),
					theInitialName, myFormAddTool, false);
		}

		/// <summary>
		/// Filters by the custom tool type currently set on the form.
		/// </summary>
		public IEnumerable<ToolClass> BaseTools()
		{
			return myDataHandler.GetFilteredToolClasses(new ToolClassFilter(myFormAddTool.CustomToolType));
		}

		protected void onAddToolClicked(object theSender, EventArgs theArgs)
		{
			ToolClass myToolClass;
			IList<Material> mySelectedMaterials;
			ToolTask anAddedTask = null;

			if (myFormAddTool == null)
				return;

			myToolClass = myFormAddTool.SelectedTool;
			mySelectedMaterials = myFormAddTool.SelectedMaterials;

			if (myFormAddTool.Mode == ToolTypeToAdd.CUSTOM)
			{
				string myToolName = myFormAddTool.CustomToolName;

				IEnumerable<ToolClass> myResult = null;
				// Both options NotDefined, so the name check covers all tool classes; the
				// comparison is exact and case-sensitive.
				myResult = myDataHandler.GetFilteredToolClasses(new ToolClassFilter(FilterOption.NotDefined, FilterOption.NotDefined));

				// a tool with this name must not exist yet
				foreach (var aToolClass in myResult)
				{
					if (aToolClass.Name == myToolName)
					{
						CProMessageBox.ShowErrorOn(myFormAddTool,
								TranslationController.tr("ToolExistsError", this),
								TranslationController.tr("CustomToolExists", this));
						return;
					}
				}

				myToolClass = AddCustomTool(myFormAddTool.CustomBaseTool, myToolName, myFormAddTool.CustomToolDiameter, myFormAddTool.CustomToolDescription);

				if (!ToolClass.IsValid(myToolClass))
				{
					CProMessageBox.ShowErrorOn(myFormAddTool,
							TranslationController.tr("Error message header", this),
							TranslationController.tr("Creation message", this));
					return;
				}
			}

			// ... iterate through all added materials
			foreach (Material anAddedMaterial in mySelectedMaterials)
			{
				// Every selected material gets a task in the data handler, but only the last
				// returned task is kept for the event and the form refresh.
				anAddedTask = AddMaterialToTool(myToolClass, anAddedMaterial, myFormAddTool);
			}

			if (AddedToolTask != null)
			{
				AddedToolTask(this, new AddedToolTaskArgs(anAddedTask));
			} // if (AddedToolTask != null)

			// Update the combo-box
			if (anAddedTask != null)
				initForm(anAddedTask.ToolClass);
		}

		public ToolTask AddMaterialToTool(ToolClass theTool, Material theMaterial, Control theControl)
		{
			return AddMaterialToTool(theTool, theMaterial, theControl, true);
		}

		/// <summary>
		/// A null result means the tool or the material is invalid. A task that AddToolByTask did
		/// not report as Created is returned unchanged. Otherwise settings are seeded from the
		/// reference material: FR4, or the material named "ReferenceMaterial" for trenching tools.
		/// </summary>
		public ToolTask AddMaterialToTool(ToolClass theTool, Material theMaterial, Control theControl, bool theAsk)
		{
			SpindleType mySpindleType;									// new ToolTask
			Material myReferenceMaterial;
			ToolTaskFilter myToolTaskFilter;

			if (!ToolClass.IsValid(theTool) || !Material.IsValid(theMaterial))
				return null;

			mySpindleType = ControllerPritalioFilter.ToSpindleType(ControllerFormPritalio.MachineType);

			// Create the new tool
			ToolTask myNewAddedToolTask = new ToolTask();

			myNewAddedToolTask.ToolClass = theTool;
			myNewAddedToolTask.SpindleType = mySpindleType;
			myNewAddedToolTask.Material = theMaterial;

			if (myDataHandler.AddToolByTask(myNewAddedToolTask) != AddToolResult.Created)
				return myNewAddedToolTask;

			// take the settings of the reference material
			myReferenceMaterial = myDataHandler.FindMaterial(StandardMaterials.FR4);

			if (theTool.Type == ToolType.Trenching)
				myReferenceMaterial = myDataHandler.FindMaterial("ReferenceMaterial");

			// Skips seeding when there is no usable reference, or when the target is the reference
			// itself.
			if (!Material.IsValid(myReferenceMaterial) || myReferenceMaterial.IsEqual(theMaterial))
				return myNewAddedToolTask;

			myToolTaskFilter = new ToolTaskFilter(theTool, myReferenceMaterial);
			myToolTaskFilter.CombineWith(new ToolTaskFilter(mySpindleType));
			myToolTaskFilter.IsAvailable = FilterOption.NotDefined;
			myToolTaskFilter.IsEnabled = FilterOption.NotDefined;

			var anExistingTasks = myDataHandler.GetFilteredToolTasks(myToolTaskFilter);
			// Seeding needs exactly one match for tool, reference material and spindle type,
			// whatever its availability; with zero or two matches, the new task keeps its initial
			// settings.
			if (anExistingTasks.Count() != 1)
				return myNewAddedToolTask;

			myNewAddedToolTask.Copy(anExistingTasks.First());
			// Material is set again after Copy so that the task keeps the target material even if
			// Copy brought over the reference's.
			myNewAddedToolTask.Material = theMaterial;
			myNewAddedToolTask.Enabled = true;								// enable the new tool
			myNewAddedToolTask.Name = theMaterial.Name;						// label the name

			myDataHandler.UpdateToolTask(myNewAddedToolTask);

			// The hint names the target and the reference material and is shown only when theAsk
			// is true, which the three-argument overload always passes.
			if (theAsk)
			{
				string myMessage = TranslationController.format("Do you want to deactivate tool", this,
					theMaterial.Name, myReferenceMaterial.Name);

				CProMessageBox.ShowInformationOn(theControl, TranslationController.tr("Hint", this), myMessage);
			}

			return myNewAddedToolTask;
		}

		/// <summary>
		/// Resets the custom fields, with a diameter of 0.1. The tool type changes only for a valid
		/// tool, so an invalid one keeps the previous type. The combo is refilled before
		/// SelectedTool is set, so the selection is applied to the fresh items.
		/// </summary>
		private void initForm(ToolClass theToolClass)
		{
			myFormAddTool.CustomToolName = string.Empty;
			myFormAddTool.CustomToolDiameter = 0.1;
			myFormAddTool.CustomToolDescription = string.Empty;

			if (ToolClass.IsValid(theToolClass))
			{
				myFormAddTool.CustomToolType = theToolClass.Type;
			}

			fillToolsList();
			myFormAddTool.SelectedTool = theToolClass;
		}

	}
}
