using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     PropertyClass for the aperture object.
	///     This calss is the PropertyClass of the IAperture Interface which manages the displayed properties of a view
	///     for an aperture object.
	///     This class manages:
	///     <list type="bullet">
	///         <item>The name of the aperture.</item>
	///         <item>The dimensions of a given aperture.</item>
	///     </list>
	/// </summary>
	[DefaultProperty("ApertureList")]
	[TypeConverter(typeof (PropertySorter))]
	public partial class PropertyAperture : PropertyIObjectMeasure, ISortable
	{
		#region Miscellaneous functions

		/// <summary>
		///     Constructs a <see cref="IAperture" />.
		///     For detailled informations see <see cref="Aperture" />
		/// </summary>
		public PropertyAperture() : base(ViewType.VT_INERTIAL_SCREEN)
		{
			// If construction fails, the base is disposed so no partially built object is left
			// registered.
			bool isCompleted = false;
			try {
				// This maps type codes to display names. Code 10 has no entry, so any lookup must
				// handle missing keys.
				myTypes = new Dictionary<int, string>();
				myTypes[0] = "Undefined";
				myTypes[1] = "Circle";
				myTypes[2] = "Square";
				myTypes[3] = "Rectangle";
				myTypes[4] = "Oval";
				myTypes[5] = "Regular polygon";
				myTypes[6] = "Octagon";
				myTypes[7] = "Rounded rectangle";
				myTypes[8] = "Bevelled rectangle";
				myTypes[9] = "Custom";
				myTypes[11] = "Linewidth";
				myTypes[12] = "Complex";

				// Model will be set in OnPropertyer of NUI
				myModel = new ApertureListModel(null, string.Empty);
				isCompleted = true;
			}
			finally {
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		///     Uninstall special handlings.
		///     Method to uninstall special handlings.
		/// </summary>
		public override void Detach()
		{
			// The base is detached first, and only then is the document dropped from the model.
			base.Detach();

			myModel.Document = null;
		}

		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> theCategories = null;
			// Insertion order is the display order. Only the general category starts collapsed.
			theCategories = new Dictionary<string, bool>(4);
			theCategories.Add(TranslationController.tr("CAT_APERTURE_PROPERTIES", "PropertyAperture"), true);
			theCategories.Add(TranslationController.tr("CAT_DIMENSIONS", "PropertyAperture"), true);
			theCategories.Add(TranslationController.tr("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
			theCategories.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return theCategories;
		}
		#endregion

		#region Getter/Setter

		[Browsable(false)]
		public int SelectedCountGetter
		{
			get { return myNbSelected; }
			set { myNbSelected = value; }
		}

		/// <summary>
		///     A property...
		///     This property has public access.
		/// </summary>
		[TypeConverter(typeof (DoubleTypeConverter))]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		[LocalizedDescription("CAT_DIMENSIONS_A_DESCR", "PropertyAperture")]
		[PropertyOrder(20)]
		[MeasureType(MeasureType.MT_LENGTH)]
		public double A
		{
			// A to D map to dimension slots 0 to 3 in order. Reordering them would change which
			// stored value each field edits.
			get { return getDimension(0); }
			set { setDimension(0, value); }
		}

		/// <summary>
		///     B property.
		///     This property has public access.
		/// </summary>
		[LocalizedDescription("CAT_DIMENSIONS_B_DESCR", "PropertyAperture")]
		[TypeConverter(typeof (DoubleTypeConverter))]
		[PropertyOrder(21)]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		[MeasureType(MeasureType.MT_LENGTH)]
		public double B
		{
			get { return getDimension(1); }
			set { setDimension(1, value); }
		}

		/// <summary>
		///     C property.
		///     This property has public access.
		/// </summary>
		[TypeConverter(typeof (DoubleTypeConverter))]
		[LocalizedDescription("CAT_DIMENSIONS_C_DESCR", "PropertyAperture")]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		[MeasureType(MeasureType.MT_LENGTH)]
		[PropertyOrder(22)]
		public double C
		{
			get { return getDimension(2); }
			set { setDimension(2, value); }
		}

		/// <summary>
		///     D property.
		///     This property has public access.
		/// </summary>
		[TypeConverter(typeof (DoubleTypeConverter))]
		[LocalizedDescription("CAT_DIMENSIONS_D_DESCR", "PropertyAperture")]
		[PropertyOrder(23)]
		[MeasureType(MeasureType.MT_LENGTH)]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		public double D
		{
			get { return getDimension(3); }
			set { setDimension(3, value); }
		}

		#endregion
	}
}
