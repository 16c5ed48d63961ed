/*
 * Implements the laser contract on top of the general client device control, giving every laser
 * query and command one uniform entry point that, as written here, reports the function as not
 * available. Each method follows the same path: it fills any out values with fixed defaults, calls
 * Begin on UtilityLastMethod with its own name, takes FUNCTION_NOT_AVAILABLE as the result, passes
 * that result to End and returns it. If anything in that path throws, the method shows the
 * exception in a modal message box and returns FUNCTION_EXCEPTION_OCCURED instead. All the public
 * laser methods are virtual, so a derived laser class overrides the ones its hardware supports and
 * inherits this behaviour for the rest. The constructor stores the name of the assembly that
 * created the object in the shared client settings.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.ClientDevice;
using System.Reflection;
using LaserModeType = GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserModeType;
using LaserOperatingMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserOperatingMode;
using LaserPulseMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserPulseMode;
using LaserTemperatureType = GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserTemperatureType;

namespace GALDELIO.Core.Client.ClientDeviceLaser
{
	/// <summary>
	/// Combines the base device behaviour with ILaser. Every ILaser member here reports its outcome
	/// as a Result rather than letting an exception escape, so callers inspect the return value to
	/// learn whether a call took effect.
	/// </summary>
	public class ClientDeviceLaserControl : ClientDeviceControl, ILaser
	{
		#region Methods 

		// Public Methods 

		public ClientDeviceLaserControl()
		{
			string Name;
			// GetCallingAssembly returns the assembly of the method that invoked this constructor.
			// When a derived class's constructor chains here, that is the derived class's
			// assembly; otherwise it is the code that wrote new. Only the simple name is kept,
			// without version or culture.
			Name = Assembly.GetCallingAssembly().GetName().Name;
			// Done in the constructor so the name is in ClientSettings before any other method on
			// the instance runs.
			this.SetCallingAssemblyName(Name);
		}

		/// <summary>
		/// Reading the current yields 0.0 together with FUNCTION_NOT_AVAILABLE. Callers should test
		/// the Result before using theCurrent, because 0.0 is also what the exception path leaves
		/// behind.
		/// </summary>
		public virtual Result GetCurrent(out double theCurrent)
		{
			// C# requires an out parameter to be assigned on every path, including the catch
			// branch, so the default is written before the try rather than inside it.
			theCurrent = 0.0;
			try
			{
				// Begin receives the method's name as a literal string. An override has to pass a
				// matching name here so that the record names the call that was actually made.
				this.UtilityLastMethod.Begin("GetCurrent");
				// The result is a fixed value and is not read from any device, so this class
				// answers the same way whatever state the hardware is in.
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				// End receives the same value that is returned, so the recorded outcome and the
				// caller's outcome agree. If Begin itself throws, End is skipped and control goes
				// straight to the catch.
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				// Builds a text made of "Source:", then the exception source and its stack trace
				// on indented lines, a blank line, then "Reason:" and the message. string.Concat
				// treats a null element, such as a missing Source or StackTrace, as empty, so the
				// text is still built.
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				// MessageBox.Show is modal: the calling thread waits until the user presses OK,
				// and only then is the Result returned. An exception here therefore pauses
				// whatever loop made the call.
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// The exception is not rethrown after it is displayed; callers learn of it only
				// through this Result value.
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Same pattern as GetCurrent: thePulseLevel is 0.0 on both the not-available outcome and
		/// the exception outcome.
		/// </summary>
		public virtual Result GetFirstPulseLevel(out double thePulseLevel)
		{
			thePulseLevel = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetFirstPulseLevel");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetFirstPulseRamp(out double thePulseRamp)
		{
			thePulseRamp = 0.0;
			try
			{
				// Each Begin call names its own method, so the record keeps calls apart even where
				// names are close, such as GetFirstPulseRamp and GetFirstPulseLevel.
				this.UtilityLastMethod.Begin("GetFirstPulseRamp");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// theDuration keeps 0.0 on every outcome. An override that reports a real duration must
		/// still assign it before any early return, because of the out rule.
		/// </summary>
		public virtual Result GetFirstPulseSuppression(out double theDuration)
		{
			theDuration = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetFirstPulseSuppression");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetFrequency(out double theFrequency)
		{
			theFrequency = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetFrequency");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetGateState(out LaserGateState theState)
		{
			// The gate reads CLOSE by default, so a caller that ignores the Result sees the closed
			// value rather than an unset one.
			theState = LaserGateState.CLOSE;
			try
			{
				this.UtilityLastMethod.Begin("GetGateState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetLaserPointerState(out LaserPointerState theState)
		{
			// The pointer state defaults to OFF, so a caller that ignores the Result sees the
			// inactive value, in line with the closed defaults of the gate and shutter.
			theState = LaserPointerState.OFF;
			try
			{
				this.UtilityLastMethod.Begin("GetLaserPointerState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetLaserType(out LaserType theType, out LaserSubType theSubType)
		{
			// Both out values are assigned before the try, so either return path leaves the type
			// and subtype set to these fixed defaults.
			theType = LaserType.GALDELIO_SLDP10;
			theSubType = LaserSubType.SLDP10_DSL;
			try
			{
				this.UtilityLastMethod.Begin("GetLaserType");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// The limit getters for current, frequency and power, each as a max and a min, share this
		/// body. All of them report 0.0 for both bounds, so a caller range-checking against them
		/// sees a zero-width range unless it tests the Result first.
		/// </summary>
		public virtual Result GetMaxCurrent(out double theCurrent)
		{
			theCurrent = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMaxCurrent");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetMaxFrequency(out double theFrequency)
		{
			theFrequency = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMaxFrequency");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetMaxPower(out double thePower)
		{
			thePower = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMaxPower");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetMinCurrent(out double theCurrent)
		{
			theCurrent = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMinCurrent");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetMinFrequency(out double theFrequency)
		{
			theFrequency = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMinFrequency");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetMinPower(out double thePower)
		{
			thePower = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetMinPower");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// theType selects which kind of operating mode is asked for. The body does not branch on
		/// it, so LOCAL and mode ID 0 come back for every type.
		/// </summary>
		public virtual Result GetOperatingMode(LaserModeType theType, out LaserOperatingMode theMode, out int theModeID)
		{
			theMode = LaserOperatingMode.LOCAL;
			theModeID = 0;
			try
			{
				this.UtilityLastMethod.Begin("GetOperatingMode");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// For example, a caller that receives FUNCTION_NOT_AVAILABLE should not read thePower of
		/// 0.0 as a measured zero output. Only the Result tells that case apart from a real
		/// reading.
		/// </summary>
		public virtual Result GetPower(out double thePower)
		{
			thePower = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetPower");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetPulseMode(out LaserPulseMode theMode)
		{
			// CW is the pulse mode written to the out value on both return paths.
			theMode = LaserPulseMode.CW;
			try
			{
				this.UtilityLastMethod.Begin("GetPulseMode");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetShutterState(out LaserShutterState theState)
		{
			// The shutter defaults to CLOSE, matching the gate default.
			theState = LaserShutterState.CLOSE;
			try
			{
				this.UtilityLastMethod.Begin("GetShutterState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetStandbyState(out LaserStandbyState theState)
		{
			// Standby defaults to OFF on both return paths.
			theState = LaserStandbyState.OFF;
			try
			{
				this.UtilityLastMethod.Begin("GetStandbyState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result GetTemperature(LaserTemperatureType theType, out double theTemperature_C)
		{
			theType = LaserTemperatureType.GENERAL;
			// The temperature out value is 0.0 on both outcomes, whichever temperature type is
			// requested.
			theTemperature_C = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetTemperature");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Current and frequency come back from one call. This method does not call GetCurrent or
		/// GetFrequency, so overriding those two leaves its answer unchanged.
		/// </summary>
		public virtual Result GetToolParameters(out double theCurrent, out double theFrequency)
		{
			theCurrent = 0.0;
			theFrequency = 0.0;
			try
			{
				this.UtilityLastMethod.Begin("GetToolParameters");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Setters take a VerifyState alongside the value. The body branches on neither argument,
		/// so every value, including NaN or a negative number, gives FUNCTION_NOT_AVAILABLE, and
		/// nothing is sent to the device from this class.
		/// </summary>
		public virtual Result SetCurrent(double theCurrent, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetCurrent");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetFirstPulseLevel(double thePulseLevel, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetFirstPulseLevel");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetFirstPulseRamp(double thePulseRamp, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetFirstPulseRamp");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetFirstPulseSuppression(double theDuration, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetFirstPulseSuppression");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// No comparison with GetMinFrequency or GetMaxFrequency is made here. An override that
		/// validates a frequency has to fetch those limits itself and decide whether to check
		/// before sending.
		/// </summary>
		public virtual Result SetFrequency(double theFrequency, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetFrequency");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// The gate, pointer, shutter and standby setters mirror their getters: each getter fills
		/// an out default, and each setter takes the state plus a VerifyState and returns the same
		/// fixed result.
		/// </summary>
		public virtual Result SetGateState(LaserGateState theState, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetGateState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetLaserPointerState(LaserPointerState theState, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetLaserPointerState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Takes the same mode-type selector as GetOperatingMode, plus the mode and its numeric ID.
		/// An override that reads the mode back after setting it should query with the same type.
		/// </summary>
		public virtual Result SetOperatingMode(LaserModeType theType, LaserOperatingMode theMode, int theModeID, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetOperatingMode");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetPower(double thePower, VerifyState theVerifyState)
		{
			try
			{
				// Like the other setters, this one neither reads thePower nor consults GetMinPower
				// or GetMaxPower before returning.
				this.UtilityLastMethod.Begin("SetPower");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetPulseMode(LaserPulseMode theMode, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetPulseMode");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetShutterState(LaserShutterState theState, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetShutterState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetStandbyState(LaserStandbyState theState, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetStandbyState");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		public virtual Result SetTemperature(LaserTemperatureType theType, double theTemperature_C, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetTemperature");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Current and frequency are set in one call. It returns FUNCTION_NOT_AVAILABLE without
		/// calling SetCurrent or SetFrequency, so overriding those two does not change what this
		/// method does.
		/// </summary>
		public virtual Result SetToolParameters(double theCurrent, double theFrequency, VerifyState theVerifyState)
		{
			try
			{
				this.UtilityLastMethod.Begin("SetToolParameters");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		/// <summary>
		/// Takes no input and has no out value. Its only effects here are the Begin and End calls
		/// on UtilityLastMethod and the returned result.
		/// </summary>
		public virtual Result SkipCurrentOperation()
		{
			try
			{
				this.UtilityLastMethod.Begin("SkipCurrentOperation");
				Result result = Result.FUNCTION_NOT_AVAILABLE;
				this.UtilityLastMethod.End(result);
				return result;
			}
			catch (Exception e)
			{
				string message = string.Concat(new string[]
				{
					"Source:\n\t",
					e.Source,
					"\n\t",
					e.StackTrace,
					"\n\nReason:\n\t",
					e.Message
				});
				// As in every method of this class, the box blocks until it is dismissed, and the
				// exception result is returned afterwards without calling End.
				MessageBox.Show(message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return Result.FUNCTION_EXCEPTION_OCCURED;
			}
		}

		// Protected Methods 

		protected void SetCallingAssemblyName(string Name)
		{
			// Writes the name under the key "CallingAssemblyName". The constructor calls this
			// once, and because the method is protected, a derived class can call it again to
			// replace the stored name.
			this.ClientSettings.Set("CallingAssemblyName", Name);
		}

		#endregion Methods 
	}
}
