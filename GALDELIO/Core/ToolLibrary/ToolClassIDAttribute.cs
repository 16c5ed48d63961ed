/*
 * Attribute that attaches a tool class identifier string to a code element.
 */
using System;

namespace GALDELIO.Core.ToolLibrary
{
	public class ToolClassIDAttribute : Attribute
	{
		public string ToolClassID { get; protected set; }

		public ToolClassIDAttribute(String value)
		{
			this.ToolClassID = value;
		}
	}
}
