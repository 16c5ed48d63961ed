namespace GALDELIO.Core.ToolLibrary
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;

	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.Xml;

	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.ToolLibrary.Deprecated;

    /**
	 * Represents the tool classes.
	 */
	public class ToolClass : XmlSerializableObject, System.IComparable<ToolClass>
	{ // class
		/**
		 * default toleranz - will be used for searching a ParameterSet
		 */
		public const double DefaultDiameterTolerance = 1e-05 /* 0.00001  */;

		/**
		 * the driver instance for the persistance
		 */
		private static readonly ToolClassXmlDriver myDriverInstance = new ToolClassXmlDriver();

		/**
		 * get the driver instance
		 */
		public override XmlSerializeDriver GetXmlDriver()
		{ // function
			return myDriverInstance;
		} // function

		/**
		 * The class id. 
		 */
		private string myClassID;
		/**
		 * The class id. 
		 */
		public string ClassID 
		{ // property
			get { return myClassID; }
			set { myClassID = value; }
		} // property

		/**
		 * The color of a tool. 
		 */
		private Color myColor;
		/**
		 * The color of a tool. 
		 */
		public Color Color 
		{ // property
			get { return myColor; }
			set { myColor = value; }
		} // property

		/**
		 * The maximum diameter. 
		 */
		private double myDiameterMax;
		/**
		 * The maximum diameter. 
		 */
		public double DiameterMax 
		{ // property
			get { return myDiameterMax; }
			set { myDiameterMax = value; }
		} // property

		/**
		 * The minimum diameter. 
		 */
		private double myDiameterMin;
		/**
		 * The minimum diameter. 
		 */
		public double DiameterMin 
		{ // property
			get { return myDiameterMin; }
			set { myDiameterMin = value; }
		} // property


		/**
		 * The diameter. 
		 */
		public double Diameter
		{ // property
			get 
			{
				// Without a default parameter set, DiameterMin stands in as the diameter. In that
				// state the setter below discards the value.
				if (myDefaultParameterSet != null)
					return myDefaultParameterSet.Diameter;
				else
					return DiameterMin;
			}
			set
			{
				if (myDefaultParameterSet != null)
					myDefaultParameterSet.Diameter = value;
			}
		} // property


		/**
		 * The diameterstep. 
		 */
		private double myDiameterStep;
		/**
		 * The diameter step. 
		 */
		public double DiameterStep 
		{ // property
			get { return myDiameterStep; }
			set { myDiameterStep = value; }
		} // property

		/**
		 * The name of a tool. 
		 */
		private string myName;
		/**
		 * The name of a tool. 
		 */
		public string Name 
		{ // property
			get { return myName; }
			set { myName = value; }
		} // property

		/**
		 * The description. 
		 */
		private string myDescription;
		/**
		 * The description. 
		 */
		public string Description 
		{ // property
			get { return myDescription; }
			set { myDescription = value; }
		} // property

		/**
		 * The shape angle.
		 */
		private GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType myShapeAngle;

		/**
		 * The shape angle.
		 */
		public GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType ShapeAngle
		{
			get { return myShapeAngle; }
			set { myShapeAngle = value; }
		} 
	
		/**
		 * The length of the flute. 
		 */
		private double myFluteLength;
		/**
		 * The length of the flute. 
		 */
		public double FluteLength 
		{ // property
			get { return myFluteLength; }
			set { myFluteLength = value; }
		} // property

		/**
		 * The length of a tool. 
		 */
		private double myToolLength;
		/**
		 * The length of a tool. 
		 */
		public double ToolLength 
		{ // property
			get { return myToolLength; }
			set { myToolLength = value; }
		} // property

		/**
		 * The tyoe. 
		 */
		private GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType myType;
		/**
		 * The tyoe. 
		 */
		public GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType Type 
		{ // property
			get { return myType; }
			set { myType = value; }
		} // property

		/**
		 * The iconid.  
		 */
		private string myIconID;
		/**
		 * The iconid.  
		 */
		public string IconID 
		{ // property
			get { return myIconID; }
			set { myIconID = value; }
		} // property

		/**
		 * flag whether it's a custom tool 
		 */
		private bool myIsCustom;
		/**
		 * flag whether it's a custom tool 
		 */
		public bool Custom 
		{ // property
			get { return myIsCustom; }
			set { myIsCustom = value; }
		} // property

		/**
		 * flag whether it's available 
		 */
		private bool myIsAvailable;
		/**
		 * flag whether it's available 
		 */
		public bool Available 
		{ // property
			get { return myIsAvailable; }
			set { myIsAvailable = value; }
		} // property

		/**
		 * threshold
		 */
		private double myThresholdLifeCycle_AdjustmentIncrease;
		/**
		 * threshold
		 */
		public double ThresholdLifeCycle_AdjustmentIncrease
		{ // property
			get { return myThresholdLifeCycle_AdjustmentIncrease; }
			set { myThresholdLifeCycle_AdjustmentIncrease = value; }
		} // property

		/**
		 * step size 
		 */
		private double myAdjustmentIncrease_Step;
		/**
		 * step size 
		 */
		public double AdjustmentIncrease_Step 
		{ // property
			get { return myAdjustmentIncrease_Step; }
			set { myAdjustmentIncrease_Step = value; }
		} // property

		/**
		 * the default-PArameterset 
		 */
		private DefaultParameterSet myDefaultParameterSet;
		/**
		 * the default-PArameterset
		 */
		public DefaultParameterSet DefaultParameterSet 
		{ // property
			get { return myDefaultParameterSet; }
			set { myDefaultParameterSet = value; }
		} // property

		/**
		 * the set of <code>ParameterSet</code>'s for the different 
		 * diameters.
		 */
		private List<ParameterSet> myParameterSets;
		/**
		 * the set of <code>ParameterSet</code>'s for the different 
		 * diameters.
		 */
		public List<ParameterSet> ParameterSets 
		{ // property
			get { return myParameterSets; }
			set { myParameterSets = value; }
		} // property


		/**
		 * The constructor. Initializes the list and the default parameter set.
		 */
		public ToolClass()
		{ // C'tor
			Init();
			myParameterSets = new List<ParameterSet>();
			DefaultParameterSet = new DefaultParameterSet();
		} // C'tor

		/**
		 * A copy of the given tool class.
		 */
		public ToolClass(ToolClass theOtherInstance) : this()
		{
			Copy(theOtherInstance);
		}

		/**
		 * A tool class that only names its class ID, as stored in the XML files; the model fills
		 * in the rest.
		 */
		public ToolClass(ToolClassXMLKey theKey) : this()
		{
			ClassID = theKey.ClassID;
		}


		/**
		 * Compares the given ToolClass obj to this based on the classID.
		 *
		 * @param obj The object to be compared
		 * @return an integer value based on the equality.
		 */
		public int CompareTo(ToolClass obj)
		{ // function
			// Ordering is by ClassID alone, so two tool classes with the same id sort as equal. A
			// null ClassID on this instance throws.
			return ClassID.CompareTo(obj.ClassID);
		} // function


		/**
         * Performs a deep check whether the given object is valid.
         * 
         * @param aTool object to check
         * @return true if the toolclass is valid without errors and missing informations,
         *         false otherwise
         */ 
        public static bool IsValid(ToolClass aTool)
        { // function
            // Each check runs only while all earlier checks passed, so a null tool never reaches a
            // member access.
            bool isValid = (aTool != null) && !string.IsNullOrEmpty(aTool.ClassID);

            isValid = isValid && (aTool.DiameterMax >= aTool.DiameterMin);

            isValid = isValid && (aTool.FluteLength >= 0);

            isValid = isValid && (aTool.ToolLength >= 0);

            isValid = isValid && !string.IsNullOrEmpty(aTool.Name);

            // A null ParameterSets list is accepted. The loop stops at the first invalid entry.
            if (isValid && (aTool.ParameterSets != null))
            { // if
                for (int i = 0; (i < aTool.ParameterSets.Count) && isValid; i++)
                { // for
                    isValid = ParameterSet.IsValid(aTool.ParameterSets[i]);
                } // for
            } // if

            // The default set is always checked, including when it is null. In that case the
            // result depends on ParameterSet.IsValid.
            isValid = isValid && ParameterSet.IsValid(aTool.DefaultParameterSet);
            
            return isValid;
        } // function

		/**
		 * Returns a String that represents this Object. This is the Object's NAME.
		 *
		 * @return the object's  name
		 */
		public override string ToString()
		{ // function
	  		return this.Name;
		} // function


		/**
		 * Compares the class ids of both tool classes.
		 *
		 * @return true if the class ids are equal
		 */
		public override bool Equals(object theOtherObj)
		{ // function
            ToolClass theOtherToolClass = theOtherObj as ToolClass;
            if (theOtherToolClass == null)
                return false;

			// Equality uses ClassID only, which keeps it consistent with GetHashCode and
			// CompareTo. A null ClassID on this instance throws.
			return ClassID.Equals(theOtherToolClass.ClassID);
		} // function


		/**
		 * @return the hash code of the class id
		 */
		public override int GetHashCode()
		{ // function
			// A null ClassID throws here, so an instance without an id must not be used as a
			// dictionary or set key.
			return myClassID.GetHashCode();
		} // function


		/**
		 * copy an existing <code>ToolClass</code>
		 *
		 * @param theOtherInstance the other tool class
		 */
		public void Copy(ToolClass theOtherInstance)
		{ // function
			// Every scalar field is overwritten, including ClassID, so afterwards this instance
			// equals theOtherInstance under Equals.
			ClassID = theOtherInstance.ClassID;
			Color = theOtherInstance.Color;
			DiameterMax = theOtherInstance.DiameterMax;
			DiameterMin = theOtherInstance.DiameterMin;
			DiameterStep = theOtherInstance.DiameterStep;
			Name = theOtherInstance.Name;
			Description = theOtherInstance.Description;
			ShapeAngle = theOtherInstance.ShapeAngle;
			FluteLength = theOtherInstance.FluteLength;
			ToolLength = theOtherInstance.ToolLength;
			Type = theOtherInstance.Type;
			IconID = theOtherInstance.IconID;
			Custom = theOtherInstance.Custom;
			Available = theOtherInstance.Available;
			ThresholdLifeCycle_AdjustmentIncrease = theOtherInstance.ThresholdLifeCycle_AdjustmentIncrease;
			AdjustmentIncrease_Step = theOtherInstance.AdjustmentIncrease_Step;

			/*
			 * we need to overwrite the list to prevent sharing with theOtherInstance
			 * and create new instances of the contained objects.
			 */
			ParameterSets = new List<ParameterSet>();
			// A null ParameterSets list on theOtherInstance throws here, after the scalar fields
			// have already been overwritten.
			foreach (ParameterSet aParameterSet in theOtherInstance.ParameterSets)
			{ // foreach
				ParameterSet newParameterSet = new ParameterSet();
				newParameterSet.Copy(aParameterSet);
				ParameterSets.Add(newParameterSet);
			} // foreach

			if (theOtherInstance.DefaultParameterSet != null)
			{ // if
				// This copies into the existing default set rather than sharing it. If this
				// instance has no default set, a null reference is thrown here.
				this.DefaultParameterSet.Copy(theOtherInstance.DefaultParameterSet);
			} // if
		} // function


		/**
		 * copy a deprecated tool
		 * @param theTool the other instance
		 */
		public void Copy(GALDELIO.Core.ToolLibrary.Deprecated.Tool theTool)
		{
			// DiameterStep, Custom and the parameter set list are not touched by the legacy copy
			// and keep their current values.
			this.ClassID = theTool.ClassID;
			this.Color = theTool.Color;
			this.DiameterMax = theTool.DiameterMax_mm;
			this.DiameterMin = theTool.DiameterMin_mm;
			this.Name = theTool.Name;
			this.Description = theTool.Description;
			this.ToolLength = theTool.ToolLength_mm;
			this.FluteLength = theTool.FluteLength_mm;
			this.ShapeAngle = theTool.ToolShapeAngle;
			this.Type = theTool.Type;
			this.ThresholdLifeCycle_AdjustmentIncrease = theTool.ThresholdLifeCycle_AdjustmentIncrease;
			this.AdjustmentIncrease_Step = theTool.AdjustmentIncrease_Step;
			this.IconID = theTool.IConID;
            // This ensures the diameter from the legacy tool has a default set to land in.
            if (DefaultParameterSet == null)
            { // if

                DefaultParameterSet = new DefaultParameterSet();
            } // if

			this.DefaultParameterSet.Diameter = theTool.Diameter_mm;
			// Legacy records carry no availability flag, so every imported tool is marked
			// available.
			this.Available = true;
		}


		/**
		 * check the tool if the idendities are equal
		 *
		 * @param theOtherToolClass the other tool class to check
		 * @return true if the tool classes are equal
		 */
		public bool IsEqual(ToolClass theOtherToolClass)
		{ // function
			// This check is null-tolerant, unlike Equals, which throws on a null ClassID only on
			// this side. Two null ClassIDs compare as equal here.
			return (theOtherToolClass != null) && (ClassID == theOtherToolClass.ClassID);
		} // function


		/**
		 * check the tool if the parameter are equal
		 *
		 * @param theOtherToolClass the other tool class to check
		 * @return true if the tool classes are equal
		 */
		public bool IsEqualParameters(ToolClass theOtherToolClass)
		{ // function
			// A null theOtherToolClass throws here, before IsEqual's null check is reached.
			if (Type != theOtherToolClass.Type)
				return false;

			if (!IsEqual(theOtherToolClass))
				return false;

			if (!Color.Equals(theOtherToolClass.Color))
				return false;

			// Doubles are compared through Utilities.IsEquals rather than ==, so values that
			// differ only by rounding still compare as equal.
			if (!Utilities.IsEquals(DiameterMax, theOtherToolClass.DiameterMax))
				return false;


			if (!Utilities.IsEquals(DiameterMin, theOtherToolClass.DiameterMin))
				return false;

			if (!Utilities.IsEquals(DiameterStep, theOtherToolClass.DiameterStep))
				return false;


			if (Custom != theOtherToolClass.Custom)
				return false;

			if (Available != theOtherToolClass.Available)
				return false;

			if (Name != theOtherToolClass.Name)
				return false;

			if (!Utilities.IsEquals(ThresholdLifeCycle_AdjustmentIncrease, theOtherToolClass.ThresholdLifeCycle_AdjustmentIncrease))
				return false;

			if (!Utilities.IsEquals(AdjustmentIncrease_Step, theOtherToolClass.AdjustmentIncrease_Step))
				return false;

			if (Description != theOtherToolClass.Description)
				return false;

			if (!Utilities.IsEquals(ToolLength, theOtherToolClass.ToolLength))
				return false;

			if (!Utilities.IsEquals(FluteLength, theOtherToolClass.FluteLength))
				return false;

			if (IconID != theOtherToolClass.IconID)
				return false;

			if (ShapeAngle != theOtherToolClass.ShapeAngle)
				return false;

			// A null DefaultParameterSet on this instance throws here.
			if (!DefaultParameterSet.IsEqual(theOtherToolClass.DefaultParameterSet))
				return false;

			// Sets are compared pairwise by position, so the same sets in a different order count
			// as different.
			bool isEqual = ParameterSets.Count == theOtherToolClass.ParameterSets.Count;

			for (int i = 0; isEqual && (i < ParameterSets.Count); i++)
			{ // for
				isEqual = ParameterSets[i].IsEqual(theOtherToolClass.ParameterSets[i]);
			} // for


			return isEqual;
		} // function


		public ToolClassXMLKey GetXMLKey()
		{
			return new ToolClassXMLKey(ClassID);
		}

		/**
		 * since toolclasses can hold diameter dependent informations as ParameterSets
		 * it needs to be checked, whether there for the current diameter such a
		 * diameter dependent  ParameterSet exists.
		 *
		 * @param theDiameter the diameter to fit the parameterset
		 * @param theTolerance the toleranz for finding a parameterset
		 *
		 * @return whether the current diameter fits any parameter set
		 */
		public bool CheckDiameter(double theDiameter, double theTolerance)
		{ // function
			return FindParameterSet(theDiameter, theTolerance) != null;
		} // function


		/**
		 * since toolclasses can hold diameter dependent informations as ParameterSets
		 * it needs to be checked, whether there for the current diameter such a
		 * diameter dependent  ParameterSet exists. Uses the default tolarance
		 * for finding the parameterset.
		 *
		 * @param theDiameter the diameter to fit the parameterset
		 *
		 * @return whether the current diameter fits any parameter set
		 * @see #CheckDiameter(double, double)
		 */
		public bool CheckDiameter(double theDiameter)
		{ // function
			// DefaultDiameterTolerance is used when no tolerance is given.
			return CheckDiameter(theDiameter, DefaultDiameterTolerance);
		} // function


		/**
		 * @see #CheckDiameter(double, double)
		 */
		public ParameterSet FindParameterSet(double theDiameter, double theTolerance)
		{ // function
			ParameterSet aFoundParameterSet = null;

			// Both bounds are open but widened by the tolerance. With DiameterMin 6, DiameterMax
			// 10 and a tolerance of 0.00001, a diameter of 5.999995 is accepted and 5.99999 is
			// not. A diameter outside this window returns null, even if a parameter set would
			// match it.
			if ((theDiameter > DiameterMin - theTolerance) && (theDiameter < DiameterMax + theTolerance))
			{ // if
				// the default parameter set is checked first
				if ((this.DefaultParameterSet != null) && this.DefaultParameterSet.CheckDiameter(theDiameter, theTolerance))
				{ // if
					// The default set wins over every entry in ParameterSets. A copy is returned,
					// so a caller that edits the result never changes this tool class.
					aFoundParameterSet = new ParameterSet();
					aFoundParameterSet.Copy(this.DefaultParameterSet);
				} // if

				if ((aFoundParameterSet == null) && (ParameterSets != null))
				{ // if
					// The first matching entry in list order is returned. If two sets overlap
					// within the tolerance, the later one is never found here.
					foreach (ParameterSet aParameterSet in ParameterSets)
					{ // foreach
						if (aParameterSet.CheckDiameter(theDiameter, theTolerance))
						{ // if
							aFoundParameterSet = new ParameterSet();
							aFoundParameterSet.Copy(aParameterSet);
							break;
						} // if
					} // foreach
				} // if
			} // if

			return aFoundParameterSet;
		} // function


		/**
		 * @see #CheckDiameter(double)
		 */
		public ParameterSet FindParameterSet(double theDiameter)
		{ // function
			return FindParameterSet(theDiameter, DefaultDiameterTolerance);
		} // function


		/// <summary>
		/// Returns null when the diameter is outside the widened [DiameterMin, DiameterMax] window.
		/// In that case nothing is added.
		/// </summary>
		public ParameterSet FindOrCreateParameterSet(double theDiameter, double theTolerance)
		{ // function
			ParameterSet aFoundParameterSet = null;

			if ((theDiameter > DiameterMin - theTolerance) && (theDiameter < DiameterMax + theTolerance))
			{ // if
				// FindParameterSet repeats the same range check, so a diameter that passes here is
				// never rejected there.
				aFoundParameterSet = FindParameterSet(theDiameter, theTolerance);

				if (aFoundParameterSet == null)
				{ // if
					// The caller gets this instance, while the list stores a separate copy.
					// Changes the caller makes to the returned set are not stored in
					// ParameterSets.
					aFoundParameterSet = new ParameterSet();
					aFoundParameterSet.Diameter = theDiameter;

					ParameterSet newParameterSet = new ParameterSet();
					newParameterSet.Copy(aFoundParameterSet);
					// Each call with a new diameter appends a set. Later lookups within the
					// tolerance then find it instead of creating another.
					ParameterSets.Add(newParameterSet);
				} // if
			} // if

			return aFoundParameterSet;
		} // function

		#region Tool check of the insulation operation
		/// <summary>
		/// Whether tools of this type are driven over a serial (RS232) tool head; no tool type of
		/// this library is.
		/// </summary>
		public static bool IsRS232Tool(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theType)
		{
			return false;
		}

		/// <summary>
		/// Whether the tool class is one of the retired standard tools.
		/// </summary>
		public bool IsObsolete
		{
			get { return Array.IndexOf(StandardToolIDs.DeprecatedToolIds, ClassID) >= 0; }
		}
		#endregion
    } // class
}
