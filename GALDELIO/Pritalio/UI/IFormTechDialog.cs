/*
 * Contract for a modal technology dialog covering five processing steps (insulation, contour
 * routing, drills, fiducials, pockets), each with a sub-dialog, an on/off flag and a write-only
 * button-enable setter. Callers set the flags, the active insulate and contour method indices, the
 * titles and the material data, then call ShowDialog with an owner window. Changes come back
 * through events that carry an id, an id with a flag, or a material object, and a closing event is
 * also raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI
{
    public interface IFormTechDialog
	{
		#region Properties

		FormInsulateBase InsulationBaseDialog
		{
			get;
		}

		FormContourRoutingBase ContourRoutingBaseDialog
		{
			get;
		}

		/// <summary>
		/// Drills and fiducials share the FormDrillToolpath form type, so each is a separate
		/// instance of one dialog class.
		/// </summary>
		FormDrillToolpath ConvertDrillsBaseDialog
		{
			get;
		}

		FormDrillToolpath ConvertFiducialsBaseDialog
		{
			get;
		}

		FormConvertToToolpathPockets ConvertPocketsDialog
		{
			get;
		}

		bool InsulateProcessOn
		{
			get;
			set;
		}

		bool ContourProcessOn
		{
			get;
			set;
		}

		bool DrillProcessOn
		{
			get;
			set;
		}

		bool FiducialProcessOn
		{
			get;
			set;
		}

		bool PocketsProcessOn
		{
			get;
			set;
		}

		int ActiveInsulateMethode
		{
			get;
			set;
		}

		int ActiveCountourMethode
		{
			get;
			set;
		}

		/// <summary>
		/// These enable flags are set-only, so button state can't be read back through this
		/// interface.
		/// </summary>
		bool EnableInsulateProcessButton
		{
			set;
		}

		bool EnableContourProcessButton
		{
			set;
		}

		bool EnableDrillProcessButton
		{
			set;
		}

		bool EnableFiducialProcessButton
		{
			set;
		}

		bool EnablePocketsProcessButton
		{
			set;
		}

		#endregion

		#region Methods

		void SetInsulateInfos(string theTitel, string theDescription);

		void SetContourInfos(string theTitel, string theDescription);

		string GetInsulateMethodName();

		string GetContourMethodName();

		DialogResult ShowDialog(IWin32Window theParent);

		#endregion

		#region Events

		event EventHandler<IdEventArgs> InsulateMethodeChanged;

		event EventHandler<IdEventArgs> ContourMethodeChanged;

		event EventHandler<EventArgs> TechDialogClosing;

		List<object> AvailableMaterials { set; }
		
		object SelectedMaterial { get; set; }
		
		double CopperThickness { get; set; }

		bool IsRfApplication { get; set; }

		event EventHandler<IdAndBoolEventArgs> RfApplicationChanged;

		event EventHandler<ObjectEventArgs> MaterialChanged;

		#endregion
	}
}
