/*
 * Holds values meant for writing to the machine in an XML-serializable form: magazine tool names,
 * tool cycle counts, a checksum and the XY and Z jump speeds. Both constructors call initValues.
 * It resets everything to defaults and, when a controller with settings is present, copies the two
 * jump speeds from that controller. Each XxxSpecified property tells XmlSerializer whether to
 * write its member. The controller reference and the read flag are never written to XML.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GALDELIO.Pritalio.Machines.Machine
{
	public partial class DynamicSettingsToWriteToMachine
	{
		private PritalioController m_Pritalio;
		private bool m_HasSuccesfullyReadFromMachine;
		private int m_InternalChecksum;
		private List<string> m_ToolsInMagazine;
		private List<double> m_Tools_PresentCycles;
		private double m_JumpSpeedXY_mm_s;
		private double m_JumpSpeedZ_mm_s;

		[XmlIgnore]
		public PritalioController Pritalio
		{
			get { return m_Pritalio; }
			set 
			{
				m_Pritalio = value;
			}
		}

		[XmlIgnore]
		public bool HasSuccesfullyReadFromMachine
		{
			get { return m_HasSuccesfullyReadFromMachine; }
			set { m_HasSuccesfullyReadFromMachine = value; }
		}

		
        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and with no controller initValues
        /// falls back to defaults.
        /// </summary>
        public DynamicSettingsToWriteToMachine()
		{
			m_Pritalio = null;
			m_HasSuccesfullyReadFromMachine = false;

			initValues();
		}

		/// <summary>
		/// A null controller, or one whose PritalioSettings is null, also leads to default values.
		/// </summary>
		public DynamicSettingsToWriteToMachine(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;

			initValues();
		}

		public int InternalChecksum
		{
			get { return m_InternalChecksum; }
			set { m_InternalChecksum = value; }
		}
		
		[XmlIgnore]
		public bool ToolsInMagazineSpecified
		{
			get
			{
				// Null and empty lists both give false, so XmlSerializer leaves the element out.
				return m_ToolsInMagazine != null && m_ToolsInMagazine.Count > 0;
			}
			// The setter discards whatever XmlSerializer assigns, because the flag is always
			// derived from the list.
			set { }
		}

		public List<string> ToolsInMagazine
		{
			get { return m_ToolsInMagazine; }
			set { m_ToolsInMagazine = value; }
		}

		[XmlIgnore]
		public bool Tools_PresentCyclesSpecified
		{
			get
			{
				return m_Tools_PresentCycles != null && m_Tools_PresentCycles.Count > 0;
			}
			set { }
		}

		public List<double> Tools_PresentCycles
		{
			get { return m_Tools_PresentCycles; }
			set { m_Tools_PresentCycles = value; }
		}

		[XmlIgnore]
		public bool JumpSpeedXY_mm_sSpecified
		{
			// A zero or negative speed counts as unset, so 0 leaves the element out while 12.5
			// writes it.
			get { return m_JumpSpeedXY_mm_s > 0; }
			set {}
		}

		public double JumpSpeedXY_mm_s
		{
			get { return m_JumpSpeedXY_mm_s; }
			set { m_JumpSpeedXY_mm_s = value; }
		}

		[XmlIgnore]
		public bool JumpSpeedZ_mm_sSpecified
		{
			get { return m_JumpSpeedZ_mm_s > 0; }
			set { }
		}

		public double JumpSpeedZ_mm_s
		{
			get { return m_JumpSpeedZ_mm_s; }
			set { m_JumpSpeedZ_mm_s = value; }
		}

		#region init & read & set values

		private void initValues()
		{
			if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
			{				
					initValuesFromPritalio();			
			}
			else
			{
				initWithDefaultValues();
			}
		}
		
		/// <summary>
		/// The jump speeds come from the controller's settings; the magazine lists start empty.
		/// </summary>
		private void initValuesFromPritalio()
		{
			// Defaults are applied first so the lists and the checksum are reset before the speeds
			// are overwritten.
			initWithDefaultValues();
			m_JumpSpeedXY_mm_s = m_Pritalio.PritalioSettings.JumpSpeedXY_mm_s;
			m_JumpSpeedZ_mm_s = m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s;
		}

		/// <summary>
		/// Empty lists and unset (zero) speeds, which are not serialized.
		/// </summary>
		private void initWithDefaultValues()
		{
			m_InternalChecksum = 0;
			m_ToolsInMagazine = new List<string>();
			m_Tools_PresentCycles = new List<double>();
			m_JumpSpeedXY_mm_s = 0;
			m_JumpSpeedZ_mm_s = 0;
		}

		public Result SynchronizeValuesToMachine()
		{
			return Result.OK;
		}
        #endregion
	}
}
