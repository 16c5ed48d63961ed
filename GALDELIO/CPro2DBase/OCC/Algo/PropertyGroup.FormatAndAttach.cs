using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	public partial class PropertyGroup {
		/// <summary>
		/// The file format a group was imported from.
		/// </summary>
		private enum FormatType { Unknown, ApertureList, Gerber, GerberX, GerberX2, Excellon, DXF, HPGL, ProSet }

		private FormatType myFormat;
		private int sel_count;

		/// <summary>
		/// Attaches to a group and reads the format it was imported from.
		/// </summary>
		public override unsafe void Attach(OccDocument theDocument, GALDELIO.Core.IContracts.ObjectWithComponents* theSelected) {
			base.Attach(theDocument, theSelected);
			string format;
			fixed (char* name = "Format") {
				format = getProperty(name);
			}
			if (format == null || !System.Enum.TryParse(format, out myFormat)) {
				myFormat = FormatType.Unknown;
			}
		}

		/// <summary>
		/// Reads an import property of the attached group; null when it has none.
		/// </summary>
		private unsafe string getProperty(char* theName) {
			NativeObject group = myDocument == null || myDocument.Native == null ? null : myDocument.Native.GetObject(ID);
			string value = null;
			if (group != null) {
				group.Values.TryGetValue(new string(theName), out value);
			}
			return value;
		}
	}
}
