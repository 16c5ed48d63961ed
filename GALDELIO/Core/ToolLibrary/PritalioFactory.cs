namespace GALDELIO.Core.ToolLibrary
{
	internal class PritalioFactory : ToolLibraryFactory
	{
		public PritalioValidator m_PritalioValidator;

		public PritalioFactory()
		{
		}

		/// <summary>
		/// Each call builds a new Pritalio controller form bound to the given tool data handler;
		/// nothing is cached here.
		/// </summary>
		public override ControllerFormMain CreateControllerFormMain(ToolDataHandler theToolDataHandler)
		{
			return (new ControllerFormPritalio(theToolDataHandler));
		}

		public override ToolValidator CreateToolValidator()
		{
			return new PritalioValidator();
		}
	}
}
