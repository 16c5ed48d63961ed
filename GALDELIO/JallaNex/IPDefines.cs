/*
 * Provides shared numeric constants, a parameter set for the image chain that can fill itself with
 * defaults, and a registry of numbered error codes. The error codes are built by static field
 * initializers that call AddDescription in textual order, so each code's number is its position in
 * the list and the dictionary maps that number to its text. Public static properties expose those
 * numbers, get_ErrCode wraps a registered number in a CErrCode tagged with the component name, and
 * get_Description looks up its text. CImgChainParams holds a TImgChainParams in m_ParamSet and can
 * write default values into one passed by reference.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.Device;
using DeviceError;
using Infrastructure;

namespace JallaNex
{
	/// <summary>
	/// A few constants.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class IPConstants
	{
		public static double PI = 3.141592653589793;
		/// <summary>
		/// PI_2 is computed from PI once, when the class initializes, so a later assignment to PI
		/// does not change PI_2.
		/// </summary>
		public static double PI_2 = PI * 2;
		public static double EPS = 0.000000001;

	}

	#region CImgChainParams
	/// <summary>
	/// Binds the generic parameter-set base to TImgChainParams, so m_ParamSet and the GetDefault
	/// override both work on that type.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CImgChainParams : ILPKFParamSet<TImgChainParams>
	{
		#region Constructors
		/// <summary>
		/// The argument arrives by reference and is only read here: the constructor assigns it to
		/// m_ParamSet and does not modify the caller's variable.
		/// </summary>
		public CImgChainParams(ref TImgChainParams pParamsImgChain)
		{
			this.m_ParamSet = pParamsImgChain;
		}

		/// <summary>
		/// Does not set m_ParamSet. GetDefault does not set it either, because it only writes into
		/// the argument it is given.
		/// </summary>
		public CImgChainParams()
		{
		}
		#endregion Constructors


		/// <summary>
		/// Initializes the parameter set with default values
		/// </summary>
		#region Methods
		public override void GetDefault(ref TImgChainParams @params)
		{
			// fill in defaults
			@params.calibData.fCalibAngle = 0; // in degree
			// With angle 0, factors 1.0 and shifts 0, the defaults set every calibration scale to
			// one and every offset to zero.
			@params.calibData.fFactorX = 1.0f; // percentual settings of factors
			@params.calibData.fFactorY = 1.0f;
			@params.calibData.fShiftX = 0;
			@params.calibData.fShiftY = 0;
			@params.calibData.nExtCalibID = -1;/* nothing loaded */ ;
			// These flags are set as 1 and 0 here, with bPerspective on and bRotateImage off by
			// default.
			@params.calibData.bPerspective = 1;
			@params.calibData.bRotateImage = 0;
			// The region defaults to left 0, top 0, right 100 and bottom 100, so both its width
			// and its height come out as 100.
			@params.nROI_l = 0;  // region of interest
			@params.nROI_t = 0;
			@params.nROI_r = 100;
			@params.nROI_b = 100;
			// Most image settings default to the same value, 50. Gamma correction is the exception
			// at 10, and the frame rate is set to 30.
			@params.nContrast = 50;
			@params.nGainMaster = 50;
			@params.fFrameRate = 30;
			@params.nMirrorAndRotate = 0;
			@params.nDigitalGain = 50;
			@params.nExposure = 50;
			@params.nWhiteBalance = 50;
			@params.nSharpness = 50;
			@params.nGammaCorr = 10;
		}
		#endregion Methods
	};
	#endregion

	/// <summary>
	/// Error codes of the ImgChain component.
	/// </summary>
	#region
	public class IImgChainErrors
	{
		/// <summary>
		/// The counter and the map must stay above the AddDescription initializers, because C# runs
		/// static initializers in textual order. If m_mapDesc moved below them, AddDescription
		/// would find it null and type initialization would fail. If m_NextValue moved below them,
		/// its "= 0" would reset the counter after all codes were registered.
		/// </summary>
		static int m_NextValue = 0;
		static Dictionary<int, string> m_mapDesc = new Dictionary<int, string>();

		/// <summary>
		/// Accepts only numbers that AddDescription registered. For example, code 0 yields a
		/// CErrCode built from 0 and "IImgChain", while 42 or any negative number throws an
		/// ArgumentException with no message.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static DeviceError.CErrCode get_ErrCode(int code)
		{
			if (!m_mapDesc.ContainsKey(code))
			{
				throw new System.ArgumentException();
			}

			return new DeviceError.CErrCode(code, "IImgChain");
		}
		/// <summary>
		/// An unregistered code makes the indexer throw, and the catch turns that into an empty
		/// string. For example, code 0 gives "No error", while code 6 gives the key
		/// "MSG_CAMCTRL_TIMEOUT" rather than readable text.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public static string get_Description(int code)
		{
			try
			{
				return m_mapDesc[code];
			}
			catch (Exception)
			{
				return "";
			}
		}
		/// <summary>
		/// Stores the description under the current counter and returns that value before
		/// incrementing it. The first call stores and returns 0 and leaves the counter at 1. Keys
		/// never collide while only this method writes to the map, and two identical descriptions
		/// still get different numbers.
		/// </summary>
		private static int AddDescription(string descr)
		{
			m_mapDesc.Add(m_NextValue, descr);
			return m_NextValue++;
		}
		/// <summary>
		/// Line order assigns the numbers, from CAMCTRL_NOERR as 0 through CAMCTRL_ERROR_BUSY as
		/// 11. Inserting, removing or reordering any line renumbers every code after it.
		/// </summary>
		static int m_CAMCTRL_NOERR = AddDescription("No error");
		static int m_CAMCTRL_NOT_INITIALIZED = AddDescription("MSG_CAMCTRL_NOT_INITIALIZED");
		static int m_CAMCTRL_NOT_READY = AddDescription("MSG_CAMCTRL_NOT_READY");
		static int m_CAMCTRL_NOT_SUPPORTED = AddDescription("MSG_CAMCTRL_NOT_SUPPORTED");
		static int m_CAMCTRL_INVALID_VALUE = AddDescription("MSG_CAMCTRL_INVALID_VALUE");
		static int m_CAMCTRL_INVALID_PARAMETER = AddDescription("MSG_CAMCTRL_INVALID_PARAMETER");
		static int m_CAMCTRL_TIMEOUT = AddDescription("MSG_CAMCTRL_TIMEOUT");
		static int m_CAMCTRL_ABORT = AddDescription("MSG_CAMCTRL_ABORT");
		static int m_CAMCTRL_UNKNOWN_ERROR = AddDescription("MSG_CAMCTRL_UNKNOWN_ERROR");
		static int m_CAMCTRL_ERROR_ACCESS = AddDescription("MSG_CAMCTRL_ERROR_ACCESS");
		static int m_CAMCTRL_ERROR_CORRECTIONS = AddDescription("MSG_CAMCTRL_ERROR_CORRECTIONS");
		static int m_CAMCTRL_ERROR_BUSY = AddDescription("MSG_CAMCTRL_ERROR_BUSY");

		/// <summary>
		/// The grabber codes continue the same counter rather than starting again at 0.
		/// IMGGRAB_GRABBER_NOT_INITIALIZED is therefore 12, and the thirty entries run through to
		/// IMGGRAB_UNKNOWN_ERROR at 41.
		/// </summary>
		static int m_IMGGRAB_GRABBER_NOT_INITIALIZED = AddDescription("MSG_IMGGRAB_GRABBER_NOT_INITIALIZED");
		static int m_IMGGRAB_CHANNEL_NOT_INITIALIZED = AddDescription("MSG_IMGGRAB_CHANNEL_NOT_INITIALIZED");
		static int m_IMGGRAB_CHANNEL_INVALID = AddDescription("MSG_IMGGRAB_CHANNEL_INVALID");
		static int m_IMGGRAB_CHANNEL_PARAMS = AddDescription("MSG_IMGGRAB_CHANNEL_PARAMS");
		static int m_IMGGRAB_NOT_READY = AddDescription("MSG_IMGGRAB_NOT_READY");
		static int m_IMGGRAB_NOT_SUPPORTED = AddDescription("MSG_IMGGRAB_NOT_SUPPORTED");
		static int m_IMGGRAB_INVALID_VALUE = AddDescription("MSG_IMGGRAB_INVALID_VALUE");
		static int m_IMGGRAB_INVALID_PARAMETER = AddDescription("MSG_IMGGRAB_INVALID_PARAMETER");
		static int m_IMGGRAB_TIMEOUT = AddDescription("MSG_IMGGRAB_TIMEOUT");
		static int m_IMGGRAB_ABORT = AddDescription("MSG_IMGGRAB_ABORT");
		static int m_IMGGRAB_ERROR_GRAB = AddDescription("MSG_IMGGRAB_ERROR_GRAB");
		static int m_IMGGRAB_ERROR_BUFFERLOCK = AddDescription("MSG_IMGGRAB_ERROR_BUFFERLOCK");
		static int m_IMGGRAB_ERROR_BUFFERINVALID = AddDescription("MSG_IMGGRAB_ERROR_BUFFERINVALID");
		static int m_IMGGRAB_ERROR_GRABSIZE = AddDescription("MSG_IMGGRAB_ERROR_GRABSIZE");
		static int m_IMGGRAB_ERROR_COLORMODE = AddDescription("MSG_IMGGRAB_ERROR_COLORMODE");
		static int m_IMGGRAB_ERROR_BUSY = AddDescription("MSG_IMGGRAB_ERROR_BUSY");
		static int m_IMGGRAB_ERROR_TRIGGER = AddDescription("MSG_IMGGRAB_ERROR_TRIGGER");
		static int m_IMGGRAB_ERROR_INIT = AddDescription("MSG_IMGGRAB_ERROR_INIT");
		static int m_IMGGRAB_ERROR_GRABBER_ACCESS = AddDescription("MSG_IMGGRAB_ERROR_GRABBER_ACCESS");
		static int m_IMGGRAB_INVALID_OPERATION = AddDescription("MSG_IMGGRAB_INVALID_OPERATION");
		static int m_IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP = AddDescription("MSG_IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP");
		static int m_IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED = AddDescription("MSG_IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED");
		static int m_IMGGRAB_CONTACQFORSNAPN_STOPPED = AddDescription("MSG_IMGGRAB_CONTACQFORSNAPN_STOPPED");
		static int m_IMGGRAB_FRAMEDROP = AddDescription("MSG_IMGGRAB_FRAMEDROP");
		static int m_IMGGRAB_CONNECTION_LOST = AddDescription("MSG_IMGGRAB_CONNECTION_LOST");
		static int m_IMGGRAB_RECONNECT = AddDescription("MSG_IMGGRAB_RECONNECT");
		static int m_IMGGRAB_INTENSITYCONTROL_NOREF = AddDescription("MSG_IMGGRAB_INTENSITYCONTROL_NOREF");
		static int m_IMGGRAB_INTENSITYCONTROL_NOCALLBACK = AddDescription("MSG_IMGGRAB_INTENSITYCONTROL_NOCALLBACK");
		static int m_IMGGRAB_ERROR_CALCULATION = AddDescription("MSG_IMGGRAB_ERROR_CALCULATION");
		static int m_IMGGRAB_UNKNOWN_ERROR = AddDescription("MSG_IMGGRAB_UNKNOWN_ERROR");


		// Return values of the camera control functions
		public static int CAMCTRL_NOERR
		{
			// Each property only returns the number its field received during type initialization.
			// There is no setter, so callers cannot change the numbering.
			get
			{
				return m_CAMCTRL_NOERR;
			}
		}
		public static int CAMCTRL_NOT_INITIALIZED
		{
			get
			{
				return m_CAMCTRL_NOT_INITIALIZED;
			}
		}
		public static int CAMCTRL_NOT_READY
		{
			get
			{
				return m_CAMCTRL_NOT_READY;
			}
		}
		public static int CAMCTRL_NOT_SUPPORTED
		{
			get
			{
				return m_CAMCTRL_NOT_SUPPORTED;
			}
		}
		public static int CAMCTRL_INVALID_VALUE
		{
			get
			{
				return m_CAMCTRL_INVALID_VALUE;
			}
		}
		public static int CAMCTRL_INVALID_PARAMETER
		{
			get
			{
				return m_CAMCTRL_INVALID_PARAMETER;
			}
		}
		public static int CAMCTRL_TIMEOUT
		{
			get
			{
				return m_CAMCTRL_TIMEOUT;
			}
		}
		public static int CAMCTRL_ABORT
		{
			get
			{
				return m_CAMCTRL_ABORT;
			}
		}
		public static int CAMCTRL_UNKNOWN_ERROR
		{
			get
			{
				return m_CAMCTRL_UNKNOWN_ERROR;
			}
		}
		public static int CAMCTRL_ERROR_ACCESS
		{
			get
			{
				return m_CAMCTRL_ERROR_ACCESS;
			}
		}
		public static int CAMCTRL_ERROR_CORRECTIONS
		{
			get
			{
				return m_CAMCTRL_ERROR_CORRECTIONS;
			}
		}
		public static int CAMCTRL_ERROR_BUSY
		{
			get
			{
				return m_CAMCTRL_ERROR_BUSY;
			}
		}

		// Return values of the image grabber functions
		public static int IMGGRAB_GRABBER_NOT_INITIALIZED
		{
			// Returns 12, the first number after the twelve camera-control codes.
			get
			{
				return m_IMGGRAB_GRABBER_NOT_INITIALIZED;
			}
		}
		public static int IMGGRAB_CHANNEL_NOT_INITIALIZED
		{
			get
			{
				return m_IMGGRAB_CHANNEL_NOT_INITIALIZED;
			}
		}
		public static int IMGGRAB_CHANNEL_INVALID
		{
			get
			{
				return m_IMGGRAB_CHANNEL_INVALID;
			}
		}
		public static int IMGGRAB_CHANNEL_PARAMS
		{
			get
			{
				return m_IMGGRAB_CHANNEL_PARAMS;
			}
		}
		public static int IMGGRAB_NOT_READY
		{
			get
			{
				return m_IMGGRAB_NOT_READY;
			}
		}
		public static int IMGGRAB_NOT_SUPPORTED
		{
			get
			{
				return m_IMGGRAB_NOT_SUPPORTED;
			}
		}
		public static int IMGGRAB_INVALID_VALUE
		{
			get
			{
				return m_IMGGRAB_INVALID_VALUE;
			}
		}
		public static int IMGGRAB_INVALID_PARAMETER
		{
			get
			{
				return m_IMGGRAB_INVALID_PARAMETER;
			}
		}
		public static int IMGGRAB_TIMEOUT
		{
			get
			{
				return m_IMGGRAB_TIMEOUT;
			}
		}
		public static int IMGGRAB_ABORT
		{
			get
			{
				return m_IMGGRAB_ABORT;
			}
		}
		public static int IMGGRAB_ERROR_GRAB
		{
			get
			{
				return m_IMGGRAB_ERROR_GRAB;
			}
		}
		public static int IMGGRAB_ERROR_BUFFERLOCK
		{
			get
			{
				return m_IMGGRAB_ERROR_BUFFERLOCK;
			}
		}
		public static int IMGGRAB_ERROR_BUFFERINVALID
		{
			get
			{
				return m_IMGGRAB_ERROR_BUFFERINVALID;
			}
		}
		public static int IMGGRAB_ERROR_GRABSIZE
		{
			get
			{
				return m_IMGGRAB_ERROR_GRABSIZE;
			}
		}
		public static int IMGGRAB_ERROR_COLORMODE
		{
			get
			{
				return m_IMGGRAB_ERROR_COLORMODE;
			}
		}
		public static int IMGGRAB_ERROR_BUSY
		{
			get
			{
				return m_IMGGRAB_ERROR_BUSY;
			}
		}
		public static int IMGGRAB_ERROR_TRIGGER
		{
			get
			{
				return m_IMGGRAB_ERROR_TRIGGER;
			}
		}
		public static int IMGGRAB_ERROR_INIT
		{
			get
			{
				return m_IMGGRAB_ERROR_INIT;
			}
		}
		public static int IMGGRAB_ERROR_GRABBER_ACCESS
		{
			get
			{
				return m_IMGGRAB_ERROR_GRABBER_ACCESS;
			}
		}
		public static int IMGGRAB_INVALID_OPERATION
		{
			get
			{
				return m_IMGGRAB_INVALID_OPERATION;
			}
		}
		public static int IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP
		{
			get
			{
				return m_IMGGRAB_ERROR_CONTSNAP_RUNNING_DURING_SINGLE_SNAP;
			}
		}
		public static int IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED
		{
			get
			{
				return m_IMGGRAB_ERROR_SNAPONDEMAND_NOT_SUPPORTED;
			}
		}
		public static int IMGGRAB_CONTACQFORSNAPN_STOPPED
		{
			get
			{
				return m_IMGGRAB_CONTACQFORSNAPN_STOPPED;
			}
		}
		public static int IMGGRAB_FRAMEDROP
		{
			get
			{
				return m_IMGGRAB_FRAMEDROP;
			}
		}
		public static int IMGGRAB_CONNECTION_LOST
		{
			get
			{
				return m_IMGGRAB_CONNECTION_LOST;
			}
		}
		public static int IMGGRAB_RECONNECT
		{
			get
			{
				return m_IMGGRAB_RECONNECT;
			}
		}
		public static int IMGGRAB_INTENSITYCONTROL_NOREF
		{
			get
			{
				return m_IMGGRAB_INTENSITYCONTROL_NOREF;
			}
		}
		public static int IMGGRAB_INTENSITYCONTROL_NOCALLBACK
		{
			get
			{
				return m_IMGGRAB_INTENSITYCONTROL_NOCALLBACK;
			}
		}
		public static int IMGGRAB_ERROR_CALCULATION
		{
			get
			{
				return m_IMGGRAB_ERROR_CALCULATION;
			}
		}
		public static int IMGGRAB_UNKNOWN_ERROR
		{
			get
			{
				// Returns 41, the highest registered number, so get_ErrCode accepts the range 0
				// through 41.
				return m_IMGGRAB_UNKNOWN_ERROR;
			}
		}

	}
	#endregion

}
