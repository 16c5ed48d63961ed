/*
 * Stands in for a machine without a tool clamp. Its state is NotAvailable, any request to set or
 * read the clamp yields Error, initialization succeeds, and its operation counter is fixed at
 * zero.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.IContracts.Enumerations;
	using GALDELIO.Machines.Pritalio.Machine;
	
	public class ToolClampNone : ToolClamp
	{
		public ToolClampNone(PritalioController thePritalio) :
			base(thePritalio)
		{
			m_State = ToolClampState.NotAvailable;
		}

		/// <summary>
		/// Both open and close requests fail, whatever theForceAsynchronous says.
		/// </summary>
		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
		{
			return Core.Client.IContracts.Enumerations.Result.Error;
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result InitClamp()
		{
			return Core.Client.IContracts.Enumerations.Result.Ok;
		}

		protected override uint ClampOperationCounter
		{
			get
			{
				return 0;
			}
			// Any value written is discarded, so the counter always reads 0.
			set
			{
				// can't be set nor read...
			}
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadClampStateFromMachine(out ToolClampState theState)
		{
			theState = ToolClampState.NotAvailable;
			return Core.Client.IContracts.Enumerations.Result.Error;
		}
	}
}
