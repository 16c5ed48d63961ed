/*
 * Reports which import format a group holds through hidden boolean flags, all read from the single
 * myFormat field, and supplies the grid's category order. The constructor and Detach both set
 * myFormat to Unknown. Unknown matches none of the formats the flags test, so every flag reads
 * false until the format is set elsewhere.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	[TypeConverter(typeof(IndexedRuntimePropertyConverter))]
	[DefaultProperty("Type")]
	public partial class PropertyGroup : PropertyIObject, ISortable {

        #region Constructors

        /// <summary>
        /// Default c'tor
        /// </summary>
        /// <exception cref="PresentationObjectException">
        /// Thrown on error situations. If possible, don't catch - not possible in runtime
        /// </exception>
        public PropertyGroup() : base(ViewType.None) {
			myFormat = FormatType.Unknown;
        } // .ctor()

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears the model from this property
        /// </summary>
        public override void Detach() {
			// Reset before the base detach runs, so the flags already read false while the base
			// class tears down.
			myFormat = FormatType.Unknown;

			base.Detach();
		} 	// Detach()

		#region Implementation of ISortable

        /// <summary>
        /// Gets the sort order of the categories
        /// This is an implementation of the interface ISortable
        /// </summary>
        /// <returns>Sorted Categories</returns>
        public virtual IDictionary<string, bool> GetSortedCategories() {
            IDictionary<string, bool> result = null;

			// Three titles, and only CAT_GENERAL gets false. The first two use this object as
			// translation context, the last uses the base PropertyIObject's.
			result = new Dictionary<string, bool>(3);
			result.Add(TranslationController.tr("CAT_IMPORTED"			, this),	true );
			result.Add(TranslationController.tr("CAT_IMPORTED_SETTINGS" , this),	true );
			result.Add(TranslationController.tr("CAT_GENERAL"			, "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

            return result;
        } // GetSortedCategories()

        #endregion Implementation of ISortable

        #endregion Methods

        #region Props

		#region Browsable

		[Browsable(false)]
		public int 		SelectedCountGetter 		{ get { return sel_count;}		set { sel_count = value;}		}
		[Browsable(false)]
		public bool		IsApertureList				{ get { return (myFormat == FormatType.ApertureList);}		}
		/// <summary>
		/// True for any of the three Gerber variants. For example, GerberX2 sets IsGerber and
		/// IsGerberX2 but not IsGerberX.
		/// </summary>
		[Browsable(false)]
		public bool		IsGerber					{ get { return ((myFormat == FormatType.Gerber) || (myFormat == FormatType.GerberX) ||
																					   (myFormat == FormatType.GerberX2));}		}
		[Browsable(false)]
		public bool		IsGerberX					{ get { return (myFormat == FormatType.GerberX);}		}
		[Browsable(false)]
		public bool		IsGerberX2					{ get { return (myFormat == FormatType.GerberX2);}		}
		[Browsable(false)]
		public bool		IsExcellon					{ get { return (myFormat == FormatType.Excellon);}		}
		[Browsable(false)]
		public bool		IsGerberOrExcellon			{ get { return (IsGerber || IsExcellon);}		}
		/// <summary>
		/// Builds on the narrower flags, so ProSet also counts here through IsHPGLOrProSet.
		/// </summary>
		[Browsable(false)]
		public bool		IsGerberOrExcellonOrDXFOrHPGL{ get { return (IsGerberOrExcellon || myFormat == FormatType.DXF || IsHPGLOrProSet);}	}
		[Browsable(false)]
		public bool		IsHPGLOrProSet				{ get { return (myFormat == FormatType.HPGL || myFormat == FormatType.ProSet);}		}

		#endregion Browsable

		#endregion Props

		#region Helpers

        /// <summary>
		/// reads boolean property
		/// </summary>
		/// <param type="char*" name="theName">Poperty name</param>
		/// <returns type="bool">Property value</returns>
		private unsafe bool getBooleanProperty(char* theName) {
			// Only the exact, case-sensitive text "true" yields true; "True", "1" or null all give
			// false.
			string val = null;
			val = getProperty(theName);

			bool result = val == "true";
			return result;
		}
		#endregion Helpers
	} // PropertyGroup
} // GALDELIO.CPro2DBase.OCC.Algo
