using System.Linq;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Class holding information for one export job.
	/// </summary>
	public class ExportConfigurationDescriptor
	{
		/// <summary>
		/// Source type.
		/// </summary>
		public enum SourceType
		{
			/// <summary>
			/// Selection.
			/// </summary>
			Selection,

			/// <summary>
			/// Layer.
			/// </summary>
			Layer,

			/// <summary>
			/// Phase.
			/// </summary>
			Phase
		}

		/// <summary>
		/// Source for exported content.
		/// </summary>
		public struct Source
		{
			/// <summary>
			/// Type of source.
			/// </summary>
			public SourceType Type;

			/// <summary>
			/// Name of the source.
			/// </summary>
			public string Name;

			/// <inheritdoc/>
			public override string ToString()
			{
				switch (this.Type)
				{
					case SourceType.Selection:
						// A selection source ignores Name.
						return "Selected paths";

					case SourceType.Layer:
						return "Layer: " + this.Name;

					case SourceType.Phase:
						return "Phase: " + this.Name;

					// Reached only by integer values cast into SourceType outside the three
					// defined members.
					default:
						return "Unknown";
				}
			}
		}

		/// <summary>
		/// Name.
		/// </summary>
		public string Name;

		/// <summary>
		/// Format
		/// </summary>
		public string Format;

		/// <summary>
		/// File name.
		/// </summary>
		public string FileName;

		/// <summary>
		/// Sources.
		/// </summary>
		public Source[] Sources;

		/// <inheritdoc/>
		public override string ToString()
		{
			// string.Concat turns null elements into empty text, so a null Name or Format leaves a
			// gap and never throws. With Name "Job1", Format "DXF" and FileName "out.dxf", the
			// text starts with "Job1(DXF) out.dxf".
			object[] result = new object[7];

			result[0] = this.Name;
			result[1] = "(";
			result[2] = this.Format;
			result[3] = ") ";
			// Null and empty file names both display as "not configured", so a job without a
			// target stays readable in the export dialog.
			result[4] = string.IsNullOrEmpty(this.FileName) ? "not configured" : this.FileName;
			result[5] = " [";
			result[6] = (this.Sources == null ? string.Empty : string.Join(", ", this.Sources)) + "]";

			return string.Concat(result);
		}
	}
}
