using System.ComponentModel;

namespace GALDELIO.Core.Utility.Localization
{
	/// <summary>
	/// Describes all methods you must implement in
	/// order to implement a localized filter type converter.
	/// </summary>
	public interface ILocalizedFilterTypeConverter
	{
		/// <summary>
		/// Gets the collection of properties for a type of component and a specified array.
		/// </summary>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/>, or null if no properties are exposed.
		/// </returns>
		PropertyDescriptorCollection GetProperties();

		/// <summary>
		/// Gets the object in order to access it from the outside.
		/// </summary>
		/// <returns>
		/// A specific object instance.
		/// </returns>
		object getObject();
	}
}
