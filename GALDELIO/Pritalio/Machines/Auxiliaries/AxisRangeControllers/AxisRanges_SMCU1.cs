using System;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
	/// <summary>This class is of type AxisRanges and represents the axis ranges for the SMCU1 machines.
	/// </summary>
	public class AxisRanges_SMCU1 : AxisRanges
	{
		/// <summary>Format of the command that forwards the soft frame to the controller.</summary>
		private const string SoftFrameCommandFormat = "SOFT_FRAME_COMMAND {0} {1} {2} {3}";

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the AxisRanges_SMCU1 class
		/// </summary>
		/// <param name="thePritalio">The pritalio</param>
		public AxisRanges_SMCU1(PritalioController thePritalio)
			: base(thePritalio)
		{ }

		#endregion Constructor

		#region Methods

		/// <summary>Measures the X axis, synchronizes the machine and reads the hard clip limits.</summary>
		/// <param name="thePoint">Receives the hard clip limits in mm.</param>
		/// <returns>The result of the operation.</returns>
		public override Result GetHardClipLimits(ref Point3D thePoint)
		{
			if (m_Pritalio == null || !m_Pritalio.IsConnected)
				return Result.MachineNotReady;

			PritalioController pritalio = m_Pritalio;
			SettingsManagement.Settings settings = pritalio.PritalioSettings;
			if (settings == null || settings.ScaledResolution_mm == null)
				return Result.MachineNotReady;

			Point3D resolution = settings.ScaledResolution_mm;
			// A zero or negative resolution would yield zero or negative limits, so it is rejected
			// up front.
			if (resolution.X <= 0d || resolution.Y <= 0d)
				return Result.MachineNotReady;

			double softMin = 0d;
			double softMax = 0d;
			double hardMin = 0d;
			double hardMax = 0d;

			GALDELIOMotionIO motionIO = m_Pritalio.MotionIO;
			Result result = motionIO.MoveMeasureAxisMotionRange(AxisID.X, MotionIOConstants.MeasureTypes.Normal);
			if (result != Result.OK)
				return result;

			// Measuring must finish and the machine must be synchronized before the limits are
			// read, or the read may return values from before the measurement.
			Result syncResult = m_Pritalio.SynchronizeMachine(600000, 600000);
			if (syncResult != Result.OK)
				return syncResult;

			// Only the hard maximum is used; the soft limits and the hard minimum are read but
			// discarded.
			result = motionIO.GetAxisLimits(AxisID.X, ref softMin, ref softMax, ref hardMin, ref hardMax);
			if (result != Result.OK)
				return result;

			// The caller's point is replaced only once the X limits were read; if the Y read then
			// fails, the point keeps the new X value and a Y of zero.
			thePoint = new Point3D(0d, 0d, 0d);
			// Controller counts are turned into mm, for example 40000 counts times 0.005 mm per
			// count gives 200 mm.
			thePoint.X = hardMax * resolution.X;

			// Y is not measured here, so its limits are whatever the controller already holds.
			result = motionIO.GetAxisLimits(AxisID.Y, ref softMin, ref softMax, ref hardMin, ref hardMax);
			if (result != Result.OK)
				return result;

			thePoint.Y = hardMax * resolution.Y;
			return Result.OK;
		}

		/// <summary>Determines whether the measuring of the range is possible.</summary>
		/// <returns>Always true.</returns>
		public override bool IsMeasuringRangePossible()
		{
			return true;
		}

		/// <summary>Controls the soft frame of an axis; not supported by this machine.</summary>
		/// <param name="theAxis">The axis.</param>
		/// <param name="theIsOff">Whether the soft frame is switched off.</param>
		/// <returns>Always the not supported result.</returns>
		public override Result ControlSoftFrame(AxisID theAxis, bool theIsOff)
		{
			return Result.NotSupported;
		}

		/// <summary>Sets the Z limit switch; not supported by this machine.</summary>
		/// <param name="theState">The switch state.</param>
		/// <returns>Always the not supported result.</returns>
		public override Result SetZLimitSwitch(SwitchState theState)
		{
			return Result.NotSupported;
		}

		/// <summary>Sends the soft frame of the settings to the controller.</summary>
		/// <param name="theSettings">The settings.</param>
		/// <returns>The result of the operation.</returns>
		public override Result ForwardSoftFrame(SettingsManagement.Settings theSettings)
		{
			// A soft frame is rejected whenever the Z axis is moveable.
			if (m_Pritalio.ZAxis.IsMoveableAxis)
				return Result.SoftFrameNotSupported;

			if (theSettings == null || theSettings.ScaledResolution_mm == null)
				return Result.InvalidParameter;

			Point3D resolution = theSettings.ScaledResolution_mm;
			// Guards the divisions below against a resolution of zero or near zero.
			if (Math.Abs(resolution.X) < 1e-06 || Math.Abs(resolution.Y) < 1e-06)
				return Result.InvalidParameter;

			var softFrame = theSettings.Dimensions.SoftFrame_mm;
			// The int cast truncates toward zero, for example 100.0075 / 0.005 = 20001.5 is sent
			// as 20001.
			string command = string.Format(SoftFrameCommandFormat,
				(int)(softFrame.XMin / resolution.X),
				(int)(softFrame.YMin / resolution.Y),
				(int)(softFrame.XMax / resolution.X),
				(int)(softFrame.YMax / resolution.Y));

			return m_Pritalio.SendCommandString(command);
		}

		#endregion Methods
	}
}
