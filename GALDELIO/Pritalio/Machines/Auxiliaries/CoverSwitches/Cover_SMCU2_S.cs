/*
 * Gives the IO-port cover base class the fixed command parameters and fast-stop values it uses for
 * the cover switch and the pressure signal.
 */
using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
	[ComVisible(false)]
	public class Cover_SMCU2_S : Cover_IoPort
	{
		public Cover_SMCU2_S(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio, bool hasSecuritySwitch) : base(thePritalio)
		{
			// Pressure is monitored only when the machine has a security switch.
			m_IsPressureControlNecessary = hasSecuritySwitch;
		}

		protected override uint CommandParameterForCover
		{
			get
			{
				return 5U;
			}
		}

		protected override uint CommandParameterForPressure
		{
			get
			{
				return 6U;
			}
		}

		protected override uint FastStopValueForCoverOff
		{
			get
			{
				return 25U;
			}
		}

		protected override uint FastStopValueForCoverOn
		{
			get
			{
				return 113U;
			}
		}

		protected override uint FastStopValueForPressureOff
		{
			get
			{
				return 27U;
			}
		}

		protected override uint FastStopValueForPressureOn
		{
			get
			{
				return 107U;
			}
		}

		/// <summary>
		/// Tells the base that pressure counts as OK when the port reads 0.
		/// </summary>
		protected override bool PressureOkIfPort0
		{
			get
			{
				return true;
			}
		}
	}
}
