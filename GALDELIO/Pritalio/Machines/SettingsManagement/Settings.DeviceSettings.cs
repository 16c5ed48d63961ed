/*
 * Holds the machine's device settings: motion speeds, axis accelerations, 2.5D depth limits,
 * milling times and a live connection status. Several getters treat a stored value of zero or less
 * (or a missing or short array) as unset. When isSettingsReadable allows it, they fill the field
 * once from the attached machine's MotionIO and keep it until it is set again. Setters filter
 * input: jump speeds ignore non-positive values, and the XY and Z accelerations are capped by
 * their configured maximum. The ShouldSerialize methods, which XmlSerializer honours, decide from
 * the attached machine whether a value is written at all.
 */
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	using System.Xml.Serialization;

	using GALDELIO.Core.Client.IContracts.Enumerations.State;
	using GALDELIO.Core.MotionIO.Enumerations;
	using GALDELIO.Core.Utility.Maths;
	using GALDELIO.CPro2DBase.Machines.Settings;
	using GALDELIO.Core.Client.IContracts.Enumerations.ID;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.Utility;
	using GALDELIO.Pritalio.Machines.Machine;
	using GALDELIO.Core.Utility.UI;

	#region Pritalio DeviceSettings implementation

	/// <summary>
	/// Implementation for Pritalio
	/// </summary>
	public partial class Settings : MachineSettings
	{
        #region Properties
		/// <summary>
		/// connection state as string
		/// </summary>
		[Category("Connection State")]
        [XmlIgnore]
        public string ConnectionState
        {
            // Queries the device on every read and nothing is cached. The working mode filled in
            // by GetWorkingMode is discarded, and only the returned result code selects the text.
            // With no machine attached the answer is "OFFLINE".
            get
            {
                if (m_Pritalio != null)
                {
                    MotionIOConstants.WorkingMode mode = new MotionIOConstants.WorkingMode();
                    Result ret = m_Pritalio.MotionIO.GetWorkingMode(ref mode);
                    // Only three result codes get their own message: a connection failure,
                    // overtemperature and the RPM threshold (the last two are localized strings).
                    // Every other code, including other error codes, is reported as "Connection
                    // OK!".
                    if (ret == Result.RESULT_CONNECTION)
                    {
                        return "No Connection!";
                    }
					else if (ret == Result.RESULT_OVERTEMPERATURE)
						return Strings.Get(1507);
                    else if (ret == Result.RESULT_REACHED_RPM_THRESHOLD)
                        return Strings.Get(1511);  
					else
                        return "Connection OK!";
                }

                return "OFFLINE";
            }
        }

		/// <summary>
		/// If mounted is detected from machine
		/// </summary>
		[Category("Device Settings")]
		public TripleState IsDepthLimiterMounted
		{
			get
			{
				return m_IsDepthLimiterMounted;
			}
			set
			{
				m_IsDepthLimiterMounted = value;
			}
		}
		#endregion
		#region asserting and backward compatibilty properties

		/// <summary>
		/// SoftFrame_mm
		/// </summary>
		[XmlElement("SoftFrame_mm")]
		[ReadOnly(true)]
		[Browsable(false)]
		[Editor(typeof(Core.Utility.UI.TypeEditorByProperties), typeof(UITypeEditor))]
		[Category("Device Settings")]
		public Rect3D XmlBackwardSoftFrame_mm
		{
			// Passes straight through to m_Dimensions. The XmlElement name "SoftFrame_mm" lets
			// files that contain that element still fill the dimensions object on load.
			get
			{
				return m_Dimensions.XmlBackwardSoftFrame_mm;
			}
			set
			{
				m_Dimensions.XmlBackwardSoftFrame_mm = value;
			}
		}

		/// <summary>
		/// ShouldSerializeXmlBackwardSoftFrame_mm
		/// </summary>
		public bool ShouldSerializeXmlBackwardSoftFrame_mm()
		{
			// Always false, so XmlSerializer reads the SoftFrame_mm element when it is present but
			// never writes it back.
			return false;
		}
		#endregion

		#region device settings
		/// <summary>
		/// JumpSpeedXY_mm_s
		/// </summary>
		[Category("Device Settings")]
		public double JumpSpeedXY_mm_s
		{
			get
			{
				// A value of zero or less means not yet known. The first readable access copies
				// the device's pen-up trajectory velocity into the field, and later reads return
				// the cached value without asking the device. The call's result is not checked, so
				// the field holds whatever the out parameter received.
				if ((m_JumpSpeedXY_mm_s <= 0) && isSettingsReadable())
				{
					m_Pritalio.MotionIO.GetTrajectoryVelocityPenUp(out m_JumpSpeedXY_mm_s);
				}

				return m_JumpSpeedXY_mm_s;
			}
			set
			{
				// Zero and negative values are dropped, and the previous value stays. This keeps
				// the getter's "<= 0 means unset" test from being triggered by an assignment.
				if (value > 0)
				{
					m_JumpSpeedXY_mm_s = value;
				}
			}
		}

		/// <summary>
		/// JumpSpeedXYService_mm_s
		/// </summary>
		[Category("Device Settings")]
		[ReadOnly(true)]
		public double JumpSpeedXYService_mm_s
		{
			get
			{
				if ((m_JumpSpeedXYService_mm_s <= 0) && isSettingsReadable())
				{
					// Filled from the same pen-up velocity call as JumpSpeedXY_mm_s, so both start
					// out equal until one of them is assigned. ReadOnly(true) only affects the
					// property grid; code and deserialization still go through the setter.
					m_Pritalio.MotionIO.GetTrajectoryVelocityPenUp(out m_JumpSpeedXYService_mm_s);
				}
				return m_JumpSpeedXYService_mm_s;
			}
			set
			{
				if (value > 0)
				{
					m_JumpSpeedXYService_mm_s = value;
				}
			}

		}

		/// <summary>
		/// Service movement
		/// </summary>
		[ReadOnly(false)]
		public double ToolExchangeVelocityXY_mm_s
		{
			get { return m_ToolExchangeVelocityXY_mm_s; }
			set { m_ToolExchangeVelocityXY_mm_s = value; }
		}

		/// <summary>
		/// Service movement
		/// </summary>
		[ReadOnly(false)]
		public double ToolExchangeVelocityZ_mm_s
		{
			get { return m_ToolExchangeVelocityZ_mm_s; }
			set { m_ToolExchangeVelocityZ_mm_s = value; }
		}

		/// <summary>
		/// Service movement
		/// </summary>
		[ReadOnly(false)]
		public double MillingDepthAdjustingVelocityZ_mm_s
		{
			get { return m_MillingDepthAdjustingVelocityZ_mm_s; }
			set { m_MillingDepthAdjustingVelocityZ_mm_s = value; }
		}

        /// <summary>
        /// Set milling speed using device settings interface
        /// </summary>
        /// <remarks>
        /// Category("Device Settings")
        /// Browsable(false)
        /// </remarks>
        [Category("Device Settings")]
        [Browsable(false)]
        [XmlIgnore]
        public double MillSpeedXY_mm_s
        {
            // Setter-only property whose body stores nothing. XmlIgnore and Browsable(false) keep
            // it out of the file and the grid, so assigning it has no effect on any state shown
            // here.
            set
            {
            }
        }

		/// <summary>
		/// AxisAccelerationXY_m_s
		/// </summary>
		[Category("Device Settings")]
		public double AxisAccelerationXY_m_s
		{
			get
			{
				// The field is overwritten only when the device returns RESULT_NOERROR. On any
				// other result it stays at zero or less, and the device is asked again on the next
				// read.
				if ((m_AxisAccelerationXY_m_s <= 0) && isSettingsReadable())
				{
					double value = 0;
					if (m_Pritalio.MotionIO.GetAxisAcceleration(AxisID.eXY, ref value) == Result.RESULT_NOERROR)
					{
						m_AxisAccelerationXY_m_s = value;
					}
				}

				return m_AxisAccelerationXY_m_s;
			}
			set
			{
				// Caps the value at the configured maximum. With a maximum of 2.0, setting 3.5
				// stores 2.0 and setting 1.5 stores 1.5. A maximum of zero or less means no cap.
				// Values of zero or less are stored as given, which makes the getter fetch from
				// the device again.
				if (m_MaxAxisAccelerationXY_m_s > 0)
				{
					if (value > m_MaxAxisAccelerationXY_m_s)
					{
						m_AxisAccelerationXY_m_s = m_MaxAxisAccelerationXY_m_s;
					}
					else
					{
						m_AxisAccelerationXY_m_s = value;
					}
				}
				else
				{
					m_AxisAccelerationXY_m_s = value;
				}
			}
		}

		/// <summary>
		/// ShouldSerializeAxisAccelerationPenDownXY_m_s
		/// </summary>
		public bool ShouldSerializeAxisAccelerationPenDownXY_m_s()
		{
			// Written to XML only when no machine is attached or the machine reports itself as
			// untypical. Otherwise the value is left out of the file.
			return m_Pritalio == null || m_Pritalio.IsMachineUntypical();
		}

		/// <summary>
		/// m_AxisAccelerationPenDownXY_m_s
		/// </summary>
		[Description("XY Acceleration in pen down state.")]
		[Category("Device Settings")]
		[Browsable(true)]
		public double AxisAccelerationPenDownXY_m_s
		{
			get
			{
				return m_AxisAccelerationPenDownXY_m_s;
			}
			set
			{
				m_AxisAccelerationPenDownXY_m_s= value;
			}
		}

		/// <summary>
		/// ShouldSerializeAxisAccelerationPenDownLaserXY_m_s
		/// </summary>
		public bool ShouldSerializeAxisAccelerationPenDownLaserXY_m_s()
		{
			// Same condition as for the pen-down XY acceleration, so both pen-down accelerations
			// are always written or skipped together.
			return m_Pritalio == null || m_Pritalio.IsMachineUntypical();
		}

		/// <summary>
		/// m_AxisAccelerationPenDownLaserXY_m_s
		/// </summary>
		[Category("Device Settings")]
		[Description("Acceleration in pen down if laser head is active. Only applicable for machines with laser head.")]
		[Browsable(true)]
		public double AxisAccelerationPenDownLaserXY_m_s
		{
			get
			{
				return m_AxisAccelerationPenDownLaserXY_m_s;
			}
			set
			{
				m_AxisAccelerationPenDownLaserXY_m_s= value;
			}
		}

		/// <summary>
		/// m_AxisAccelerationZ_m_s
		/// </summary>
		[Category("Device Settings")]
		public double AxisAccelerationZ_m_s
		{
			get
			{
				if ((m_AxisAccelerationZ_m_s <= 0) && isSettingsReadable())
				{
					double value = 0;
					// Reads the acceleration of the axis named by ZAxis.ZAxisCode. The same
					// fetch-once rule as for the XY acceleration applies.
					if (m_Pritalio.MotionIO.GetAxisAcceleration(m_Pritalio.ZAxis.ZAxisCode, ref value) == Result.RESULT_NOERROR)
					{
						m_AxisAccelerationZ_m_s = value;
					}
				}

				return m_AxisAccelerationZ_m_s;
			}
			set
			{
				// Same capping as the XY setter, but against MaxAxisAccelerationZ_m_s.
				if (m_MaxAxisAccelerationZ_m_s > 0)
				{
					if (value > m_MaxAxisAccelerationZ_m_s)
					{
						m_AxisAccelerationZ_m_s = m_MaxAxisAccelerationZ_m_s;
					}
					else
					{
						m_AxisAccelerationZ_m_s = value;
					}
				}
				else
				{
					m_AxisAccelerationZ_m_s = value;
				}
			}
		}

		/// <summary>MaxDepth25D_RemovableDepthLimiter_mm</summary>
		/// <remarks>
		/// Category("Settings for 2.5D")
		/// </remarks>
		[Category("Settings for 2.5D")]
		public double MaxDepth25D_RemovableDepthLimiter_mm
		{
			get { return m_MaxDepth25D_RemovableDepthLimiter_mm; }
			set { m_MaxDepth25D_RemovableDepthLimiter_mm = value; }
		}

		/// <summary>MaxDepth25D_MovableZAxis_mm</summary>
		/// <remarks>
		/// Category("Settings for 2.5D")
		/// </remarks>
		[Category("Settings for 2.5D")]
		public double MaxDepth25D_MovableZAxis_mm
		{
			get { return m_MaxDepth25D_MovableZAxis_mm; }
			set { m_MaxDepth25D_MovableZAxis_mm = value; }
		}

		/// <summary>MaxDepthPocketing_Ramp_mm</summary>
		/// <remarks>
		/// Category("Settings for 2.5D")
		/// </remarks>
		[Category("Settings for 2.5D")]
		public double MaxDepthPocketing_Ramp_mm
		{
			get { return m_MaxDepthPocketing_Ramp_mm; }
			set { m_MaxDepthPocketing_Ramp_mm = value; }
		}

		/// <summary>MaxDepthPocketing_MoveableZAxis_mm</summary>
		/// <remarks>
		/// Category("Settings for 2.5D")
		/// </remarks>
		[Category("Settings for 2.5D")]
		public double MaxDepthPocketing_MoveableZAxis_mm
		{
			get { return m_MaxDepthPocketing_MoveableZAxis_mm; }
			set { m_MaxDepthPocketing_MoveableZAxis_mm = value; }
		}

		/// <summary>
		/// AxisAccelerationZ2_m_s
		/// </summary>
		[Category("Device Settings")]
		public double AxisAccelerationZ2_m_s
		{
			get
			{
				if ((m_AxisAccelerationZ2_m_s <= 0) && isSettingsReadable())
				{
					double value = 0;
					// The second Z axis (ZAxis1), while AxisAccelerationZ_m_s reads the main one.
					if (m_Pritalio.MotionIO.GetAxisAcceleration(m_Pritalio.ZAxis1.ZAxisCode, ref value) == Result.RESULT_NOERROR)
					{
						m_AxisAccelerationZ2_m_s = value;
					}
				}

				return m_AxisAccelerationZ2_m_s;
			}
			set
			{
				// Unlike the main Z axis, this value is stored without any cap.
				m_AxisAccelerationZ2_m_s = value;
			}
		}

		/// <summary>
		/// set min angle for realized corners
		/// </summary>
		/// <remarks>
		/// Category("Device Settings")
		/// </remarks>
		[Category("Device Settings")]
		public double MinAngleForCorneredMovements_deg
		{
			get { return m_MinAngleForCorneredMovements_deg; }
			set { m_MinAngleForCorneredMovements_deg = value; }
		}

		/// <summary>
		/// ShouldSerializeMinAngleForCorneredMovements_deg
		/// </summary>
		public bool ShouldSerializeMinAngleForCorneredMovements_deg()
		{
			// Written only when the angle is at least -0.001, so slightly negative rounding noise
			// still counts as zero but values such as -1 are skipped. It also needs either no
			// machine, no movement object, or a movement that uses cornered movements.
			return m_MinAngleForCorneredMovements_deg >= -0.001 &&
				   (m_Pritalio == null || m_Pritalio.Movement == null || m_Pritalio.Movement.UsesCorneredMovements);
		}

		/// <summary>
		/// MaxAxisAccelerationXY_m_s
		/// </summary>
		/// <remarks>
		/// Category("Device Settings")
		/// </remarks>
		[Category("Device Settings")]
		public double MaxAxisAccelerationXY_m_s
		{
			// Set this before the accelerations it caps. The XY setter reads it at assignment
			// time, so raising it later does not restore a value that was already capped.
			get { return m_MaxAxisAccelerationXY_m_s; }
			set { m_MaxAxisAccelerationXY_m_s = value; }
		}

		/// <summary>
		/// MaxAxisAccelerationZ_m_s
		/// </summary>
		/// <remarks>
		/// Category("Device Settings")
		/// </remarks>
		[Category("Device Settings")]
		public double MaxAxisAccelerationZ_m_s
		{
			get { return m_MaxAxisAccelerationZ_m_s; }
			set { m_MaxAxisAccelerationZ_m_s = value; }
		}

        /// <summary>
        /// Expects exactly four timing values in ms. The array counts as unset when it is null, has
        /// fewer than four entries, or its first entry is negative.
        /// </summary>
        [Category("Device Settings")]
        public double[] MillingTimes_ms
        {
            get
            {
                if (m_MillingTimes_ms == null || m_MillingTimes_ms.Length < 4 || m_MillingTimes_ms[0] < 0)
                {
                    // While m_IsCurrentlySynchronizing is set, no refill happens and the current
                    // field is returned as is, which may be null.
                    if (!m_IsCurrentlySynchronizing)
                    {
                        double milltime0 = -1;
                        double milltime1 = 0;
                        double milltime2 = 0;
                        double milltime3 = 0;
                        if (isSettingsReadable())
                        {
                            // Accepts any result ordered at or above RESULT_NOERROR by the enum's
                            // numeric values. On a lower result the field is left unchanged, so
                            // the next read retries.
                            if (m_Pritalio.MotionIO.GetTimesForMilling(ref milltime0, ref milltime1, ref milltime2, ref milltime3) >= Result.RESULT_NOERROR) 
                            {
                                double[] tmpMillingTimes = new double[4];
                                tmpMillingTimes[0] = milltime0;
                                tmpMillingTimes[1] = milltime1;
                                tmpMillingTimes[2] = milltime2;
                                tmpMillingTimes[3] = milltime3;
                                m_MillingTimes_ms = tmpMillingTimes;
                            }
                        }
                        else
                        {
                            // Without a readable machine, stores the defaults {-1, 0, 0, 0}. The
                            // -1 in the first slot keeps the array counted as unset, so a later
                            // read with a readable machine replaces it.
                            double[] tmp = new double[4];
                            tmp[0] = milltime0;
                            tmp[1] = milltime1;
                            tmp[2] = milltime2;
                            tmp[3] = milltime3;
                            m_MillingTimes_ms = tmp;
                        }
                    }
                }
                return m_MillingTimes_ms;
            }
            set
            {
                // Arrays with fewer than four entries are ignored. Accepted arrays are kept by
                // reference, so later changes to the caller's array show up here.
                if (value.Length >= 4)
                {
                    m_MillingTimes_ms = value;
                }
            }
        }

        /// <summary>
        /// ShouldSerializeMillingTimes_ms
        /// </summary>
        public bool ShouldSerializeMillingTimes_ms()
        {
            // Written only for eC70 systems, or always when no machine is attached.
            return m_Pritalio == null || m_Pritalio.SystemType == MotionIOConstants.SystemType.eC70;
        }
        #endregion
	}
	#endregion
    
}
