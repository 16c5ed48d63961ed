using System;
using System.Globalization;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace GALDELIO.Core.Utility.Xml {
	/// <summary>
	/// Base for per-type drivers. The abstract members give the node name, a fresh instance, and a
	/// field table to read and write. The shared helpers turn values into XML text and back.
	/// </summary>
	public abstract class XmlSerializeDriver {
		private XmlSerializableModel			myModel;

		protected static string			NullValue;

		private static CultureInfo			myUsCulture;

		protected XmlSerializeDriver () { }

		/// <summary>
		/// The drivers that registered themselves, by node name.
		/// </summary>
		private static readonly Dictionary<string, XmlSerializeDriver> myRegisteredDrivers = new Dictionary<string, XmlSerializeDriver> ();

		/// <summary>
		/// Registers a driver under its node name; a later driver of the same name replaces it.
		/// </summary>
		protected static void Register (XmlSerializeDriver theDriver) {
			myRegisteredDrivers[theDriver.GetNodeName ()] = theDriver;
		}

		static XmlSerializeDriver () {
			NullValue = string.Empty;
			// A fixed en-US culture keeps float text independent of the machine culture. 1.5f is
			// written as "1.5" even where the local separator is a comma. ParseFloatValue reads
			// with the same culture, so the value round-trips.
			myUsCulture = CultureInfo.CreateSpecificCulture ("en-US");
		}


		public XmlSerializableModel Model {
			get { return myModel; }
			set { myModel = value; }
		}

		/// <summary>
		/// return the class name of an object as a string.
		/// </summary>
		public abstract string GetNodeName ();

		/// <summary>
		/// create an instance of the object.
		/// </summary>
		/// <returns>the object instance</returns>
		public abstract XmlSerializableObject CreateObjectInstance ();

		/// <summary>
		/// get all properties/fields from an object as key/value pairs in a hashtable. 
		/// </summary>
		/// <param name="theObject">the object to get the fields and values from</param>
		/// <param name="theValues">the hashtable where to put the property/field contents</param>
		/// <returns> success or not</returns>
		public abstract bool GetObjectValues (XmlSerializableObject theObject, ref Dictionary<string, object> theValues);

		/// <summary>
		/// Set all values of an object derived from a Hashtable with property/field names as keys and their values
		/// as string.
		/// </summary>
		/// <param name="theObject">the object that is to be modified</param>
		/// <param name="theValues">the hashtable containing the properties/fields to set</param>
		/// <returns>success or not</returns>
		public abstract bool SetObjectValues (XmlSerializableObject theObject, Dictionary<string, string> theValues);

		/// <summary>
		/// Puts a child into an other object, overload to provide the child installation method
		/// </summary>
		/// <param name="theObject">The parent object</param>
		/// <param name="theChild">The child to install</param>
		public virtual void InstallChild (XmlSerializableObject theObject, XmlSerializableObject theChild) { }

		/// <summary>
		/// Overload to extract all children of this object, so that the serializing engine can find them
		/// and codify them
		/// </summary>
		/// <param name="theObject">the object to extract the children from</param>
		/// <returns>the children</returns>
		public virtual List<XmlSerializableObject> ObtainChildren (XmlSerializableObject theObject) {
			// By default an object has no children, so a driver without an override writes a leaf
			// node.
			return new List<XmlSerializableObject> ();
		}

		/// <summary>
		/// converts the value to a xml string representation.
		/// </summary>
		/// <param name="theValue">the object to convert. must be of certain types, for conversion
		/// behavior, see documentation</param>
		/// <returns>the xml string</returns>
		public virtual string ValueToString (object theValue) {
			string logResult = string.Empty;
			Type theType = null;

			if (theValue == null) {
				logResult = NullValue;
				return logResult;
			} else {
				theType = theValue.GetType ();
			}

			// The type must match exactly, so a derived type goes to the binary branch below.
			// ColorTranslator.ToHtml has no alpha channel, so a translucent colour reads back
			// opaque.
			if (theType == typeof (Color)) {
				logResult = ColorTranslator.ToHtml ((Color)theValue);
			} else if (theType == typeof (Version)) {
				Version d = theValue as Version;
				logResult = d.ToString ();
			} else if (theType == typeof (Bitmap) || theType == typeof (float) || theType == typeof (double)) {
				logResult = Convert.ToString (theValue, myUsCulture);
			} else if (theType == typeof (bool) || theType == typeof (string) || theType == typeof (int)) {
				// bool gives "True" or "False", which Convert.ToBoolean accepts in any letter
				// case.
				logResult = theValue.ToString ();
			} else if (theType == typeof (List<string>)) {
				List<string> theList = (List<string>)theValue;
				StringBuilder xmlStringList = new StringBuilder ();
				// Items are joined with ';' and no separator follows the last. ["a","b"] becomes
				// "a;b" and an empty list becomes "". An item that contains ';' cannot be told
				// apart from two items.
				for (int i = 0; i < theList.Count; i++) {
					xmlStringList.Append (theList[i]);
					if (i < theList.Count - 1) {
						xmlStringList.Append (";");
					}
				}
				logResult = xmlStringList.ToString ();
			} else {  //Serialize all other types
				// Any other type is stored as base64 binary, so it must be serializable or
				// Serialize throws.
				BinaryFormatter b = new BinaryFormatter ();
				MemoryStream m = new MemoryStream ();
				b.Serialize (m, theValue);
				logResult = Convert.ToBase64String (m.ToArray ());
				m.Close ();
			}
			return logResult;
		}


		/// <summary>
		/// Converts a string to a color, tool to be used in overloads
		/// </summary>
		public Color ParseColorValue (string theXMlValue) {
			return ColorTranslator.FromHtml (theXMlValue);
		}

		/// <summary>
		/// Converts a string to a bool, as used in the driver
		/// </summary>
		public bool ParseBoolValue (string theXMlValue) {
			return Convert.ToBoolean (theXMlValue);
		}

		/// <summary>
		/// Converts a string to an int, as used in the driver
		/// </summary>
		public int ParseIntValue (string theXMlValue) {
			return Convert.ToInt32 (theXMlValue);
		}

		public string ParseStringValue (string theXMlValue) {
			return Convert.ToString (theXMlValue);
		}

		/// <summary>
		/// Converts a string to a float, as used in the driver
		/// </summary>
		public float ParseFloatValue (string theXMlValue) {
			return Convert.ToSingle (theXMlValue, myUsCulture);
		}

		/// <summary>
		/// Converts a string to an double, as used in the driver
		/// </summary>
		public double ParseDoubleValue (string theXMlValue) {
			// Uses the invariant format, which, like the en-US culture used for floats, reads '.'
			// as the decimal separator.
			return Convert.ToDouble (theXMlValue, NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Converts a string to a version, as used in the driver
		/// </summary>
		public Version ParseVersionValue (string theXMlValue) {
			// Accepts two to four dot-separated parts. Null or malformed text throws.
			return new Version (theXMlValue);
		}
	}
}
