#region Imports

using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.CPro2DBase.Machines.Enumerations;

#endregion Imports

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
	///<summary>
	/// camera parameter types
	///</summary>
	public class CameraParameterSetNameSpecification: EventArgs
	{
		private CameraParameterSetTypes m_Type;
		private string m_NameSuffix;

		///<summary>
		/// gets the prefix for the parameter sets by its type
		///</summary>
		///<param name="theType"></param>
		///<returns></returns>
		public static string GetParameterSetPrefix(CameraParameterSetTypes theType)
		{
			// The prefixes are joined with a suffix to form stored set names; unknown types yield
			// an empty prefix.
			switch (theType)
			{
				case CameraParameterSetTypes.FiducialSearch:
					return "drillHole_";
				case CameraParameterSetTypes.LineFinder:
					return "millingLineWidth_";
				case CameraParameterSetTypes.ToolHolderRecognition:
					return "toolHolderRecognition_";
				case CameraParameterSetTypes.Standard:
					// Standard has no trailing underscore; its prefix is the whole name.
					return "default";
				default :					
					return string.Empty;		
			}
		}

		/// <summary>
		/// the type
		/// </summary>
		public CameraParameterSetTypes Type 
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		/// <summary>
		/// the name suffix
		/// </summary>
		public string NameSuffix 
		{
			get
			{
				return m_NameSuffix;
			}
			set
			{
				m_NameSuffix = value;
			}
		}

		/// <summary>
		/// camera parameterSetName specification constructor.
		/// </summary>
		/// <param name="theType">parameterSet type</param>
		/// <param name="theSuffix">parameterSet name suffix</param>
		public CameraParameterSetNameSpecification(CameraParameterSetTypes theType, string theSuffix)
		{
			m_NameSuffix = theSuffix;
			m_Type = theType;
		}

		/// <summary>
		/// the standard name for fiducial search parameterset.
		/// </summary>
		public static string DefaultFiducialSearchParameterSet
		{
			get
			{
				// Gives "drillHole_default"; the other defaults follow the same prefix plus
				// "default" rule.
				return GetParameterSetPrefix(CameraParameterSetTypes.FiducialSearch).ToString() + "default";
			}
		}
		/// <summary>
		/// the standard name for linefinder parameterset.
		/// </summary>
		public static string DefaultLineFinderParameterSet
		{
			get
			{
				return GetParameterSetPrefix(CameraParameterSetTypes.LineFinder).ToString() + "default";
			}
		}
		/// <summary>
		/// the standard name for tool holder parameterset.
		/// </summary>
		public static string DefaultToolHolderParameterSet
		{
			get
			{
				return GetParameterSetPrefix(CameraParameterSetTypes.ToolHolderRecognition).ToString() + "default";
			}
		}

		//****************************STATIC****************************

		/// <summary>
		/// returns the standard name for specified parameterset type. returns "default", if specified type is unknown.
		/// </summary>
		/// <summary>
		/// The standard name for the host's parameterset type; no host has names of its own.
		/// </summary>
		internal static string GetDefaultName(CameraParameterSetTypes theCameraParameterSetTypes, HostApplication theHost)
		{
			return GetDefaultName(theCameraParameterSetTypes);
		}

		internal static string GetDefaultName(CameraParameterSetTypes theCameraParameterSetTypes)
		{
			// Unknown types fall back to "default", the same as Standard, never to an empty name.
			switch (theCameraParameterSetTypes)
			{
				case CameraParameterSetTypes.FiducialSearch:
					return DefaultFiducialSearchParameterSet;
				case CameraParameterSetTypes.LineFinder:
					return DefaultLineFinderParameterSet;
				case CameraParameterSetTypes.ToolHolderRecognition:
					return DefaultToolHolderParameterSet;
				case CameraParameterSetTypes.Standard:
					return "default";
				default :					
					return "default";		
			}
		}
	}
}
