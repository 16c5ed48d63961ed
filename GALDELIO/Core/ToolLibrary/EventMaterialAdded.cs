/*
 * Event data that wraps one Material given to the constructor, and any holder of the args can
 * replace it through the public setter.
 */
using System;

namespace GALDELIO.Core.ToolLibrary
{
	internal class EventMaterialAdded : EventArgs
	{
		private Material m_Material;

		public Material Material
		{
			get
			{
				return m_Material;
			}
			set
			{
				m_Material = value;
			}
		}

		public EventMaterialAdded(Material theMaterial)
		{
			m_Material = theMaterial;
		}
	}
}
