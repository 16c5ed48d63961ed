/*
 * Pairs an input file name with a format descriptor and classifies the file by substring tests on
 * the descriptor's Format text. Every test runs only after IsValid confirms that both parts are
 * present. A second plain class bundles the data for importing one model: layer names, aperture
 * lists, selection flags, info text, parameters and a matched assignment.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core;
using OCC = GALDELIO.Core.OCC.Common;
using Algo = GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
	internal class ImportModelDescriptor
	{
		public IntPtr DataModel;
		public OCC.ApertureListDescriptorObject[] ApertureLists;
		public string[] Layers;
		public bool LayerSelectable;
		public bool ApertureListSelectable;
		public string Info;
		public string[] Parameters;
		public bool PreviewLoaded;
		public ImportAssignmentDescriptor Matched;
		public bool IsDefined;
	}

	/// <summary>
	/// Helper class to ease handling of an input file with specific format
	/// </summary>
	internal class FileDescriptor
	{
		/// <summary>
		/// Filename
		/// </summary>
		public string FileName;

		/// <summary>
		/// Associatiated descriptor
		/// </summary>
		public Algo.FormatDescriptor Format;

		/// <summary>
		/// Simple constructor
		/// </summary>
		/// <param name="theFileName"></param>
		/// <param name="theFormat"></param>
		public FileDescriptor(string theFileName, Algo.FormatDescriptor theFormat)
		{
			FileName = theFileName;
			Format = theFormat;
		}

		/// <summary>
		/// True only when the file name is non-empty and a format is set; the Is... checks rely on
		/// this so Format.Format is read only when Format is non-null.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return !String.IsNullOrEmpty(FileName) && Format != null;
			}
		}

		public bool IsGerber
		{
			get
			{
				bool aResult = false;
				// This is a case-sensitive substring test, so any format text that contains
				// "Gerber" anywhere matches.
				if (IsValid && Format.Format.Contains("Gerber"))
				{
					aResult = true;
				}
				return aResult;
			}
		}

		public bool IsExcellon
		{
			get
			{
				bool aResult = false;
				if (IsValid && Format.Format.Contains("Excel"))
				{
					aResult = true;
				}
				return aResult;
			}
		}

		public bool IsCircuitCAM
		{
			get
			{
				bool aResult = false;
				if (IsValid && Format.Format.Contains("CCamData"))
				{
					aResult = true;
				}
				return aResult;
			}
		}

		/// <summary>
		/// Gives "fileName;formatName", or just the file name when no format is set; a null
		/// FileName with a format yields ";formatName".
		/// </summary>
		public override string ToString()
		{
			string aResult = FileName;
			if (null != Format)
			{
				aResult += ";" + Format.Name;
			}
			return aResult;
		}
	}
}
