using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.Core.Client;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
	/// <summary>
	/// Base class of connections
	/// </summary>
	[ComVisible(false)]
	public abstract class Connection : Connection2DBase
	{
		protected Connection(PritalioController thePritalio)
		    : base(thePritalio)
		{
		}

		/// <summary>
		/// The connected machine as Pritalio controller
		/// </summary>
		internal PritalioController Pritalio
        {
            // NoInlining keeps this getter as its own frame in stack traces and profiles; removing
            // it changes no result.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
			{
                // Uses "as", so this is null rather than throwing when m_Machine is not a
                // PritalioController or no machine is set; callers must check for null before use.
                return m_Machine as PritalioController;
            }
        }
    }
}
