/*
 * Lists the status light values, several of which are aliases that share one underlying number.
 */
namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    /// <summary>
    /// variants of the status light
    /// </summary>
    public enum StatusLightColor { Red = 0, Yellow = 1, Green = 2, Off = 3, Unknown = 4,
		AllesOK = Green,
		KeinStift = 6,
		/// <summary>
		/// Implicitly 7 because it follows KeinStift, so the next member becomes 8.
		/// </summary>
		RedAndYellowBlinking,
		StatusLightColor_IsOperating,
		StatusLightColor_Off = Off,
		StatusLightColor_On = 10,
		GREEN = Green,
		RED = Red,
		YELLOW = Yellow,
	};
}
