namespace GALDELIO.Machines.Pritalio.Common
{
    /// <summary>
    /// Holds a delegate taking one object argument, used to pass data to a method run
    /// asynchronously.
    /// </summary>
    internal class DelegateHelper
    {
		/// <summary>
		/// This delegate definition replaces the Actions and Funcs until the staging of .NET
		/// use only for sending data to a method asynchrounously
		/// </summary>
		/// <param name="o"></param>
		internal delegate void SendFileHelper( object o );
    }
}
