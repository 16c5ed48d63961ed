using System;
using System.Windows.Forms;
using System.Data;

using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// List ToolMaterialMachine accesses a single Tool of a "Tool Library" and displays it in the List View Control.
	/// </summary>
	internal class ToolMaterialMachine : ListViewItem
	{
		private string					m_ToolName;
		private string					m_Material;
		private string					m_SpindleType;
		private ToolParameters			m_ToolParameters;
		private System.Data.DataRow		m_DataRow;
		/// <summary>
		/// Only ValidTool is written back to the row; name, material and spindle type change only
		/// in memory.
		/// </summary>
		private bool					m_IsValidTool;

		/// <summary>
		/// Get/Set the Data Row in relation to WorkringTable.
		/// </summary>
		public DataRow Data
		{
			get { return m_DataRow; }
			// Replacing the row redirects later IsValidTool writes, but ToolParameters still
			// writes to the row it was built with.
			set { m_DataRow = value; }
		}
		/// <summary>
		/// Set/Get the Tool Validity.
		/// </summary>
		public bool IsValidTool
		{
			get { return m_IsValidTool; }
			set
			{
				// Setting validity does not change the Checked state; callers must keep the check
				// box and this flag in step.
				m_DataRow["ValidTool"] = value;
				m_IsValidTool = value;
			}
		}
		/// <summary>
		/// Get the Tool-Parameter.
		/// </summary>
		public ToolParameters ToolParameters
		{
			get { return m_ToolParameters; }
		}
		/// <summary>
		/// Standard Constructor.
		/// </summary>
		public ToolMaterialMachine(string				theToolName,
								   string				theMaterial,
								   string				theSpindleType,
								   ToolParameters		theToolParameters,
								   bool					theValidTool,
								   System.Data.DataRow	theDataRow)
				  : base(theToolName)
		{
			m_ToolName			= theToolName;
			m_Material			= theMaterial;
			m_SpindleType		= theSpindleType;
			m_ToolParameters	= theToolParameters;
			m_IsValidTool		= theValidTool;
			// Set to Checked if this is a valid Tool
			this.Checked		= m_IsValidTool;
			m_DataRow			= theDataRow;
		}
		/// <summary>
		/// Get/Set the Tool Name
		/// </summary>
		public string ToolName
		{
			get { return m_ToolName; }
			set { m_ToolName = value; }
		}
		/// <summary>
		/// Get/Set the Spindle Type
		/// </summary>
		public string SpindleType
		{
			get { return m_SpindleType; }
			set { m_SpindleType = value; }
		}
		/// <summary>
		/// Get/Set the Material.
		/// </summary>
		public string Material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}
	}
}
