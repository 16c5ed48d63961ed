/*
 * Property attribute deriving from CategoryAttribute whose private helpers choose its text from
 * the machine controller's configuration. isExcluded matches a resource-named settings group
 * against the controller's machine type, tool exchange type or system type, and ChoseInformation
 * then uses either a fixed resource text or the text it was given.
 */
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.ComponentModel;
using GALDELIO.Pritalio.Machines.Properties;

namespace GALDELIO.Pritalio.Machines.SettingsManagement {
	[AttributeUsage(AttributeTargets.Property)]
	public class DynamicCategory : CategoryAttribute {

		#region PRIVATE METHODS ****************************************************************

		/// <summary>
		/// Excluded groups get the fixed resource text. Otherwise theInformation is cast to string,
		/// so a non-string value throws InvalidCastException.
		/// </summary>
		private static string ChoseInformation(object thePritalio, object theType, object theInformation) {

			string Information;

			if (isExcluded(thePritalio, theType)) {

				Information = Resources.in0EZHIWK4;

			} else {

				Information = (string)theInformation;

			}
			return Information;

		}

		/// <summary>
		/// With no controller nothing is excluded, and group names matching no branch are never
		/// excluded. A controller object that is not a PritalioController makes the casts throw.
		/// </summary>
		private static bool isExcluded(object thePritalio, object theType) {

			bool Empty;

			Empty = false;

			if (thePritalio is null) {

				return Empty;

			}

			if ((string)theType == Resources.RegistrationAdjustment) {

				// Registration adjustment applies only to E33 machines and is excluded on every
				// other type.
				return ((PritalioController)thePritalio).MachineType != PritalioTypes.E33;

			} else if ((string)theType == Resources.OpticalDepthSensor) {

				return ! (((PritalioController)thePritalio).TypeOfToolExchange == ToolExchangeType.FROMSIDE);

			} else if ((string)theType == Resources.OpticalRetroWindow) {

				return ! (((PritalioController)thePritalio).TypeOfToolExchange == ToolExchangeType.TOPDOWN);

			} else if ((string)theType == Resources.CoolingLiquid) {

				// Cooling liquid is kept only for S62 and VIRTUAL machines.
				return ! (((PritalioController)thePritalio).MachineType == PritalioTypes.S62 || ((PritalioController)thePritalio).MachineType == PritalioTypes.VIRTUAL);

			} else if ((string)theType == Resources.ToolMagazine) {

				// The tool magazine group is hidden only when the machine has no tool exchange.
				return ((PritalioController)thePritalio).TypeOfToolExchange == ToolExchangeType.NONE;

			} else if ((string)theType == Resources.Tools2) {

				return ((PritalioController)thePritalio).SystemType != MotionIOConstants.SystemType.S74;

			} else {

				return Empty;

			}

		}

		#endregion
	}
}
