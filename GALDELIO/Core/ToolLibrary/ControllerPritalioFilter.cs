/*
 * Links a tool-library filter dialog to the tool data handler so that the tool types and materials
 * picked in the dialog select tool classes and tool tasks. The constructor creates one dialog and
 * reuses it for every call. InitMaterials loads the available materials as defaults, and
 * ShowDialog reloads them before each display. FilteredTools queries tool classes by the selected
 * types, and FilteredTasks queries one class's tasks by the selected materials and a spindle type.
 * ToSpindleType maps machine types to spindle types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.GUIs;

namespace GALDELIO.Core.ToolLibrary
{
	internal class ControllerPritalioFilter
	{
		private ToolDataHandler myToolDataHandler;

		private FormToolLibraryFilter myFilterForm;

		protected ToolDataHandler DataHandler
		{
			get
			{
				return myToolDataHandler;
			}
			set
			{
				myToolDataHandler = value;
			}
		}

		/// <summary>
		/// Returns an empty list when no dialog exists, so callers such as FilteredTools can test
		/// Count without a null check.
		/// </summary>
		public List<ToolType> Types
		{
			get
			{
				if (myFilterForm == null)
				{
					return new List<ToolType>();
				}
				return myFilterForm.Types;
			}
		}

		public List<Material> Materials
		{
			get
			{
				if (myFilterForm == null)
				{
					return new List<Material>();
				}
				return myFilterForm.Materials;
			}
		}

		public ControllerPritalioFilter(ToolDataHandler theToolDataHandler)
		{
			DataHandler = theToolDataHandler;
			myFilterForm = new FormToolLibraryFilter();
		}

		/// <summary>
		/// Passes IsDefault true, while ShowDialog passes false for the same material list.
		/// </summary>
		public void InitMaterials()
		{
			myFilterForm.UpdateAvailableMaterials(myToolDataHandler.GetAvailableMaterials(), IsDefault: true);
		}

		/// <summary>
		/// Reloads the available materials before every display so that the dialog lists the
		/// handler's current materials. Returns true only when the dialog closes with OK.
		/// </summary>
		public bool ShowDialog(System.Windows.Forms.Form theParentFonm)
		{
			myFilterForm.UpdateAvailableMaterials(myToolDataHandler.GetAvailableMaterials(), IsDefault: false);
			return myFilterForm.ShowDialog(theParentFonm) == System.Windows.Forms.DialogResult.OK;
		}

		public IEnumerable<ToolClass> FilteredTools()
		{
			return FilteredTools(IsOnlyAvailable: true);
		}

		/// <summary>
		/// With no type selected, returns an empty list without querying the handler. The second
		/// filter option is FilterOption.True when IsOnlyAvailable is true and FilterOption.False
		/// when it is false, never NotDefined. The diameter ordering runs when the result is
		/// enumerated.
		/// </summary>
		public IEnumerable<ToolClass> FilteredTools(bool IsOnlyAvailable)
		{
			if (Types.Count == 0)
			{
				return new List<ToolClass>();
			}
			ToolClassFilter toolClassFilter = new ToolClassFilter(FilterOption.NotDefined, (!IsOnlyAvailable) ? FilterOption.False : FilterOption.True);
			toolClassFilter.ToolTypeList = Types;
			return from Tool in DataHandler.GetFilteredToolClasses(toolClassFilter)
				orderby Tool.DefaultParameterSet.Diameter
				select Tool;
		}

		/// <summary>
		/// Returns an empty list for an invalid tool class or when no material is selected. Only
		/// tasks that are both available and enabled are returned, sorted by material name.
		/// </summary>
		public IEnumerable<ToolTask> FilteredTasks(ToolClass theToolClass)
		{
			if (!ToolClass.IsValid(theToolClass) || Materials.Count == 0)
			{
				return new List<ToolTask>();
			}
			ToolTaskFilter toolTaskFilter = new ToolTaskFilter(theToolClass);
			// Grease tools on a setup with dispenser support match tasks with spindle type
			// NotDefined, and every other case matches the current spindle type.
			if (theToolClass.Type == ToolType.Grease && ControllerFormPritalio.SupportDispenser)
			{
				toolTaskFilter.CombineWith(new ToolTaskFilter(GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.NotDefined));
			}
			else
			{
				toolTaskFilter.CombineWith(new ToolTaskFilter(ControllerFormPritalio.SpindleType));
			}
			toolTaskFilter.MaterialList = Materials;
			toolTaskFilter.IsAvailable = FilterOption.True;
			toolTaskFilter.IsEnabled = FilterOption.True;
			return from Task in DataHandler.GetFilteredToolTasks(toolTaskFilter)
				orderby Task.Material.Name
				select Task;
		}

		/// <summary>
		/// Machine types that share a spindle share a case, so E33 and E34 both give
		/// Bits_GALDELIO_Standard. Undefined and any unlisted value give NotDefined.
		/// </summary>
		public static GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType ToSpindleType(PritalioMachineType theMachineType)
		{
			switch (theMachineType)
			{
			default:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.NotDefined;
			case PritalioMachineType.PritalioMachineType_E33:
			case PritalioMachineType.PritalioMachineType_E34:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.Bits_GALDELIO_Standard;
			case PritalioMachineType.PritalioMachineType_S43:
			case PritalioMachineType.PritalioMachineType_E44:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.Bits_GALDELIO_Standard_40;
			case PritalioMachineType.PritalioMachineType_S62:
			case PritalioMachineType.PritalioMachineType_S63:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.ES_HSK63E;
			case PritalioMachineType.PritalioMachineType_S100:
			case PritalioMachineType.PritalioMachineType_S103:
			case PritalioMachineType.PritalioMachineType_H103:
			case PritalioMachineType.PritalioMachineType_S104:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.ES_HSK100_SL;
			case PritalioMachineType.PritalioMachineType_H100:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.ES_HSK100_SL_S44;
			case PritalioMachineType.PritalioMachineType_X60:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.ES_HSK46;
			case PritalioMachineType.PritalioMachineType_PW104:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.ES_PT100;
			case PritalioMachineType.PritalioMachineType_Undefined:
				return GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.NotDefined;
			}
		}
	}
}
