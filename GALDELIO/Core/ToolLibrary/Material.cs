using System;
using System.Text;

using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Defines the parameters of a material contained in a tool.
	/// </summary>
	public class Material : XmlSerializableObject, IComparable, Deprecated.IMaterial
	{
		#region fields
                
		/// <summary>
		/// A default XML driver.
		/// </summary>
		private static readonly MaterialXmlDriver myDriverInstance = new MaterialXmlDriver();

		/// <summary>
		/// generic parameter
		/// </summary>
		private static bool myUseDetailedName;
		private string mName;
		private string mGuid;
		private bool mCustom;
		private bool mAvailable;
		private bool mLaminated;
		private double mSurfaceThickness;

		#endregion

		#region member

		/// <summary>
		/// Compares two materials by their location and name.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		int IComparable.CompareTo(object obj)
		{
			// The cast throws InvalidCastException when obj is not a Material; a null obj gets
			// past the cast and then throws on the Custom access below.
			Material theOtherTool = (Material)obj;

			// sort standard tools first
			if ((!this.Custom) && (theOtherTool.Custom))
			{
				return -1;
			}

			// sort custom tools last
			else if (this.Custom && (!theOtherTool.Custom))
			{
				return 1;
			}

			// they are of the same location, so compare the names
			else
			{
				// Materials with the same origin fall back to an ordinal-agnostic string
				// comparison of names; a null Name on this instance throws, while a null Name on
				// the other sorts it first.
				return this.Name.CompareTo(theOtherTool.Name);
			}
		}

		/// <summary>
		/// Performs a default structural equality test.
		/// </summary>
		/// <param name="obj">Object to compare </param>
		/// <returns>true if this and obj have identical material property values</returns>
		public override bool Equals(object obj)
		{
			// are we null?
			if (obj == null)
			{
				return false;
			}

			Material theOtherTool = obj as Material;

			// different types?
			if (theOtherTool == null)
			{
				return false;
			}

			// Thickness is compared with a tolerance of 0.00001, so 1.000001 and 1.000009 count as
			// equal even though they differ as doubles.
			return
				this.Name == theOtherTool.Name &&
				this.GUID == theOtherTool.GUID &&
				this.Available == theOtherTool.Available &&
				this.Custom == theOtherTool.Custom &&
				this.Laminated == theOtherTool.Laminated &&
				Math.Abs(this.SurfaceThickness - theOtherTool.SurfaceThickness) < 0.00001;
		}

		/// <summary>
		/// Returns the GUID as hash code.
		/// </summary>
		/// <returns>Hash code of math class</returns>
		public override int GetHashCode()
		{
			// The hash uses only the GUID, which stays consistent with Equals because equal
			// materials always share a GUID; changing the GUID of a material held in a hash set or
			// dictionary key makes it unreachable there.
			return this.GUID.GetHashCode();
		}

		/// <summary>
		/// Reads the XML driver.
		/// </summary>
		/// <returns>XMLSerializableObject.</returns>
		public override XmlSerializeDriver GetXmlDriver()
		{
			return myDriverInstance;
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the material name.
		/// </summary>
		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
			}
		}


		/// <summary>
		/// Gets or sets the unique GUID
		/// </summary>
		/// <value>The GUID.</value>
		public string GUID
		{
			get
			{
				return this.mGuid;
			}
			set
			{
				this.mGuid = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the material is custom-made.
		/// </summary>
		public bool Custom
		{
			get
			{
				return this.mCustom;
			}
			set
			{
				this.mCustom = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the material is available.
		/// </summary>
		public bool Available
		{
			get
			{
				return this.mAvailable;
			}
			set
			{
				this.mAvailable = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the material is laminated.
		/// </summary>
		public bool Laminated
		{
			get
			{
				return this.mLaminated;
			}
			set
			{
				this.mLaminated = value;
			}
		}

		/// <summary>
		/// Gets or sets the thickness of a single layer.
		/// </summary>
		public double SurfaceThickness
		{
			get
			{
				return this.mSurfaceThickness;
			}

			set
			{
				this.mSurfaceThickness = value;
			}
		}
		#endregion

		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Material"/> class with default values.
		/// </summary>
		public Material()
		{
			this.GUID = string.Empty;
			this.Custom       = false;
			this.Available    = false;
			this.Laminated    = false;
			// Every field except Name is given a default, so a new material has a null Name until
			// it is set.
			this.SurfaceThickness = 0;
		}

		public Material(Material theOtherInstance) : this()
		{
			Copy(theOtherInstance);
		}

		/// <summary>
		/// A material that only names its GUID, as stored in the XML files.
		/// </summary>
		public Material(MaterialXMLKey theKey) : this()
		{
			this.GUID = theKey.GUID;
		}

		public Material(string theGUID, string theName, bool isAvailable, bool isCustom) : this()
		{
			this.GUID = theGUID;
			this.Name = theName;
			this.Available = isAvailable;
			this.Custom = isCustom;
		}
		
		/// <summary>
		/// Gets the class XML key.
		/// </summary>
		/// <returns>MaterialXMLKey.</returns>
		public MaterialXMLKey GetXMLKey()
		{
				return new MaterialXMLKey(this.GUID);
		}
		
		/// <summary>
		/// Sets a value indicating whether [use detailed name].
		/// </summary>
		/// <value><c>true</c> if [use detailed name]; otherwise, <c>false</c>.</value>
		public static bool UseDetailedName
		{
			set
			{
				myUseDetailedName = value;
			}
		}
                
		/// <summary>
		/// Converts this instance to a string
		/// </summary>
		/// <returns>Standard tringrepresentation of a tool.</returns>
		public override string ToString()
		{
			StringBuilder theResult;

			// The detailed flag is static, so switching it changes the text of every material at
			// once.
			if (myUseDetailedName)
			{
				theResult = new StringBuilder(this.Name + " ");

				// The label depends on lamination, yet the value appended after it is always the
				// surface thickness.
				if (this.Laminated)
				{
					theResult.Append(TranslationController.tr("Thickness: ", this));
				}
				else
				{
					theResult.Append(TranslationController.tr("Guid: ", this));
				}

				// The F format gives two decimals in the current culture, so a thickness of 1.5
				// becomes 1.50 followed by the millimetre notation.
				theResult.AppendFormat("{0:F} {1}", this.SurfaceThickness, UnitSystem.GetUnitNotation(LengthUnits.mm));

				return theResult.ToString();
			}
			return this.Name;
		}
                
		
		/// <summary>
		/// Copies the specified other instance.
		/// </summary>
		/// <param name="theOtherInstance">The other instance.</param>
		public void Copy(Material theOtherInstance)
		{
			// A null source resets this instance to the constructor defaults by copying from a new
			// material.
			if (theOtherInstance == null)
			{
				// just create a new one
				this.Copy(new Material());
				return;
			}
			this.Name = theOtherInstance.Name;
			this.GUID = theOtherInstance.GUID;
			this.Custom = theOtherInstance.Custom;
			this.Available = theOtherInstance.Available;
			this.Laminated = theOtherInstance.Laminated;
			this.SurfaceThickness = theOtherInstance.SurfaceThickness;
		}
		
		/// <summary>
		/// Tests the equality.
		/// </summary>
		/// <param name="theOtherMaterial">The other material.</param>
		/// <returns><c>true</c> if [is equal] [the specified other material]; otherwise, <c>false</c>.</returns>
		public bool IsEqual(Material theOtherMaterial)
		{
			if (theOtherMaterial == null)
			{
				return false;
			}
			// Only the GUID is compared, so two materials with different names or thicknesses are
			// still equal by this test.
			return this.GUID == theOtherMaterial.GUID;
		}

		/// <summary>
		/// Determines whether the specified material has equal parameters.
		/// </summary>
		/// <param name="theOtherMaterial">The other material.</param>
		/// <returns><c>true</c> if the specified material has equal parameters; otherwise, <c>false</c>.</returns>
		public bool IsEqualParameters(Material theOtherMaterial)
		{
			// sufficient to compare the most important parameters to determine equality
			return
				this.IsEqual(theOtherMaterial) &&
				this.Custom == theOtherMaterial.Custom &&
				this.Name   == theOtherMaterial.Name && 
				this.Available == theOtherMaterial.Available &&
				this.Laminated == theOtherMaterial.Laminated &&
				Math.Abs(this.SurfaceThickness - theOtherMaterial.SurfaceThickness) < 0.00001;
		}
		
		/// <summary>
		/// Determines whether this object is a standard material of the given enum.
		/// </summary>
		/// <param name="theStdMaterial">The standard material.</param>
		/// <returns>true if this object is of the specified standard type.</returns>
		public bool IsStandard(StandardMaterials theStdMaterial)
		{
			// An empty or null GUID matches only if GetGUID returns that same value for the given
			// standard material.
			return this.GUID == GUIDAttribute.GetGUID(theStdMaterial);
		}
		
		/// <summary>
		/// Determines whether this object is one of the standard materials.
		/// </summary>
		/// <returns>true if this object is one of the standard materials.</returns>
		public bool IsStandard()
		{
			// This is a linear scan over all enum values, which runs on every call.
			foreach (StandardMaterials theMaterial in Enum.GetValues(typeof(StandardMaterials)))
			{
				if (this.IsStandard(theMaterial))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether the specified material is value.
		/// Just tests the GUID and name
		/// </summary>
		/// <param name="aMaterial">A material.</param>
		/// <returns><c>true</c> if [is valid] [the specified a material]; otherwise, <c>false</c>.</returns>
		public static bool IsValid(Material aMaterial)
		{
			// Only GUID and name are checked, so a material with negative or zero thickness is
			// still valid.
			return aMaterial != null && !string.IsNullOrEmpty(aMaterial.GUID)
			       && !string.IsNullOrEmpty(aMaterial.Name);
		}

		#endregion
	}
}
