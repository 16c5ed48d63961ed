/*
 * Lists conversion kinds, with UserDefined as zero; the same names carry different numbers in
 * ToolpathGroup, for example Drills is 1 here but 2 there.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
     public enum TypeOfConversion 
     {
		UserDefined = 0,
		Drills		= 1,
		Fiducials	= 2,
        MarkingDrills = 3
     }
}
