/*
 * Startup sequence for SMCU2 S-type machines: it inherits everything from Startup_SMCU2 and
 * overrides two hooks, setStartupValues and configurePortsForStop. Both do nothing and report
 * SUCCESS.
 */
using GALDELIO.Machines.Pritalio.Auxiliaries.Lasers;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StatusControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
	public class Startup_SMCU2_S : Startup_SMCU2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public Startup_SMCU2_S(PritalioController thePritalio) : base(thePritalio)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result setStartupValues()
		{
			// No startup values are written for this variant.
			return Result.SUCCESS;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result configurePortsForStop()
		{
			return Result.SUCCESS;
		}
	}
}
