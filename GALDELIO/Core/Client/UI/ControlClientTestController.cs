namespace GALDELIO.Core.Client.UI
{
	public class ControlClientTestController : ControlClientController
	{
		public ControlClientTestController()
		{

		}
	}
}
