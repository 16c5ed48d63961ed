using System.Collections;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Save as operation that keeps machine specific data out of the pritalio template
	/// </summary>
	internal partial class OperationPritalioSaveAs : OperationSaveAs
	{
		#region method getNonTemplatePreferences

		/// <summary>
		/// Get list of preferences that are not supposed to be saved to the pritalio template
		/// </summary>
		/// <param name="aDocument"></param>
		/// <returns></returns>
		protected IList<int> getNonTemplatePreferences(IDocument aDocument)
		{
			IList<int> nonTemplatePreferences = new List<int>();
            // Simulation speed, move, selection and mode are kept per user rather than per
            // template, in two sets, the second with the Door suffix.
            nonTemplatePreferences.Add((int)ResourcesPreferencesController.ePreferences.PritalioSimulationSpeed);
            nonTemplatePreferences.Add((int)ResourcesPreferencesController.ePreferences.PritalioSimulationMove);
            nonTemplatePreferences.Add((int)ResourcesPreferencesController.ePreferences.PritalioSimulationSelection);
            nonTemplatePreferences.Add((int)ResourcesPreferencesController.ePreferences.Pritalio3DSimulationMode);
            nonTemplatePreferences.Add ((int)ResourcesPreferencesController.ePreferences.PritalioSimulationSpeedDoor);
            nonTemplatePreferences.Add ((int)ResourcesPreferencesController.ePreferences.PritalioSimulationMoveDoor);
            nonTemplatePreferences.Add ((int)ResourcesPreferencesController.ePreferences.PritalioSimulationSelectionDoor);
            nonTemplatePreferences.Add ((int)ResourcesPreferencesController.ePreferences.Pritalio3DSimulationModeDoor);

			// A new list is built on each call, so callers may change it without affecting later
			// calls.
			return nonTemplatePreferences;
		}

		/// <summary>
		/// Get list of machining object ids that are not supposed to be saved to pritalio template
		/// </summary>
		/// <param name="aDocument"></param>
		/// <returns></returns>
		protected override IList<int> getNonTemplateObjects(IDocument aDocument)
		{

			List<int> nonTemplateObjects = new List<int>();
			// Tools are checked one by one; only tools that ToolModel reports as unused are left
			// out of the template, so used tools are always kept.
			IList<int> idsTools = aDocument.GetObjects(ObjectType.Tool);
			// A null or empty tool list skips building the ToolModel.
			if (idsTools != null && idsTools.Count > 0)
			{
				// The document is cast with as; a document that is not an OccDocument is passed on
				// as null.
				ToolModel tm = new ToolModel(aDocument as OccDocument);
				foreach (int idTool in idsTools)
				{
					if (!tm.IsToolUsed(idTool))
					{
						nonTemplateObjects.Add(idTool);
					}
				}
			}

			// Every cutting-data calculation server is left out, whether used or not.
			IList<int> idsInterpolations = aDocument.GetObjects(ObjectType.CuttingDataCalculationServer);
			if (idsInterpolations != null && idsInterpolations.Count > 0)
			{
				nonTemplateObjects.AddRange(idsInterpolations);
			}

			// The list may be empty when all tools are used and no calculation servers exist.
			return nonTemplateObjects;
		}



		#endregion
	}
}
