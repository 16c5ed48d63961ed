/*
 * Lists the conversion kinds: user-defined, drills, fiducials and marking drills.
 */
namespace GALDELIO.CPro2DBase.OCC.Algo 
{
	public enum TypeOfConversion
	{
		UserDefined,
		Drills,
        Fiducials,
        MarkingDrills
	}
}
