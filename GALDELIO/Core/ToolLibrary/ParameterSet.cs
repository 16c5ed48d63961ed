using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// This is a parameter set for a tool
	/// </summary>
	public class ParameterSet : XmlSerializableObject
	{


		#region Class members

		/// <summary>
		/// Instance of the object-specific XML driver (singleton)
		/// </summary>
		private static readonly ParameterSetXmlDriver myDriverInstance = new ParameterSetXmlDriver();

		// -------------------------------------------------------------------------

		/// <summary>
		/// Diameter of the tool when used on this investigated material
		/// </summary>
		private double myDiameter;

		#endregion // Class members


        #region XML Persistence

        /// <summary>
        /// Returns the XML Driver for the current Class
        /// </summary>
        /// <returns></returns>
        public override XmlSerializeDriver GetXmlDriver() {
            // One driver is shared by every instance, so it must hold no per-object state.
            return myDriverInstance;
        }

        #endregion // XML Persistence


        #region Class properties

        /// <summary>
        /// Diameter of the tool when used on this investigated material
        /// </summary>
        public double Diameter {
			get { return myDiameter; }
			set { myDiameter = value; }
		}

		// -------------------------------------------------------------------------

		#endregion // Class properties


		#region Class methods

		/// <summary>
		/// Copies all necessary values from another object into this object
		/// </summary>
		/// <param name="theOtherObj">The object to be copied</param>
		public void Copy(ParameterSet theOtherObj)
		{
			myDiameter = theOtherObj.Diameter;
		}

		// -------------------------------------------------------------------------------

		///<summary>
		///Check the set against another set
		///</summary>
		public bool IsEqual(ParameterSet theOtherParameterSet)
		{
			// This is an exact floating-point comparison: 2.0 and 2.0000001 are unequal here.
			// CheckDiameter compares within a tolerance instead.
			return (Diameter == theOtherParameterSet.Diameter);
		}

		// -------------------------------------------------------------------------------

		/// <summary>
		/// Check whether this set is valid
		/// </summary>
		/// <param name="theParameterSet"></param>
		/// <returns></returns>
		public static bool IsValid(ParameterSet theParameterSet) {
            // A null set is invalid. A diameter of zero counts as valid; any negative diameter
            // does not.
            return ((theParameterSet != null) && (theParameterSet.Diameter >= 0.0));
		}

		// -------------------------------------------------------------------------------

		public bool CheckDiameter(double theDiameter, double theTolerance) {
			// The bound is strict, so a tolerance of zero or less never matches. Example: Diameter
			// 6.0 against 6.05 with tolerance 0.1 gives 0.05 < 0.1, which is true.
			return ( Math.Abs(Diameter - theDiameter) < theTolerance);
		}

		// -------------------------------------------------------------------------------

		#endregion // Class methods
	}



	/// <summary>
	/// This class implements object-specific methods for serializing a XmlDriver object to an XmlDocument
	/// node and deserializing it back again (hence the name XmlDriver). This is a per-class concept in 
	/// XML serialization for the GALDELIO-application framework wherein you customize and configure the serialization
	/// and deserialization behaviors of a class.
	/// Note that the public constructor and the object itself MUST keep their very own thread-safety!
	/// </summary>
	public class ParameterSetXmlDriver : XmlSerializeDriver
	{
		public override string GetNodeName() { return "ParameterSet"; }
		public override XmlSerializableObject CreateObjectInstance() { return new ParameterSet(); }

		/// <summary>
		/// ReturnsTrue if values have been read. The implementing body must always be overriden
		/// to create a new Dictionary<string,string> instance
		/// </summary>
		public override bool SetObjectValues(XmlSerializableObject theObject, Dictionary<string, string> theValues) {
			bool myIsDone = false;

			// Objects of any other type are left unchanged, and false is returned.
			ParameterSet actObj = theObject as ParameterSet;
			if (actObj != null) {
                // Indexing throws KeyNotFoundException if the "Diameter" entry is absent. This key
                // must match the one written in GetObjectValues.
                actObj.Diameter = ParseDoubleValue(theValues["Diameter"]);
				myIsDone = true;
			}

			return myIsDone;
		}


		public override bool GetObjectValues(XmlSerializableObject theObject, ref Dictionary<string, object> theValues) {
			bool myIsDone = false;

			// The caller's dictionary is always replaced, so on a type mismatch the caller
			// receives an empty one together with false.
			theValues = new Dictionary<string, object>();
			ParameterSet actObj = theObject as ParameterSet;
			if (actObj == null) {
				myIsDone = false;
			}
			else {
				theValues.Add("Diameter", actObj.Diameter);
				myIsDone = true;
			}
			return myIsDone;
		}

		/// <summary>
		/// Continue initialization for a child object
		/// The child class MUST HAVE a virtual method InstallChild(Child) set for this to have a meaning
		/// </summary>
		public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild) {
		}

		/// <summary>
		/// Return a set of all existing children for the given object
		/// </summary>
		public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject) {
			// A parameter set has no child nodes; a fresh empty list is returned on each call.
			return new List<XmlSerializableObject>();
		}
	}
}
