using System;

namespace GALDELIO.Machines.Pritalio
{
	/// <summary>
	/// Defines the ToolClampState
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum ToolClampState
	{
		/// <summary>
		/// COM-visible enum: clients depend on these numeric values.
		/// </summary>
		Unknown = 0,
		Closed = 1,
		Open = 2,
		Moving = 3,
		NotAvailable = 4
	}

	/// <summary>
	/// Enumeration which represents different types of Information-codes delivered by OnPritalioInfo-event
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum PritalioInfoCodes
	{
		General = 0,
		PositionChanged = 1,
		RotationChanged = 2,
		ActiveToolInfo = 3,
		Connecting = 4,
		Connected = 5,
		ConnectionError = 6,
		ToolLaidDown = 7,
		ToolPickedUp = 8,
		LogInfo = 9,
		SettingsChanged = 10,
		ActiveHeadChanged = 11,
		DispenserMountingNotAllowed = 12,
		ActiveDispenserToolUnknown = 13,
		DispenserDisconnected = 14,
		DefaultTlsFileWritten = 15,
		VacuumSwitchedOn = 16,
		VacuumSwitchedOff = 17,
		DispenserMounted = 18,
		SwitchingToDispenseHeadFailed = 19,
		PenStateChanged = 20,
		AskingForCurrentTool = 21
	}
	
	///<summary>
	/// Enumeration which types the Axes of the Pritalio
	///</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum Axis
	{
		/// <summary>
		/// NONE uses 99 so it cannot collide with axis indices 0 to 5.
		/// </summary>
		NONE = 99,
		X = 0,
		Y = 1,
		Z = 2,
		Z1 = 3,
		Z2 = 4,
		Z3 = 5
	}
	
	///<summary>
	/// Enumeration ToolBoxState 
	///</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public enum ToolBoxState
	{
		Unknown = 0,
		Up = 1,
		Down = 2,
		Moving = 3
	}

    /// <summary>
    /// Enumeration representing the tool type
    /// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
    public enum PritalioToolType
    {
	    /// <summary>
	    /// The values are not contiguous. Code and COM clients use the numbers, so existing values
	    /// must not be renumbered.
	    /// </summary>
	    NONE = -1,
		UNKNOWN = 0,
	    MILLING = 1,
	    DRILLING = 3,
		REFHOLEDRILLING = 4,
		/// <summary>
		/// coming from MillingPro millingAsThrough command.
		/// </summary>
		MILLINGTHROUGH = 2,
	    DRILLING_UNDERLAY=5,
	    UNI_CUTTER=13,
	    MICRO_CUTTER=14,
	    ENDMILL_STANDARD=15,
	    ENDMILL_RF=16,
	    ENDMILL_LONG=17,
	    CONTOURROUTER=18,

		/// <summary>
		/// 99 is kept apart from the real tool type values.
		/// </summary>
		BLIND=99		//enter Blind state
    }


    /// <summary>
    /// Cover-State as reported by the Machine
    /// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
    public enum CoverState
    {
        UNKNOWN = 0,
        OPEN = 1,
        CLOSED = 2
    }
	

    /// <summary>
    /// Reports the type of the machine-connection.
    /// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
    public enum ConnectionType
    {
        /// <summary>
        /// connection to hardware, but connection type not reported by hardware
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// connection via RS232 C(Abs
        /// </summary>
        COM = 1,

        /// <summary>
        /// connection via USB
        /// </summary>
        USB = 2,

        /// <summary>
        /// connection via Ethernet/TCPIP
        /// </summary>
        ETHERNET = 3,

        /// <summary>
        /// no real machine, just a abstract machine as e.g. used in DemoMode
        /// </summary>
        VIRTUAL = 4
    }

    /// <summary>
    /// state of the vacuum pressure as reported by the Machine
    /// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
    public enum PressureState
    {
        /// <summary>
        /// Pressure-sensor not installed
        /// </summary>
        UNKNOWN = 0,
        
        /// <summary>
        /// Pressure-sensor not installed
        /// </summary>
        NOT_AVAILABLE = 1,

        /// <summary>
        /// Vacuum pressure is low
        /// </summary>
        LOW = 2,

        /// <summary>
        /// Vacuum pressure is ok
        /// </summary>
        OK = 3
    }

	/// <summary>
	/// Enum ToolExchangeState 
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum ToolExchangeState
	{
		/// <summary>
		/// No Tool in clamp 
		/// </summary>
		SAFE = 0,

		/// <summary>
		/// Tool was picked, but for some reason, the tool was laiddown again without opening the clamp
		/// Possible reasons:    
		/// operator opened the cover by accident
		/// power-loss 
		/// brainstem-freeze or 
		/// software-crash 
		/// </summary>
		InMagazineWithClampClosed = 1,

		/// <summary>
		/// Tool was picked, but for some reason, the tool was laiddown again WITH clamp OPEN
		/// Possible reasons:    
		/// operator opened the cover by accident
		/// power-loss 
		/// brainstem-freeze or 
		/// software-crash 
		/// </summary>
		InMagazineWithClampOpen = 2
	}

	/// <summary>
	/// ToolExchangeType that makes the differece between stationary machines (Manual, TOPDOWN) and Travelling machines (FROMSIDE)
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum ToolExchangeType
	{
		/// <summary>
		/// It is not an automated tool exchange at all, but an operator has to change the tool manually
		/// </summary>
		MANUAL = 0,

		/// <summary>
		/// The tool exchange is done from top down
		/// </summary>
		TOPDOWN = 1,

		/// <summary>
		/// Then is FROMSIDE for travelling machine
		/// </summary>
		FROMSIDE = 2,

		/// <summary>
		/// The tool exchange is done from side with helper
		/// </summary>
		FROMSIDE_WITHHELPER = 3
	}

	[System.Runtime.InteropServices.ComVisible( true )]
	/// <summary>
	/// Several predefined clamp types to open or close the clamp at defined positions
	/// </summary>
	public enum ClampTypes
	{
		/// <summary>
		/// Clamp in working position
		/// </summary>
		Main = (int)Options.ToolWidthAdjustment,

		/// <summary>
		/// Clamp in the knives exchange position
		/// </summary>
		Auxiliary = (int)Options.ToolDepthAdjustment_36mm,

		/// <summary>
		/// Clamp to pick the tools from the top
		/// </summary>
		ExchangePosition = (int)Options.ToolDepthAdjustment_38mm
	}

	/// <summary>
	/// Not available hardware for pritalio type
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum Options
	{
		/// <summary>
		/// Not yet used
		/// </summary>
		ToolWidthAdjustment = 0,
		/// <summary>
		/// Not yet used
		/// </summary>
		ToolDepthAdjustment_36mm = 1,
		/// <summary>
		/// Not yet used
		/// </summary>
		ToolDepthAdjustment_38mm = 2,
		/// <summary>
		/// Not yet used
		/// </summary>
		Camera = 3
	}

	[System.Runtime.InteropServices.ComVisible( false )]
	public enum SetUpControllerMode
	{
		/// <summary>
		/// Simple set up dialog selected
		/// </summary>
		Simple = 0,

		/// <summary>
		/// Advanced set up dialog selected 
		/// </summary>
		Advanced  = 1,

		/// <summary>
		/// Simple set up dialog forced because advanced not possible 
		/// </summary>
		ForcedSimple = 2
	}
	
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum AbortReason
	{
		Unknown = 0,
		AbortByUser = 1,
		MachineFault = 2,
		SoftwareError = 3,
		CoverOpen = 4
	}

	/// <summary>
	/// Base ids of the in- and output ports of the different controller boards
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum BasePortId
	{
		/// <summary>
		/// Each board has its output and input port blocks starting at these ids. The spacing
		/// between bases limits how many ports a block can hold without overlapping the next one.
		/// </summary>
		SMCUII_OUT_BASE = 0,
		SMCUII_IN_BASE = 10,
		DAC_0_OUT_BASE = 20,
		DAC_0_IN_BASE = 25,
		DAC_1_OUT_BASE = 30,
		DAC_1_IN_BASE = 35,
		DAC_2_OUT_BASE = 40,
		DAC_2_IN_BASE = 45,
		DAC_3_OUT_BASE = 50,
		DAC_3_IN_BASE = 55,
		BINIO_0_OUT_BASE = 100,
		BINIO_0_IN_BASE = 110,
		BINIO_1_OUT_BASE = 120,
		BINIO_1_IN_BASE = 130,
		BINIO_2_OUT_BASE = 140,
		BINIO_2_IN_BASE = 150,
		SMCUIII_OUT_BASE = 160,
		SMCUIII_IN_BASE = 170,
		SMCUI_OUT_BASE = 180,
		SMCUI_IN_BASE = 190,
		SMCU4_OUT_BASE = 400,
		SMCU4_IN_BASE = 410
	}

	/// <summary>
	/// Options offered to the user after a failed connection attempt
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum ConnectionFailed_ProceedingOptions
	{
		CANCEL = 0,
		SEARCH_DEVICES = 1,
		RETRY = 2,
		PICK = 3
	}

	/// <summary>
	/// Dialogs that can be shown by the machine object
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum Dialogs
	{
		Unknown = 0,
		PritalioSettings = 1,
		MillingDepthAdjusterConfig = 2,
		MillingDepthAdjusterTeaching = 3,
		ToolExchangeStressTest = 4,
		ServiceModeOperations = 5,
		MachineSetUpDialog = 6
	}

	/// <summary>
	/// Types of cameras
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	internal enum LMVCameraTypes
	{
		/// <summary>
		/// There is no value 1. Values are matched by number, not by position.
		/// </summary>
		NONE = -1,
		IDS = 0,
		WEB = 2
	}

	/// <summary>
	/// Machine type descriptions as read from the machine
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public enum PritalioTypeDescriptionsFromMachine
	{
		/// <summary>
		/// Values as decoded from the machine's type report. Upgrade variants have their own
		/// values.
		/// </summary>
		NonReadable = 0,
		NotConnected = 1,
		E33 = 2,
		S43 = 3,
		S63 = 4,
		S63UpgradeFromS43 = 5,
		S103 = 6,
		S103UpgradeFromS63 = 7,
		S103UpgradeFromS43 = 8,
		Test = 9,
		Unknown = 10
	}

	/// <summary>
	/// Machine types
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( true )]
	public enum PritalioTypes
	{
		/// <summary>
		/// COM-visible. These values differ from PritalioTypeDescriptionsFromMachine, so S63 is 2
		/// here but 4 there.
		/// </summary>
		UNDEFINED = 0,
		S62 = 1,
		S63 = 2,
		S100 = 3,
		VIRTUAL = 4,
		E33 = 5,
		S103 = 6,
		S43 = 7,
		H100 = 8,
		H60 = 9,
		X60 = 10
	}
}
