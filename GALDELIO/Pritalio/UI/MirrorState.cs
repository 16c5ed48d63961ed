/*
 * Three-way mirror flag; NotDefined, value zero, is the default meaning unknown.
 */
namespace GALDELIO.Pritalio.UI
{
	public enum MirrorState
	{
		NotDefined,
		Mirrored,
		NotMirrored
	}
}
