using System.Data;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Summary description for ToolParameters.
	/// </summary>
	internal class ToolParameters
	{
		/// <summary>
		/// Every setter writes this row before its own field, so a setter fails when the row is
		/// null and then the field keeps its old value.
		/// </summary>
		private System.Data.DataRow	m_DataRow;

		// Machining Parameters
		private double	m_FeedSpeed_mm_s;
		private double	m_HeadDownTime_ms;
		private double	m_RotationSpeed_rpm;
		private double	m_MaxLifeCycle_mm;

		// Z-Parameters (2.5D)
		private double	m_Max_Penetration_depth_2_5D_mm;
		private double	m_Z_Speed_mm_s;

		// Z-Parameters (3D)
		private double	m_Z_Penetration_Offset_mm;

		/// <summary>
		/// Set/Get the Feed Speed in mm/s.
		/// </summary>
		public double FeedSpeed_mm_s
		{
			get { return m_FeedSpeed_mm_s; }
			set
			{
				// The column name must match the database schema exactly; the cached field is
				// updated only after the row write succeeds.
				m_DataRow["FeedSpeed_mm_s"] = value;
				m_FeedSpeed_mm_s = value;
			}
		}
		/// <summary>
		/// Set/Get the Head Down Time in ms.
		/// </summary>
		public double HeadDownTime_ms
		{
			get { return m_HeadDownTime_ms; }
			set
			{
				m_DataRow["HeadDownTime_ms"] = value;
				m_HeadDownTime_ms = value;
			}
		}
		/// <summary>
		/// Set/Get the Rotation Speed in rpm.
		/// </summary>
		public double RotationSpeed_rpm
		{
			get { return m_RotationSpeed_rpm; }
			set
			{
				m_DataRow["RotationSpeed_rpm"] = value;
				m_RotationSpeed_rpm = value;
			}
		}
		/// <summary>
		/// Set/Get the Maximum Life Cycle in mm.
		/// </summary>
		public double MaxLifeCycle_mm
		{
			get { return m_MaxLifeCycle_mm; }
			set
			{
				m_DataRow["MaxLifeCycle_mm"] = value;
				m_MaxLifeCycle_mm = value;
			}
		}
		/// <summary>
		/// Set/Get the Maximum Penetration Depth 2.5D in mm.
		/// </summary>
		public double Max_Penetration_depth_2_5D_mm
		{
			get { return m_Max_Penetration_depth_2_5D_mm; }
			set
			{
				m_DataRow["Max_Penetration_depth_2_5D_mm"] = value;
				m_Max_Penetration_depth_2_5D_mm = value;
			}
		}
		/// <summary>
		/// Set/Get the Z Speed in mm/s.
		/// </summary>
		public double Z_Speed_mm_s
		{ 
			get { return m_Z_Speed_mm_s; }
			set 
			{
				m_DataRow["Z_Speed_mm_s"] = value;
				m_Z_Speed_mm_s = value;
			}
		}
		/// <summary>
		/// Set/Get the Z Penetration Offset in mm.
		/// </summary>
		public double Z_Penetration_Offset_mm
		{ 
			get { return m_Z_Penetration_Offset_mm; }
			set
			{
				m_DataRow["Z_Penetration_Offset_mm"] = value;
				m_Z_Penetration_Offset_mm = value;
			}
		}

		/// <summary>
		/// The Standard Constructor for the Tool Parameters
		/// </summary>
		/// <param name="theFeedSpeed_mm_s">Feed Speed in mm/s.</param>
		/// <param name="theHeadDownTime_ms">Head Down Time in ms.</param>
		/// <param name="theRotationSpeed_rpm">Rotation Speed in rpm.</param>
		/// <param name="theMaxLifeCycle_mm">Maximum Life Cycle in mm.</param>
		/// <param name="theMax_Penetration_depth_2_5D_mm">Maximum Penetration Depth 2.5D in mm.</param>
		/// <param name="theZ_Speed_m_s">Z Speed in mm/s.</param>
		/// <param name="theZ_Penetration_Offset_mm">Z Penetration Offset in mm.</param>
		/// <param name="theDataRow">Reference to the Database Row.</param>
		public ToolParameters(double theFeedSpeed_mm_s,
							  double theHeadDownTime_ms,
							  double theRotationSpeed_rpm,
							  double theMaxLifeCycle_mm,
							  double theMax_Penetration_depth_2_5D_mm,
							  double theZ_Speed_m_s,
							  double theZ_Penetration_Offset_mm,
							  System.Data.DataRow theDataRow)
		{
			// The constructor only caches values and never writes to the row, so field and row
			// agree only if the caller passes the row's own values.
			m_FeedSpeed_mm_s					= theFeedSpeed_mm_s;
			m_HeadDownTime_ms					= theHeadDownTime_ms;
			m_RotationSpeed_rpm					= theRotationSpeed_rpm;
			m_MaxLifeCycle_mm					= theMaxLifeCycle_mm;
			m_Max_Penetration_depth_2_5D_mm		= theMax_Penetration_depth_2_5D_mm;
			// The parameter name says m/s, but the value is stored unchanged as mm/s, so callers
			// must pass mm/s.
			m_Z_Speed_mm_s						= theZ_Speed_m_s;
			m_Z_Penetration_Offset_mm			= theZ_Penetration_Offset_mm;
			// The row is held by reference, so setter writes land in the caller's table and are
			// not saved to the database until that table is updated.
			m_DataRow							= theDataRow;
		}
	}
}
