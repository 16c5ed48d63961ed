using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.Xml
{
	/// <summary>
	/// Abstract Base Class for working with XML Files
	/// </summary>
	public abstract class XmlSerializableObject
	{
		#region[das XMLDriver für dieses Objekt]
		/// <summary>
		/// Return the "XML driver" for this object, i.e. an object that drives the serialization of this object into an XML element
		/// </summary>
		/// <returns>Gets the instance of the XML Driver</returns>
		public abstract XmlSerializeDriver GetXmlDriver();
		#endregion

		/// <summary>
		/// Whether changes of this object are recorded for undo; Init switches it on.
		/// </summary>
		protected bool IsUndoEnabled { get; set; }

		/// <summary>
		/// Puts the object into its starting state.
		/// </summary>
		protected void Init()
		{
			IsUndoEnabled = true;
		}

		#region[Constructor]
		/// <summary>
		/// The constructor is protected, so only derived classes can create instances, and each
		/// must supply its own driver through GetXmlDriver.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected XmlSerializableObject()
		{
		}
		#endregion
	}
}
