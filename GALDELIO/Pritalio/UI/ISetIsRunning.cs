/*
 * Single-method contract for telling an implementer whether processing is running.
 */
namespace GALDELIO.Pritalio.UI
{
    internal interface ISetIsRunning
	{
		#region Methods

		void SetIsRunning(bool theIsRunning);

		#endregion
	}
}
