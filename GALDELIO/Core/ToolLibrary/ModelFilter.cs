/*
 * Base for filters. It supplies the rule that merges two option values: equal values stay,
 * NotDefined yields to the other value, and two different defined values cancel each other.
 */
namespace GALDELIO.Core.ToolLibrary
{
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

	public abstract class ModelFilter
	{
		protected FilterOption combineOptions( FilterOption theOpt1, FilterOption theOpt2 )
		{
			FilterOption lRetVal;

			if ( theOpt1 == theOpt2 )
			{
				lRetVal = theOpt1;
			}
			else if ( theOpt1 == FilterOption.NotDefined )
			{
				lRetVal = theOpt2;
			}
			else if ( theOpt2 == FilterOption.NotDefined )
			{
				lRetVal = theOpt1;
			}
			else
			{
				// The merged option falls back to NotDefined, so the conflict is dropped rather
				// than kept.
				lRetVal = FilterOption.NotDefined;
			}
			return lRetVal;
		}
	}
}
