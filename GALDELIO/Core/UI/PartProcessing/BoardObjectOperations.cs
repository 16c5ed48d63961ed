namespace GALDELIO.Core.UI.PartProcessing
{
    /// <summary>
    /// The handler of the board objects' commands, one for the program, as the 2D layer registers it for the views
    /// and the data view; no file tells of its commands.
    /// </summary>
    public sealed class BoardObjectOperations
    {
        public static readonly BoardObjectOperations Instance = new BoardObjectOperations();

        private BoardObjectOperations()
        {
        }
    }
}
