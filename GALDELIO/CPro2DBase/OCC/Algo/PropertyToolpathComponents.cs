/*
 * Base property object for parts of a 2D toolpath. It holds the tool name shown in the grid and a
 * Reset hook that subclasses extend to clear their own fields on Detach.
 */
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	[TypeConverter(typeof(RuntimePropertyConverter))]
	[DefaultProperty("ToolpathTool")]
	public partial class PropertyToolpathComponents : PropertyIObject
	{
		private string myToolpathTool;

		public PropertyToolpathComponents()
			: base(ViewType.PCB)
		{
			bool isConstructed = false;
			try
			{
				myToolpathTool = string.Empty;
				isConstructed = true;
			}
			finally
			{
				if (!isConstructed)
				{
					Dispose(true);
				}
			}
		}

		/// <summary>
		/// Reset runs before base.Detach, so overrides clear their values first.
		/// </summary>
		public override void Detach()
		{
			Reset();
			base.Detach();
		}

		public unsafe override void Attach(OccDocument theDocument, ObjectWithComponents* theSelected)
		{
			// Base attach runs first; InitData then receives the same selection pointer.
			base.Attach(theDocument, theSelected);
			InitData(theSelected);
		}

		/// <summary>
		/// MergableProperty lets the grid keep Name and ID visible when several objects are
		/// selected together.
		/// </summary>
		[MergableProperty(true)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		[MergableProperty(true)]
		public override int ID
		{
			get
			{
				return base.ID;
			}
		}

		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES", "PropertyToolpathComponents")]
		[LocalizedDisplayName("PR_TOOL_NAME", "PropertyToolpathComponents")]
		[LocalizedDescriptionAttribute("PR_TOOL_DESCR", "PropertyToolpathComponents")]
		public string ToolpathTool
		{
			get
			{
				return myToolpathTool;
			}
		}

		protected virtual void Reset()
		{
			myToolpathTool = string.Empty;
		}
	}
}
