/*
 * Defines a read-write property contract describing a command's name, category, operation,
 * parameter, binding and flags.
 */
namespace GALDELIO.Core.IContracts 
{
	/// <summary>
	/// Hides this interface from COM even if the assembly is otherwise COM-visible.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public interface ICommandObject
	{
		string Name{get;set;}
		string Category{get;set;}
		int OperationID{get;set;}
		string Parameter{get;set;}
		int CommandBinding{get;set;}
		bool Enabled{get;set;}
		bool IsToggle{get;set;}
	}
}
