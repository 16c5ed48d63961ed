namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    /// <summary>
    /// variants of the status light
    /// </summary>
    public enum StatusLightColor { Red = 0, Yellow = 1, Green = 2, Off = 3, Unknown = 4,
		AllesOK,
		KeinStift,
		RedAndYellowBlinking,
		StatusLightColor_IsOperating,
		StatusLightColor_Off,
		StatusLightColor_On,
		GREEN = Green,
		RED = Red,
		YELLOW = Yellow,
	};
}
