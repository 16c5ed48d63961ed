/*
 * Holds the options for building a calibration data file: input and output paths, how measured
 * correction vectors are treated (mirroring, unrotating, scaling by a factor), whether they are
 * added to the current calibration, and which calibration mode applies. Each property is a plain
 * pass-through to its private field, and the constructor fills in every default.
 */
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO;

using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using Laser;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	#region CreateCalibrationDataFile

    #region CreateCalibrationDataParameter

	public class CreateCalibrationDataParameters
	{
        public enum CalibrationSpecialType
		{
			Normal = 0,			//the grid yield from measurement is the actual calibration grid
            Adjusted = 1,       //measured grid is converted to the real grid which the user specified
            GMReference = 2		//measured grid is first grid that user want to make calibration from user also have to manualy modify the grid that has stored in source
		}

	    #region Fields

		/// <summary>
		/// The category names begin with "(1)" and "(2)" so a Windows Forms PropertyGrid, which
		/// sorts categories by name, shows the input group before the output group; the Editor
		/// attribute gives the path a file-name chooser.
		/// </summary>
		[CategoryAttribute("(1) Input File"), Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string InputFileName
		{
			get { return m_InputFileName; }
			set { m_InputFileName = value; }
		}
		[Description("Mirror each correction vector in its origin. (Multiply vecotr with -1)")]
		public bool DoMirroring
		{
			get { return m_DoMirroring; }
			set { m_DoMirroring = value; }
		}
		/// <summary>
		/// Properties that carry no Category attribute fall into the grid's default group.
		/// </summary>
		public bool AddToCurrentCalibration
		{
			get { return m_AddToCurrentCalibration; }	set { m_AddToCurrentCalibration = value; }
		}
		public Point2D MeasurementOrigin
		{
			get { return m_MeasurementOrigin; }	set { m_MeasurementOrigin = value; }
		}
		public Point2D LowerLeftPointCoordinates
		{
			get { return m_LowerLeftPointCoordinates; }	set { m_LowerLeftPointCoordinates = value; }
		}
		public bool UnrotateGrid
		{
			get { return m_UnrotateGrid; }	set { m_UnrotateGrid = value; }
		}
		[CategoryAttribute("(2) Output File"), Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string OutputFileName
		{
			get { return m_OutputFileName; }
			set { m_OutputFileName = value; }
		}
		public CalibrationSpecialType CalibrationMode
		{
			get { return m_CalibrationMode; }	set { m_CalibrationMode = value; }
		}
		public bool StorePreviousCalibration
		{
			get { return m_StorePreviousCalibration; }	set { m_StorePreviousCalibration = value; }
		}
		/// <summary>
		/// No setter validates its value, so a zero, negative or null value is stored unchanged and
		/// reaches whatever code later reads it.
		/// </summary>
		public double Factor
		{
			get { return m_Factor; }	set { m_Factor = value; }
		}
		private string m_InputFileName;
		private bool m_DoMirroring;

		private bool m_AddToCurrentCalibration;

        private Point2D m_MeasurementOrigin;
		private Point2D m_LowerLeftPointCoordinates;
		private bool m_UnrotateGrid;
		private string m_OutputFileName;
		private CalibrationSpecialType m_CalibrationMode;

		private bool m_StorePreviousCalibration;

		private double m_Factor;
		#endregion


		/// <summary>
		/// File names start as empty strings rather than null, so their getters return "" until a
		/// caller assigns something else.
		/// </summary>
		public CreateCalibrationDataParameters()
		{
			m_InputFileName = "";
			// Mirroring, adding to the current calibration and storing the previous calibration
			// are on by default, while unrotating stays off.
			m_DoMirroring = true;
	
			m_AddToCurrentCalibration = true;
			m_MeasurementOrigin = new Point2D(-1,-1);
			m_LowerLeftPointCoordinates = new Point2D(-1,-1);
			m_UnrotateGrid = false;
			m_OutputFileName = "";
			m_CalibrationMode = CalibrationSpecialType.Normal;
			m_StorePreviousCalibration = true;
			// A factor of 1.0 is the default; the constructor also sets the mode to Normal.
			m_Factor = 1.0;
		}
	}
	#endregion

	#endregion
}
