using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.Core.OCC.Common
{
	/// <summary>The possible printer states.</summary>
	/// <remarks>
	/// The official Microsoft documentation (although it is for VB)
	/// can be found here: http://msdn.microsoft.com/en-us/library/11z1k283.aspx
	/// </remarks>
	[Flags]
	public enum PrinterStatus
	{
		/// <summary>The printer is ready.</summary>
		Ready = 0,

		/// <summary>The printer is paused.</summary>
		Paused = 0x00000001,

		/// <summary>The printer has an error.</summary>
		Error = 0x00000002,

		/// <summary>The printer is pending deletion.</summary>
		PendingDeletion = 0x00000004,

		/// <summary>Paper is jamming.</summary>
		PaperJam = 0x00000008,

		/// <summary>The printer is out of paper.</summary>
		PaperOut = 0x00000010,

		/// <summary>Manual feed.</summary>
		ManualFeed = 0x00000020,

		/// <summary>Paper problem.</summary>
		PaperProblem = 0x00000040,

		/// <summary>Printer is offline.</summary>
		Offline = 0x00000080,

		/// <summary>An IO device is active.</summary>
		IOActive = 0x00000100,

		/// <summary>The printer is busy.</summary>
		Busy = 0x00000200,

		/// <summary>The printer is printing.</summary>
		Printing = 0x00000400,

		/// <summary>The output bin is full.</summary>
		OutputBinFull = 0x00000800,

		/// <summary>Printer is not active.</summary>
		NotAvailable = 0x00001000,

		/// <summary>Printer is waiting.</summary>
		Waiting = 0x00002000,

		/// <summary>Printer is processing.</summary>
		Processing = 0x00004000,

		/// <summary>The printer is initializing.</summary>
		Initializing = 0x00008000,

		/// <summary>The printer is warming up.</summary>
		WarmingUp = 0x00010000,

		/// <summary>Printer toner is low.</summary>
		TonerLow = 0x00020000,

		/// <summary>No toner</summary>
		NoToner = 0x00040000,

		/// <summary>Page punt.</summary>
		PagePunt = 0x00080000,

		/// <summary>User intervention required.</summary>
		UserIntervention = 0x00100000,

		/// <summary>Out of memory.</summary>
		OutOfMemory = 0x00200000,

		/// <summary>The printer door is open.</summary>
		DoorOpen = 0x00400000,

		/// <summary>Server unknown.</summary>
		ServerUnknown = 0x00800000,

		/// <summary>Power save mode.</summary>
		PowerSave = 0x01000000,
	}

	/// <summary>The possible types of imports.</summary>
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum ImportMode
	{
		/// <summary>Imports 2d toolpath imported only as edges.</summary>
		[Description("IT_IMPORT_TOOL_PATH_ONLY_EDGES_MERGE")]
		ToolpathOnlyEdgesWithMerge = 5,

		/// <summary>Imports 2d toolpath imported only as edges.</summary>
		[Description("IT_IMPORT_TOOL_PATH_ONLY_EDGES_NO_MERGE")]
		ToolpathOnlyEdgesNoMerge = 4,

		/// <summary>Imports 2d toolpath as planar faces.</summary>
		[Description("IT_IMPORT_TOOL_PATH_MERGE")]
		ToolpathWithMerge = 3,

		/// <summary>Imports 2d toolpath as planar edges.</summary>
		[Description("IT_IMPORT_TOOL_PATH_NO_MERGE")]
		ToolpathNoMerge = 2,

		/// <summary>Imports a dxf file as a face collection.</summary>
		[Description("IT_IMPORT_FACE_COLLECTION")]
		FaceCollection = 1,

		/// <summary>Automatic detection.</summary>
		[Description("IT_IMPORT_AUTO_DETECT")]
		AutoDetect = 0,

		/// <summary>Imports a 3D file as toolpaths only.</summary>
		[Description("IT_IMPORT_TOOL_PATH_ONLY")]
		ToolpathOnly = ToolpathOnlyEdgesWithMerge,

		/// <summary>Imports a 3D file as solids with their faces.</summary>
		[Description("IT_IMPORT_SOLID")]
		Solid = 6,

		/// <summary>Imports a 3D file as solids without their faces.</summary>
		[Description("IT_IMPORT_SOLID_IGNORE_FACES")]
		SolidIgnoreFaces = 7,

		/// <summary>Imports a 3D file without its faces.</summary>
		[Description("IT_IMPORT_IGNORE_FACES")]
		IgnoreFaces = 8
	}

	/// <summary>File formats supported for import.</summary>
	public enum ImportType
	{
		/// <summary>A 3D file.</summary>
		STEP = 0,

		/// <summary>An IGES file.</summary>
		IGES = 1,

		/// <summary>A DXF file.</summary>
		DXF = 2,

		/// <summary>3D Brep file.</summary>
		BREP = 3,

		// Names under which the 3D import (025) names the same formats.
		Step = STEP,
		Iges = IGES,
		Brep = BREP
	}

	/// <summary>The type of imported object.</summary>
	public enum ImportObject
	{
		/// <summary>A toolpath.</summary>
		ToolPath = 0,

		/// <summary>A 3d solid model.</summary>
		SolidShape = 1,

		/// <summary>An unknown type.</summary>
		Unknown = 2
	}

	/// <summary>The type of 2d toolpath elements.</summary>
	public enum Toolpath2DElementType
	{
		/// <summary>An arc.</summary>
		TypeArc = 0,

		/// <summary>A line segment.</summary>
		TypeSegment = 1,

		/// <summary>A point.</summary>
		TypePoint = 2,

		/// <summary>A ramp.</summary>
		TypeRamp = 3,

		/// <summary>A jump.</summary>
		TypeJump = 4,

		/// <summary>Unknown.</summary>
		TypeUnknown = 5,
		// Names under which the 2D base UI layer (029) names the element types; Bore had no value.
		Line = TypeSegment,
		Point = TypePoint,
		Circle = TypeArc,
		Bore = TypeUnknown + 1,
		// Names under which the product machine logic (034) names the moves without cutting.
		MOVETOPROCESSPOS = TypeJump,
		ZPOSITION = TypeRamp,

		// Names that the product UI layer (034) uses.
		Arc = TypeArc,
		LineCircle = Bore + 1,
		PointMat = Bore + 2
	}

	/// <summary>The types of Brep.</summary>
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum BRepType
	{
		/// <summary>An empty Brep.</summary>
		[Description("PR_BREP_TYPE_INDEFINITE")]
		Indefinite = 0,

		/// <summary>A combined solid.</summary>
		[Description("PR_BREP_TYPE_COMBINEDSOLID")]
		CombinedSolid = 2,

		/// <summary>A conductor Brep.</summary>
		[Description("PR_BREP_TYPE_CONDUCTOR")]
		Conductor = 3,

		/// <summary>The support Brep.</summary>
		[Description("PR_BREP_TYPE_SUPPORT")]
		Support = 4,

		/// <summary>The fixture Brep.</summary>
		[Description("PR_BREP_TYPE_FIXTURE")]
		Fixture = 5,

		/// <summary>The shuttle Brep.</summary>
		[Description("PR_BREP_TYPE_SHUTTLE")]
		Shuttle = 6,

		/// <summary>The axis Brep.</summary>
		[Description("PR_BREP_TYPE_AXIS")]
		Axis = 7,

		/// <summary>The edges Brep.</summary>
		[Description("PR_BREP_TYPE_EDGES")]
		Edges = 1,

		/// <summary>A 3D object.</summary>
		[Description("PR_BREP_TYPE_3DOBJ")]
		BR_3DOBJ = 8,
		// A BRep added to the board that cannot be transformed (029 popup).
		Additional = BR_3DOBJ + 1,
		// A vertex B-Rep, which the 029 transform filter leaves out.
		Vertex,
		// A face B-Rep that the product UI layer (034) colours as material; no B-Rep of this build has it.
		Face,


		// The B-Rep of a layer that pocketing takes its source from.
		Layer,
		// A planar face bounded by curves, which 2.5D milling treats apart from straight-edged faces.
		CurvedPlanarFace
	}

	/// <summary>The 2D curves types.</summary>
	public enum Curve2DType
	{
		/// <summary>Indefinite curve.</summary>
		Indefinite = 0,

		/// <summary>An arc.</summary>
		Arc = 1,

		/// <summary>A segment.</summary>
		Segment = 2,

		/// <summary>A point.</summary>
		Point = 3
	}

	/// <summary>Type of 2.5D geometry.</summary>
	public enum Geom25Type
	{
		/// <summary>Unknown.</summary>
		Unknown = 0,

		/// <summary>A cavity.</summary>
		Cavity = 1,

		/// <summary>An emptiness.</summary>
		Emptiness = 2,

		/// <summary>Material.</summary>
		Material = 3,

		/// <summary>Rest material.</summary>
		RestMaterial = 4,

		/// <summary>A 3D curve.</summary>
		CURVE_3D = 5,

		/// <summary>A pattern (step and repeat).</summary>
		Pattern = 6
	}

	/// <summary>Drive callback type.</summary>
	/// <remarks>
	///http://msdn.microsoft.com/en-us/library/chburxdw(v=VS.110).aspx
	/// </remarks>
	/// <param name="data"> The callback data. </param>
	public delegate void CallbackHandler(int data);

	/// <summary>Drive callback message type.</summary>
	/// <remarks>
	///http://msdn.microsoft.com/en-us/library/chburxdw(v=VS.110).aspx
	/// </remarks>
	/// <param name="data"> The message data. </param>
	public unsafe delegate void CallbackMessageDriverHandler(short* data);
}
