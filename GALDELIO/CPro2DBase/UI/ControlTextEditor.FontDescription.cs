/*
 * Describes a font for the text editor as a copyable record, plus bit flags naming which of its
 * attributes apply.
 */
using System;


using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.Utility;

using ControlResources = GALDELIO.Core.UI.Common.CoreResources.Resources.Labels.CoreUILabels;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class ControlTextEditor : CProUserControlPanel
	{
		#region Private Struct

		private struct FontDescription
		{
			public string FontName;
			public double Size;
			public Int32 Charset;
			public System.Drawing.FontStyle Style;
			public System.Drawing.Font Font;

			/// <summary>
			/// Returns a field-by-field copy; Font is a reference type, so the copy and the
			/// original share the same Font object.
			/// </summary>
			internal FontDescription Copy()
			{
				FontDescription desc = new FontDescription();
				desc.FontName = this.FontName;
				desc.Size = this.Size;
				desc.Charset = Charset;
				desc.Style = this.Style;
				desc.Font = this.Font;
				return desc;
			}

			//Avoid Font to be string converted!
			public override string ToString()
			{
				return String.Format("[{0};{1};{2}]", FontName, Size, Charset, Style);
			}
		}

		/// <summary>
		/// Each member is a distinct bit, so attributes combine, e.g. FontName | FontSize gives
		/// 0x3.
		/// </summary>
		[Flags]
		private enum FontAttributes
		{
			None = 0,
			FontName = 0x1,
			FontSize = 0x2,
			Charset = 0x4,
			FontStyle = 0x8
		}

		#endregion
	}
}
