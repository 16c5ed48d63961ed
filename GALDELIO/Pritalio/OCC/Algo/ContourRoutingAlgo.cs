/*
 * Holds the parameter holders, result records and model classes used by the contour routing,
 * toolpath conversion and dispensing algorithms. ContourRoutingAlgo keeps a protected list of
 * AlgoMessage records. GetLastResults turns codes 0 to 2 into lists of layer names, and
 * ConvertToolpathAlgo groups codes 100, 101 and 102 by tool diameter or by layer. saveStatus turns
 * a native status value into the translated error text of the base model. Hot points carry a type,
 * IDs, an end-point flag and an angle, and their 2D and 3D locations are updated in place.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

//! enum for current state of the algo.
public enum TypeOfConversion
{
	cFlatten,		//!< flat the geometry.
	cConvertBool,	//!< covert the boolean structure.
	cHatch,			//!< hatch a area.
	cProfiling		//!< profiling a geometry.
}

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	/// Plain holder of the inputs for a contour routing run. Every property reads and writes its
	/// backing field with no checks, so IDs, tolerances and widths pass on exactly as set, and
	/// SourceObjectIDs stays null until assigned.
	/// </summary>
	public class ContourRoutingParameter
	{
		public IList<int> SourceObjectIDs
		{
			get
			{
				return mySourceObjectIDs;
			}
			set
			{
				mySourceObjectIDs = value;
			}
		}

		public int PhaseID
		{
			get
			{
				return myPhaseID;
			}
			set
			{
				myPhaseID = value;
			}
		}

		public bool IsInside
		{
			get
			{
				return myIsInside;
			}
			set
			{
				myIsInside = value;
			}
		}

		public int ToolID
		{
			get
			{
				return myToolID;
			}
			set
			{
				myToolID = value;
			}
		}

		public int DrillToolID
		{
			get
			{
				return myDrillToolID;
			}
			set
			{
				myDrillToolID = value;
			}
		}

		public BreakOutTabPosition TabPosition
		{
			get
			{
				return myTabPosition;
			}
			set
			{
				myTabPosition = value;
			}
		}

		public double GapWidth
		{
			get
			{
				return myGapWidth;
			}
			set
			{
				myGapWidth = value;
			}
		}

		public double Distance
		{
			get
			{
				return myDistance;
			}
			set
			{
				myDistance = value;
			}
		}

		public double Tolerance
		{
			get
			{
				return myTolerance;
			}
			set
			{
				myTolerance = value;
			}
		}

		public double CurveCombineTolerance
		{
			get
			{
				return myCurveCombineTolerance;
			}
			set
			{
				myCurveCombineTolerance = value;
			}
		}

		/// <summary>
		/// Backed by myIsRemoveExistingPath; the property and the field have different names but
		/// hold the same flag.
		/// </summary>
		public bool IsRemoveExisting
		{
			get
			{
				return myIsRemoveExistingPath;
			}
			set
			{
				myIsRemoveExistingPath = value;
			}
		}

		private IList<int> mySourceObjectIDs;
		private int myPhaseID;
		private bool myIsInside;
		private int myToolID;
		private int myDrillToolID;
		private BreakOutTabPosition myTabPosition;

		private double myGapWidth;				//!< Break out tab parameter.
		private double myDistance;
		private double myTolerance;
		private double myCurveCombineTolerance;	//!< Tolerance for curve overlapping.

		private bool myIsRemoveExistingPath;
	}

	/**
	 *	Algo model for contour routing and dispenser.
	 */
	public class ContourRoutingAlgo : AlgoModel
	{
		/// <summary>
		/// Creates the empty message list that ClearResults empties and that the result readers in
		/// this class and in ConvertToolpathAlgo scan.
		/// </summary>
		public ContourRoutingAlgo(OccDocument doc)
			: base(doc)
		{
			myResults = new List<AlgoMessage>();
		}

		/** 
		 *	Clears the status messags.
		 */
		public virtual void ClearResults()
		{
			// Empties the shared message list in place, so any later GetLastResults or Get...Info
			// call finds no records until new messages are added.
			myResults.Clear();
		}

		/** 
		 *	Returns the last status messags.
		 */
		public virtual bool GetLastResults(out IList<String> theSuccessLayers,
			out IList<String> theIgnoredLayers,
			out IList<String> theEmptyLayers,
			out bool theGeomByLayers)
		{
			// hasResults becomes true as soon as one message has code 0, 1 or 2, even if its name
			// later turns out empty and nothing is added. theGeomByLayers starts true and drops to
			// false once any message refers to no layer.
			bool hasResults = false;
			theSuccessLayers = new List<String>();
			theIgnoredLayers = new List<String>();
			theEmptyLayers = new List<String>();
			theGeomByLayers = true;

			if (myResults != null && myResults.Count > 0)
			{
				foreach (AlgoMessage message in myResults)
				{
					if (message.Code == 0 || message.Code == 1 || message.Code == 2)
					{
						hasResults = true;
						String layerName = String.Empty;
						// A Value1 of BaseModel.InvalidID marks a result for the current selection
						// rather than for a layer, so the translated selection label is used as
						// the name. Example: messages (0, object 12) and (1, InvalidID) put the
						// name of object 12 in theSuccessLayers and the selection label in
						// theEmptyLayers, and set theGeomByLayers to false.
						if (message.Value1 == BaseModel.InvalidID)
						{
							theGeomByLayers = false;
							layerName = TranslationController.tr("MSG_CURRENT_SELECTION", this);
						}
						else
						{
							layerName = Document.GetObjectName(message.Value1);
						}

						// A message whose object has no name still counts toward hasResults but is
						// left out of all three lists.
						if (!String.IsNullOrEmpty(layerName))
						{
							// Code 0 means success, 1 means empty and 2 means ignored. The case
							// order differs from the order of the out parameters, where the
							// ignored list comes before the empty one.
							switch (message.Code)
							{
								case 0:
									theSuccessLayers.Add(layerName);
									break;
								case 1:
									theEmptyLayers.Add(layerName);
									break;
								case 2:
									theIgnoredLayers.Add(layerName);
									break;
							}
						}
					}
				}
			}
			return hasResults;
		}

		//! A message.
		protected struct AlgoMessage
		{
			/// <summary>
			/// The meaning of each field depends on Code, as read in this file. For codes 0 to 2,
			/// Value1 is a layer object ID. For 100, Value2 is an object ID and Value3 a diameter.
			/// For 101 and 102, Value1 is a layer ID and Value2 an object ID.
			/// </summary>
			public int      Code;
			public int      Value1;
			public int      Value2;
			public double   Value3;
		}

		//! A list of messages.
		protected IList<AlgoMessage>			myResults;

		/// <summary>
		/// Maps the native status read through the pointer to translated text in myErrorMessage.
		/// Done sets the text to an empty string, and any status not listed gets the unknown-error
		/// text. The pointer is dereferenced with no null check, so it must be valid.
		/// </summary>
		protected unsafe void saveStatus(DataModel_IAlgo.Status* theStatus)
		{
			switch (*theStatus)
			{
				case DataModel_IAlgo.Status.Done:
					myErrorMessage = "";
					break;
				case DataModel_IAlgo.Status.NoSourceObjects:
					myErrorMessage = TranslationController.tr("MSG_NO_SOURCE_OBJECTS", this);
					break;
				case DataModel_IAlgo.Status.InvalidInputParameters:
					myErrorMessage = TranslationController.tr("MSG_INVALID_INPUT_PARAMETERS", this);
					break;
				case DataModel_IAlgo.Status.AlgorithmFailed:
					myErrorMessage = TranslationController.tr("MSG_ALGORITHM_FAILED", this);
					break;
				case DataModel_IAlgo.Status.InternalError:
					myErrorMessage = TranslationController.tr("MSG_INTERNAL_ERROR", this);
					break;
				default:
					myErrorMessage = TranslationController.tr("MSG_UNKNOWN_ERROR", this);
					break;
			}
		}
	}

	/**
	 *	Stores properties for a container
	 */
	public class BaseDescriptorContainerObject : BaseDescriptorObject
	{
		/// <summary>
		/// Registers under BaseModel.MultyID instead of a single object ID, and starts with an
		/// empty ID list.
		/// </summary>
		public BaseDescriptorContainerObject(String name)
			: base(BaseModel.MultyID, name)
		{
			myIDs = new List<int>();
		}

		/// <summary>
		/// The setter replaces the list reference, so it can also store null.
		/// </summary>
		public List<int> IDs
		{
			get
			{
				return myIDs;
			}
			set
			{
				myIDs = value;
			}
		}

		private List<int> myIDs;
	}

	/**
	 *	Stores info for algo objects sorted by layers.
	 */
	public class ObjectsByLayersInfo
	{
		/// <summary>
		/// Starts with an empty object list; AddObject appends without checking for duplicates.
		/// </summary>
		public ObjectsByLayersInfo(String theLayer)
		{
			Layer = theLayer;
			Objects = new List<int>();
		}

		public void AddObject(int theObjectID)
		{
			Objects.Add(theObjectID);
		}

		public String Layer;
		public IList<int> Objects;
	}

	/**
	 *	Stores info for algo objects sorted by aperture size.
	 */
	public class ObjectsBySizeInfo
	{
		/// <summary>
		/// NumberOfObjects starts at 0 and AddObject increments it with each append. It matches
		/// Objects.Count only while every object is added through AddObject and not directly
		/// through the public Objects list.
		/// </summary>
		public ObjectsBySizeInfo(double theDiameter)
		{
			Diameter = theDiameter;
			Objects = new List<int>();
			NumberOfObjects = 0;
		}

		public void AddObject(int theObjectID)
		{
			Objects.Add(theObjectID);
			NumberOfObjects++;
		}

		public double Diameter;
		public IList<int> Objects;
		public int NumberOfObjects;
	}

	public class ToolDiameterInfo
	{
		public int ID
		{
			get
			{
				return myID;
			}
		}
		public double DiameterMin
		{
			get
			{
				return myMinValue;
			}
			set
			{
				myMinValue = value;
			}
		}
		public double DiameterMax
		{
			get
			{
				return myMaxValue;
			}
			set
			{
				myMaxValue = value;
			}
		}

		public ToolDiameterInfo(int theID, double theMinValue, double theMaxValue)
		{
			myID = theID;
			myMinValue = theMinValue;
			myMaxValue = theMaxValue;
		}

		/// <summary>
		/// ID is fixed at construction; this overload sets both diameter limits to 0.0.
		/// </summary>
		public ToolDiameterInfo(int theID)
		{
			myID = theID;
			myMaxValue = 0.0;
			myMinValue = 0.0;
		}

		private int myID;
		private double myMinValue;
		private double myMaxValue;
	}

	public class HotPointBase
	{
		/// <summary>
		/// A new hot point refers to no object (InvalidID for both ID and SubID), is not an end
		/// point, and has angle 0.
		/// </summary>
		public HotPointBase(HotPointType theType)
		{
			myType = theType;
			myID = BaseModel.InvalidID;
			mySubID = BaseModel.InvalidID;
			myEndPoint = false;
			myAngle = 0.0;
		}

		public HotPointType Type
		{
			get { return myType; }
			set { myType = value; }
		}

		public int ID
		{
			get { return myID; }
			set { myID = value; }
		}

		public int SubID
		{
			get { return mySubID; }
			set { mySubID = value; }
		}

		public bool IsEndPoint
		{
			get { return myEndPoint; }
			set { myEndPoint = value; }
		}

		public double Angle
		{
			get { return myAngle; }
			set { myAngle = value; }
		}

		// member variables
		private HotPointType	myType;
		private int				myID;
		private int				mySubID;
		private bool			myEndPoint;
		private double			myAngle;
	}

	public class HotPoint : HotPointBase
	{
		public HotPoint(HotPointType theType)
			: base(theType)
		{
			myPoint = new Point2D();
		}

		public Point2D Location
		{
			get { return myPoint; }
			// Copies the coordinates into the existing Point2D instead of keeping the given
			// reference. A Point2D read earlier from Location therefore sees the change, and the
			// caller's object is not shared. A null value throws when its X is read.
			set { myPoint.SetCoords(value.X, value.Y); }
		}

		private Point2D myPoint;
	}

	public class HotPoint3D : HotPointBase
	{
		public HotPoint3D(HotPointType theType)
			: base(theType)
		{
			myPoint = new Point3D();
		}

		public Point3D Location
		{
			get { return myPoint; }
			// Copies X, Y and Z into the owned Point3D, the same way the 2D hot point does.
			set { myPoint.SetCoords(value.X, value.Y, value.Z); }
		}

		/// <summary>
		/// Builds new 2D hot points that copy only Type and the location converted by ToPoint2D;
		/// ID, SubID, IsEndPoint and Angle keep their constructor defaults. A null list gives an
		/// empty list.
		/// </summary>
		public static IList<HotPoint> ToHotPoint2D(IList<HotPoint3D> thePoints)
		{
			IList<HotPoint> result = new List<HotPoint>();
			if (thePoints != null)
			{
				foreach (HotPoint3D point3D in thePoints)
				{
					HotPoint point = new HotPoint(point3D.Type);
					point.Location = point3D.Location.ToPoint2D();
					result.Add(point);
				}
			}
			return result;
		}

		private Point3D myPoint;
	}

	/**
	 *	Base class for some algo.
	 */
	public class GeomEditorModel : BaseModel
	{
		public unsafe GeomEditorModel(OccDocument theDocument)
			: base(theDocument)
		{
			// The default precision is 1e-07. The native data model pointer stays null when there
			// is no document or the document has no model.
			myPrecision = 1e-07;
			myDataModel = null;
			if (theDocument != null && theDocument.Model() != null)
			{
				myDataModel = NativeModule.GetPointer(NativeModule.GetDataModel((ModelNative*)theDocument.Model()));
			}
		}

		public override unsafe OccDocument Document
		{
			set
			{
				// Setting the document clears the native data model pointer and looks it up again,
				// so the pointer follows the newly set document's model.
				base.Document = value;
				myDataModel = null;
				if (value != null && value.Model() != null)
				{
					myDataModel = NativeModule.GetPointer(NativeModule.GetDataModel((ModelNative*)value.Model()));
				}
			}
		}

		public double Precision
		{
			get { return myPrecision; }
			set { myPrecision = value; }
		}

		private double myPrecision;
		private unsafe DataModel_IDataModel* myDataModel;
	}

	/**
	 *	Model to convert a geometry.
	 */
	public class ConvertGeomObjectModel : BaseModel
	{
		public ConvertGeomObjectModel(OccDocument doc)
			: base(doc)
		{
		}
	}

	/// <summary>
	/// A class to convert a top down geometry data model in a z depended 2.5D model
	/// </summary>
	public class ConvertInto25DAlgo : BaseModel
	{
		public ConvertInto25DAlgo(OccDocument theDocument)
			: base(theDocument)
		{
		}
	}

	/**
	 *	Class holding toolpath conversion parameters.
	 */
	public class ToolpathConversionParameter
	{
		/// <summary>
		/// Members keep their field defaults until set: null lists, zero for the ID and tolerance,
		/// false for the flags, and cFlatten for AlgoType as the first enum value.
		/// </summary>
		public ToolpathConversionParameter()
		{
		}

		public IList<int> SourceObjectIDs
		{
			get
			{
				return mySourceObjectIDs;
			}
			set
			{
				mySourceObjectIDs = value;
			}
		}

		public IList<ToolDiameterInfo> Tools
		{
			get
			{
				return myTools;
			}
			set
			{
				myTools = value;
			}
		}

		public int PhaseID
		{
			get
			{
				return myPhaseID;
			}
			set
			{
				myPhaseID = value;
			}
		}

		public bool UseStartDrill
		{
			get
			{
				return myUseStartDrill;
			}
			set
			{
				myUseStartDrill = value;
			}
		}
		public double Tolerance
		{
			get
			{
				return myTolerance;
			}
			set
			{
				myTolerance = value;
			}
		}

		public bool IsRemoveExisting
		{
			get
			{
				return myIsRemoveExisting;
			}
			set
			{
				myIsRemoveExisting = value;
			}
		}

		public TypeOfConversion AlgoType
		{
			get
			{
				return myType;
			}
			set
			{
				myType = value;
			}
		}

		private IList<int> mySourceObjectIDs;
		private IList<ToolDiameterInfo> myTools;
		private int myPhaseID;
		private bool myUseStartDrill;
		private double myTolerance;
		private bool myIsRemoveExisting;
		private TypeOfConversion myType;
	}

	public class ConvertToolpathAlgo : ContourRoutingAlgo
	{
		public ConvertToolpathAlgo(OccDocument doc)
			: base(doc)
		{
		}

		/// <summary>
		/// Gets the tool diameter. Is that there is no correspondending tool defined.
		/// </summary>
		/// <returns>The tool diameter. Is that there is no correspondending tool defined.</returns>
		public IList<ObjectsBySizeInfo> GetMissingToolInfo()
		{
			// Groups code 100 messages by the diameter in Value3 and collects the object IDs from
			// Value2. Example: (100, object 5, 0.8), (100, 7, 0.8) and (100, 9, 1.2) give two
			// entries: 0.8 with objects 5 and 7 and a count of 2, and 1.2 with object 9. Diameters
			// are grouped only when they are exactly equal as doubles.
			Dictionary<double, ObjectsBySizeInfo> objectsBySize = new Dictionary<double, ObjectsBySizeInfo>();
			if (myResults != null && myResults.Count > 0)
			{
				foreach (AlgoMessage message in myResults)
				{
					if (message.Code == 100)
					{
						if (!objectsBySize.ContainsKey(message.Value3))
						{
							objectsBySize.Add(message.Value3, new ObjectsBySizeInfo(message.Value3));
						}
						objectsBySize[message.Value3].AddObject(message.Value2);
					}
				}
			}

			List<ObjectsBySizeInfo> result = new List<ObjectsBySizeInfo>();
			if (objectsBySize.Count > 0)
			{
				result.AddRange(objectsBySize.Values);
			}
			return result;
		}

		/// <summary>
		/// Gets the selected object that are too small.
		/// </summary>
		/// <returns>The selected object that are too small</returns>
		public IList<ObjectsByLayersInfo> GetMinorObjectsInfo()
		{
			// Groups code 101 messages that have a valid layer ID in Value1 and a valid object ID
			// in Value2 by layer. Each layer's name is looked up when the layer is first seen.
			Dictionary<int, ObjectsByLayersInfo> objectsByLayer = new Dictionary<int, ObjectsByLayersInfo>();
			if (myResults != null && myResults.Count > 0)
			{
				foreach (AlgoMessage message in myResults)
				{
					if (message.Code == 101 && message.Value1 != BaseModel.InvalidID && message.Value2 != BaseModel.InvalidID)
					{
						if (!objectsByLayer.ContainsKey(message.Value1))
						{
							String layerName = Document.GetObjectName(message.Value1);
							// A layer with no name is never added to the dictionary, so this
							// message is skipped. Every later message for that layer repeats the
							// lookup and is skipped too.
							if (String.IsNullOrEmpty(layerName))
							{
								continue;
							}
							objectsByLayer.Add(message.Value1, new ObjectsByLayersInfo(layerName));
						}
						objectsByLayer[message.Value1].AddObject(message.Value2);
					}
				}
			}

			List<ObjectsByLayersInfo> result = new List<ObjectsByLayersInfo>();
			if (objectsByLayer.Count > 0)
			{
				result.AddRange(objectsByLayer.Values);
			}
			return result;
		}

		/// <summary>
		/// Gets the selected object that are too large.
		/// </summary>
		/// <returns>The selected object that are too large</returns>
		public IList<ObjectsByLayersInfo> GetLargeObjectsInfo()
		{
			// Uses the same grouping and name rules as GetMinorObjectsInfo, but for code 102
			// messages.
			Dictionary<int, ObjectsByLayersInfo> objectsByLayer = new Dictionary<int, ObjectsByLayersInfo>();
			if (myResults != null && myResults.Count > 0)
			{
				foreach (AlgoMessage message in myResults)
				{
					if (message.Code == 102 && message.Value1 != BaseModel.InvalidID && message.Value2 != BaseModel.InvalidID)
					{
						if (!objectsByLayer.ContainsKey(message.Value1))
						{
							String layerName = Document.GetObjectName(message.Value1);
							if (String.IsNullOrEmpty(layerName))
							{
								continue;
							}
							objectsByLayer.Add(message.Value1, new ObjectsByLayersInfo(layerName));
						}
						objectsByLayer[message.Value1].AddObject(message.Value2);
					}
				}
			}

			List<ObjectsByLayersInfo> result = new List<ObjectsByLayersInfo>();
			if (objectsByLayer.Count > 0)
			{
				result.AddRange(objectsByLayer.Values);
			}
			return result;
		}
	}

	public class DesignRuleCheckModel : BaseModel
	{
		public DesignRuleCheckModel(OccDocument doc)
			: base(doc)
		{
		}
	}

	/**
	 *	Class holding for a pad descriptor.
	 */
	public class DispensePadDescriptor
	{
		/// <summary>
		/// Every pad setting starts at zero or false, and Enabled stays false until it is set.
		/// </summary>
		public DispensePadDescriptor()
		{
		}

		public double MinimumSize
		{
			get
			{
				return myMinSize;
			}
			set
			{
				myMinSize = value;
			}
		}
		public int ToolID
		{
			get
			{
				return myToolId;
			}
			set
			{
				myToolId = value;
			}
		}
		public double DotDistance
		{
			get
			{
				return myDotDistance;
			}
			set
			{
				myDotDistance = value;
			}
		}
		public double GridAngle
		{
			get
			{
				return myGridAngle;
			}
			set
			{
				myGridAngle = value;
			}
		}
		public double Margin
		{
			get
			{
				return myMargin;
			}
			set
			{
				myMargin = value;
			}
		}
		public bool Enabled
		{
			get
			{
				return myEnabled;
			}
			set
			{
				myEnabled = value;
			}
		}

		private double myMinSize;
		private int myToolId;
		private double myDotDistance;
		private double myGridAngle;
		private double myMargin;
		private bool myEnabled;
	}

	/**
	 *	Dispenser container object.
	 */
	public class DispenseParameter
	{
		/// <summary>
		/// Defaults until set: null lists, zero tolerance, the zero value of FillingStrategyEnum,
		/// and all flags false, so IsInside starts as filling outside the geometry.
		/// </summary>
		public DispenseParameter()
		{
		}

		public IList<int> SourceObjectIDs
		{
			get
			{
				return mySourceObjectIDs;
			}
			set
			{
				mySourceObjectIDs = value;
			}
		}

		public IList<DispensePadDescriptor> Parameters
		{
			get
			{
				return myParameters;
			}
			set
			{
				myParameters = value;
			}
		}

		public double Tolerance
		{
			get
			{
				return myTolerance;
			}
			set
			{
				myTolerance = value;
			}
		}

		public FillingStrategyEnum Strategy
		{
			get
			{
				return myStrategy;
			}
			set
			{
				myStrategy = value;
			}
		}

		public bool IsInside
		{
			get
			{
				return myIsFillInside;
			}
			set
			{
				myIsFillInside = value;
			}
		}

		public bool IsRemoveExisting
		{
			get
			{
				return myIsRemoveExistingPath;
			}
			set
			{
				myIsRemoveExistingPath = value;
			}
		}

		public bool IsSmooth
		{
			get
			{
				return myIsSmooth;
			}
			set
			{
				myIsSmooth = value;
			}
		}

		private IList<int> mySourceObjectIDs;
		private IList<DispensePadDescriptor> myParameters;
		private double myTolerance;
		private FillingStrategyEnum myStrategy;
		private bool myIsFillInside; //!<  true: fill inside the geometry; false: fill outside of the geometry
		private bool myIsRemoveExistingPath;
		private bool myIsSmooth;
	}

	public class DispensingAlgo : ContourRoutingAlgo
	{
		public DispensingAlgo(OccDocument theDocument)
			: base(theDocument)
		{
		}
	}
}
