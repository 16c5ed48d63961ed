using System;

namespace GALDELIO.Core.UI.Common.Customization
{
	/// <summary>
	/// Where a customized structure stands: the window it belongs to. Written to and read from the
	/// customization XML through its public properties (see XmlSerializable).
	/// </summary>
	public class UILayout : XmlSerializable, ICloneable
	{
		public override string Name { get; set; }

		public string ParentWindowName { get; set; }

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
