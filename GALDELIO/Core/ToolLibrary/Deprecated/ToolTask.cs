/*
 * Holds the settings of one tool task as a flat set of properties: spindle, Z-axis and life-cycle
 * values in the main group, and laser, scanner-move, wobble and air settings in the second group.
 * The properties are shown in a property grid and saved with XML serialization. Many settings come
 * in pairs, a bool or enum property that is serialized but hidden from the grid and a string twin
 * that the grid shows through a type converter and XML ignores. Each setter of a pair rewrites the
 * other's backing field, so both stay in step. Copy pushes this instance's values into another
 * instance in stages: the name, enable flag and categories, then the main values, then the laser
 * values.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;


namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    /// <summary>
    /// XmlSerializer writes public read/write properties, so the bool and enum halves of each pair
    /// are saved. The string halves marked XmlIgnore are rebuilt by those setters when a document
    /// is read back.
    /// </summary>
    [XmlInclude(typeof(ToolTask))]
    [Serializable]
    public class ToolTask
    {
       
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances. It leaves
        /// Categories null and EnableTask false, and only the values reset by InitValues are set.
        /// </summary>
        public ToolTask()
        {
            InitValues();
        }

        /// <summary>
        /// count is the initial capacity of the category list, not its length. The list starts
        /// empty, so new ToolTask(5) gives Categories.Count == 0. A negative count makes the List
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public ToolTask(int count)
        {
            m_Categories = new List<bool>(count);
            // Unlike the parameterless constructor, this one starts the task enabled.
            m_EnableTask = true;
            InitValues();
        }

        /// <summary>
        /// Zeroes the feed, head-down time, penetration, rotation, Z-speed and life-cycle values,
        /// sets the working mode to Lighting and the spindle to Standard100W, and marks the tool
        /// available. Laser, move and wobble settings, name, GUID, enable flag and categories are
        /// left as they are. It writes backing fields directly, so none of the property setters
        /// run.
        /// </summary>
        public void InitValues()
        {
            m_HeadDownTime_ms = 0;
            m_ZPenetrationOffset_mm = 0;
            m_MaxPenetrationDepth2_5D_mm = 0;
            m_RotationSpeed_rpm = 0;
            m_FeedSpeed_mm_s = 0;
            m_MaxLifeCycle_mm = 0;
            m_WorkingMode = WorkingMode.Lighting;
            m_Available = true;
            myCurrentLifeCycle = 0;
            m_ZSpeed_mm_s = 0;
            m_SpindleType = SpindleType.Standard100W;
        }

        /// <summary>
        /// Browsable(false) hides a property from the grid only; XML serialization still writes it.
        /// </summary>
        [Browsable(false)]
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// The GUID reaches a copy through CopyPritalioTask, not through Copy itself.
        /// </summary>
        [Browsable(false)]
        public String GUID
        {
            get { return m_GUID; }
            set { m_GUID = value; }
        }

        [Browsable(false)]
        public bool EnableTask
        {
            set { m_EnableTask = value; }
            get { return m_EnableTask; }
        }

        /// <summary>
        /// Serialized under the element name Categories. The setter keeps the given list object
        /// itself, so the caller and this task share it until Copy gives a target its own list.
        /// </summary>
        [Browsable(false)]
        [XmlElement("Categories")]
        public List<bool> Categories
        {
            set { m_Categories = value; }
            get { return m_Categories; }
        }

        /// <summary>
        /// Copies this task's values into theTask: the argument is the destination, not the source.
        /// Name, enable flag and categories are set here, then CopyPritalioTask and CopyLaserTask
        /// fill the rest. A field that none of these three methods writes keeps its old value in
        /// the target.
        /// </summary>
        public void Copy(ToolTask theTask)
        {
            if (theTask == null)
            {
                // A null target fails with ArgumentException. Its message and parameter name come
                // from the localization singleton.
                throw new ArgumentException(NameAndLocalization.Instance.Argument_Null_Message, NameAndLocalization.Instance.Object_Null_Message);
            }
            theTask.m_Name = m_Name;
            theTask.m_EnableTask = m_EnableTask;
            // Builds a new list so later edits to either task's categories do not reach the other.
            // If Categories is null, as after the parameterless constructor, the List constructor
            // throws ArgumentNullException, so Copy needs a category list to be present.
            theTask.m_Categories = new List<bool>(m_Categories);
            CopyPritalioTask(theTask);
            CopyLaserTask(theTask);
        }

        /// <summary>
        /// Protected, so a derived type can copy just the main group. Besides the spindle and
        /// Z-axis values, it carries the GUID and the current life-cycle counter, so the target
        /// gets the same GUID and count.
        /// </summary>
        protected void CopyPritalioTask(ToolTask theTask)
        {
            if (theTask == null)
            {
                throw new ArgumentException(NameAndLocalization.Instance.Argument_Null_Message, NameAndLocalization.Instance.Object_Null_Message);
            }
            theTask.m_Available = m_Available;
            theTask.m_FeedSpeed_mm_s = m_FeedSpeed_mm_s;
            theTask.m_HeadDownTime_ms = m_HeadDownTime_ms;
            theTask.m_MaxLifeCycle_mm = m_MaxLifeCycle_mm;
            theTask.myCurrentLifeCycle = myCurrentLifeCycle;
            theTask.m_RotationSpeed_rpm = m_RotationSpeed_rpm;
            theTask.m_WorkingMode = m_WorkingMode;
            theTask.m_ZSpeed_mm_s = m_ZSpeed_mm_s;
            theTask.m_ZPenetrationOffset_mm = m_ZPenetrationOffset_mm;
            theTask.m_MaxPenetrationDepth2_5D_mm = m_MaxPenetrationDepth2_5D_mm;
            theTask.m_SpindleType = m_SpindleType;
            theTask.m_GUID = m_GUID;
        }

        #region Main Cat

        /// <summary>
        /// Setting the bool also rebuilds the display text from BoolConverter.YES or NO, so the
        /// grid shows the new state.
        /// </summary>
        [Browsable(false)]
        public bool Available
        {
            set
            {
                m_Available = value;
                m_AvailableStr = m_Available ? BoolConverter.YES : BoolConverter.NO;
            }
            get
            {
                return m_Available;
            }
        }

        /// <summary>
        /// Parses back by exact comparison with BoolConverter.YES, so any other text, null
        /// included, makes the task unavailable. Unlike the other on/off pairs, this pair uses
        /// YES/NO rather than STR_ON/STR_OFF. Because of XmlIgnore, only Available is saved, and
        /// reading it back restores this text through the bool setter.
        /// </summary>
        [XmlIgnore]
        [Browsable(true)]
        [LocCategory("Main_Cat")]
        [LocDisplayName("Available_Name")]
        [LocDescription("Available_Des")]
        [TypeConverter(typeof(BoolConverter))]
        public String AvailableStr
        {
            get { return m_AvailableStr; }
            set
            {
                m_AvailableStr = value;
                m_Available = m_AvailableStr == BoolConverter.YES;
            }
        }

        [LocCategory("Main_Cat")]
        [LocDisplayName("FeedSpeed_Name")]
        [LocDescription("FeedSpeed_Des")]
        [Browsable(true)]
        public double FeedSpeed_mm_s
        {
            get { return m_FeedSpeed_mm_s; }
            set { m_FeedSpeed_mm_s = value; }
        }

        [LocCategory("Main_Cat")]
        [LocDisplayName("HeadDownTime_Name")]
        [LocDescription("HeadDownTime_Des")]
        [Browsable(true)]
        public double HeadDownTime_ms
        {
            get { return m_HeadDownTime_ms; }
            set { m_HeadDownTime_ms = value; }
        }

        [LocCategory("MaxLifeCycle_Cat")]
        [LocDisplayName("MaxLifeCycle_Name")]
        [LocDescription("MaxLifeCycle_Des")]
        [Browsable(true)]
        public double MaxLifeCycle_mm
        {
            get { return m_MaxLifeCycle_mm; }
            set { m_MaxLifeCycle_mm = value; }
        }

        /// <summary>
        /// Stored as a long, while MaxLifeCycle_mm is a double.
        /// </summary>
        [LocCategory("CurrentLifeCycle_Cat")]
        [LocDisplayName("CurrentLifeCycle_Name")]
        [LocDescription("CurrentLifeCycle_Des")]
        [Browsable(true)]
        public long CurrentLifeCycle
        {
            get { return myCurrentLifeCycle; }
            set { myCurrentLifeCycle = value; }
        }

        [LocCategory("Main_Cat")]
        [LocDisplayName("RotSpeed_Name")]
        [LocDescription("RotSpeed_Des")]
        [Browsable(true)]
        public int RotationSpeed_rpm
        {
            get { return m_RotationSpeed_rpm; }
            set { m_RotationSpeed_rpm = value; }
        }

        [LocCategory("WorkingMode_Cat")]
        [LocDisplayName("WorkingMode_Name")]
        [LocDescription("WorkingMode_Des")]
        [Browsable(true)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Mode.WorkingMode WorkingMode
        {
            set { m_WorkingMode = value; }
            get { return m_WorkingMode; }
        }

        [LocCategory("ZTravel_Cat")]
        [LocDisplayName("ZSpeed_Name")]
        [LocDescription("ZSpeed_Des")]
        [Browsable(true)]
        public double ZSpeed_mm_s
        {
            get { return m_ZSpeed_mm_s; }
            set { m_ZSpeed_mm_s = value; }
        }

        [LocCategory("ZPenetrationOffset_Cat")]
        [LocDisplayName("ZPenetrationOffset_Name")]
        [LocDescription("ZPenetrationOffset_Des")]
        [Browsable(true)]
        public double ZPenetrationOffset_mm
        {
            get { return m_ZPenetrationOffset_mm; }
            set { m_ZPenetrationOffset_mm = value; }
        }

        [LocCategory("MaxPenetrationDepth2_5D_Cat")]
        [LocDisplayName("MaxPenetrationDepth2_5D_Name")]
        [LocDescription("MaxPenetrationDepth2_5D_Des")]
        [Browsable(true)]
        public double MaxPenetrationDepth2_5D_mm
        {
            get { return m_MaxPenetrationDepth2_5D_mm; }
            set { m_MaxPenetrationDepth2_5D_mm = value; }
        }
        
        /// <summary>
        /// Hidden from the grid but serialized. InitValues resets it to Standard100W, and
        /// CopyPritalioTask carries it.
        /// </summary>
        [Browsable(false)]
        public SpindleType SpindleType
        {
            get { return m_SpindleType; }
            set { m_SpindleType = value; }
        }

        #endregion

        #region Laser Parameter

         /// <summary>
         /// Each numeric laser setter passes its value through Validate with a label before storing
         /// it. Getters return the stored field directly.
         /// </summary>
         [LocCategory("PowerCat")]
        [LocDisplayName("PowerName")]
         [Browsable(true)]
        [LocDescription("PowerDes")]
        public double Power
        {
            set { powerField = Validate("PowerField", value); }
            get { return powerField; }
        }

        [LocCategory("FrequencyCat")]
        [LocDisplayName("FrequencyName")]
        [LocDescription("FrequencyDes")]
        [Browsable(true)]
        public double Frequency
        {
            set { frequencyField = Validate("FrequencyField", value); }
            get { return frequencyField; }
        }

         
         /// <summary>
         /// Hidden from the grid, and stored without going through Validate.
         /// </summary>
         [Browsable(false)]
         [LocCategory("1. Laser parameters")]
         [LocDescription("Time to stabilize [ms]")]
         [LocDisplayName("Time to stabilize [ms]")]
         public double TimeToStabilize
         {
             set { timeToStabilizeField = value; }
             get { return timeToStabilizeField; }
         }

        [LocCategory("FocusCat")]
        [LocDisplayName("FocusName")]
        [LocDescription("FocusDes")]
        [Browsable(true)]
        public double FocusHeight
        {
            set { FocusHeightField = Validate("FocusHeightField", value); }
            get { return FocusHeightField; }
        }
      
        /// <summary>
        /// ReadOnly(true) stops editing in the grid only. Code can still assign it, and the setter
        /// skips Validate.
        /// </summary>
        [LocCategory("CurrentCat")]
        [LocDisplayName("CurrentName")]
        [LocDescription("CurrentDes")]
        [Browsable(true)]
        [ReadOnly(true)]
        public double Current
        {
            set { currentField = value; }
            get { return currentField; }
        }

        [LocCategory("PulseWidthCat")]
        [LocDisplayName("PulseWidthName")]
        [LocDescription("PulseWidthDes")]
        [Browsable(true)]
        public double PulseWidth
        {
            set { pulseWidthField = Validate("PulseWidthField", value); }
            get { return pulseWidthField; }
        }

        /// <summary>
        /// After storing the speed, the setter calls SetWobbleFreq, which assigns WobbleFreq its
        /// current value through the WobbleFreq setter.
        /// </summary>
        [LocCategory("MarkSpeedCat")]
        [LocDisplayName("MarkSpeedName")]
        [LocDescription("MarkSpeedDes")]
        [Browsable(true)]
        public double MarkSpeed
        {
            set
            {
                markSpeedField = Validate("MarkSpeed", value);
                SetWobbleFreq();
            }
            get { return markSpeedField; }
        }        

        [LocCategory("JumpSpeedCat")]
        [LocDisplayName("JumpSpeedName")]
        [LocDescription("JumpSpeedDes")]
        [Browsable(true)]
        public double JumpSpeed
        {
            set { jumpSpeedField = Validate("JumpSpeed", value); }
            get { return jumpSpeedField; }
        }

        [LocCategory("JumpDelayCat")]
        [LocDisplayName("JumpDelayName")]
        [LocDescription("JumpDelayDes")]
        [Browsable(true)]
        public double JumpDelay
        {
            set { jumpDelayField = Validate("JumpDelay", value); }
            get { return jumpDelayField; }
        }

        [LocCategory("MarkDelayCat")]
        [LocDisplayName("MarkDelayName")]
        [LocDescription("MarkDelayDes")]
        [Browsable(true)]
        public double MarkDelay
        {
            set { markDelayField = Validate("MarkDelay", value); }
            get { return markDelayField; }
        }

        [LocCategory("PolygonDelayCat")]
        [LocDisplayName("PolygonDelayName")]
        [LocDescription("PolygonDelayDes")]
        [Browsable(true)]
        public double PolygonDelay
        {
            set { polygonDelayField = Validate("PolygonDelayField", value); }
            get { return polygonDelayField; }
        }

        /// <summary>
        /// An int, so it uses the int overload of Validate; LaserOnDelay below does the same.
        /// </summary>
        [LocCategory("LaserOffDelayCat")]
        [LocDisplayName("LaserOffDelayName")]
        [LocDescription("LaserOffDelayDes")]
        [Browsable(true)]
        public int LaserOffDelay
        {
            set { laserOffDelayField = Validate("LaserOffDelay", value); }
            get { return laserOffDelayField; }
        }

        [LocCategory("LaserOnDelayCat")]
        [LocDisplayName("LaserOnDelayName")]
        [LocDescription("LaserOnDelayDes")]
        [Browsable(true)]
        public int LaserOnDelay
        {
            set { laserOnDelayField = Validate("LaserOnDelay", value); }
            get { return laserOnDelayField; }
        }

        [LocCategory("BeamDiameterCat")]
        [LocDisplayName("BeamDiameterName")]
        [LocDescription("BeamDiameterDes")]
        [Browsable(true)]
        public double BeamDiameter
        {
            set { beamDiameterField = Validate("BeamDiameterField", value); }
            get { return beamDiameterField; }
        }

        /// <summary>
        /// Setting the bool rebuilds its display text from the localized on and off strings
        /// captured in STR_ON and STR_OFF.
        /// </summary>
        [Browsable(false)]
        public bool Outwart
        {
            set
            {
                outwartField = value;
                m_outwartStr = outwartField ? STR_ON : STR_OFF;
            }

            get
            {
                return outwartField;
            }
        }

        /// <summary>
        /// Only text equal to STR_ON turns the flag on. STR_OFF, any other text, or null turns it
        /// off. Every STR_ON/STR_OFF string twin below parses the same way.
        /// </summary>
        [XmlIgnore]        
        [LocCategory("OutwartCat")]
        [LocDisplayName("OutwartName")]
        [LocDescription("OutwartDes")]
        [TypeConverter(typeof(BoolConverter))]
        [Browsable(true)]
        public String OutwartStr
        {
            get { return m_outwartStr; }
            set
            {
                m_outwartStr = value;
                outwartField = m_outwartStr == STR_ON ? true : false;
            }
        }

        [LocCategory("InnerDiamCat")]
        [LocDisplayName("InnerDiamName")]
        [LocDescription("InnerDiamDes")]
        [Browsable(true)]
        public double InnerDiam
        {
            set { innerDiamField = Validate("InnerDiam", value); }
            get { return innerDiamField; }
        }

        /// <summary>
        /// The grid edits the path through FilteredFileNameEditor. The setter stores whatever
        /// string it is given.
        /// </summary>
        [LocCategory("FileNameCat")]
        [LocDisplayName("FileNameName")]
        [LocDescription("FileNameDes")]
        [Browsable(true)]
        [Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor))]
        public string FileName
        {
            set { fileNameField = value; }
            get { return fileNameField; }
        }

        [LocCategory("DiamFactorCat")]
        [LocDisplayName("DiamFactorName")]
        [LocDescription("DiamFactorDes")]
        [Browsable(true)]
        public double DiamFactor
        {
            set { diamFactorField = Validate("DiamFactor", value); }
            get { return diamFactorField; }
        }

        [LocCategory("NoOfTurnsCat")]
        [LocDisplayName("NoOfTurnsName")]
        [LocDescription("NoOfTurnsDes")]
        [Browsable(true)]
        public double NoOfTurns
        {
            set { noOfTurnsField = Validate("NoOfTurns", value); }
            get { return noOfTurnsField; }
        }

        /// <summary>
        /// Maps the displayed resource text to a DrillType. Setting Resources.LaserCutBridges, for
        /// example, gives DrillType.Mill. Text that matches none of the four resource strings, null
        /// included, falls back to DrillType.Laser.
        /// </summary>
        [XmlIgnore]        
        [LocCategory("DrillTypeCat")]
        [LocDisplayName("DrillTypeName")]
        [LocDescription("DrillTypeDes")]
        [Browsable(true)]
        [TypeConverter(typeof(DrillTypeConverter))]
        public String DrillTypeString
        {
            set
            {
                if (value == Resources.LaserCutCircle)
                {
                    m_drillType = DrillType.Laser;
                }
                else if (value == Resources.LaserCutBridges)
                {
                    m_drillType = DrillType.Mill;
                }
                else if (value == Resources.LaserCutBridgesAndCircle)
                {
                    m_drillType = DrillType.LaserAndMill;
                }
                else if (value == Resources.MechanicalMicroDrill)
                {
                    m_drillType = DrillType.ScannerMillingStd;
                }
                else
                {
                    m_drillType = DrillType.Laser;
                }
                // Stored after the match, so the getter returns exactly the text that was set,
                // even when the type fell back to Laser.
                m_drillTypeStr = value;
            }
            get { return m_drillTypeStr; }
        }

        /// <summary>
        /// The reverse of DrillTypeString for the four listed values. Any other enum value changes
        /// the stored type but leaves the previous display text in place. This is the half that XML
        /// saves, so loading a task rebuilds the text here.
        /// </summary>
        [Browsable(false)]
        public DrillType DrillType
        {
            set
            {
                if (value == DrillType.Laser)
                {
                    m_drillTypeStr = Resources.LaserCutCircle;
                }
                else if (value == DrillType.Mill)
                {
                    m_drillTypeStr = Resources.LaserCutBridges;
                }
                else if (value == DrillType.LaserAndMill)
                {
                    m_drillTypeStr = Resources.LaserCutBridgesAndCircle;
                }
                else if (value == DrillType.ScannerMillingStd)
                {
                    m_drillTypeStr = Resources.MechanicalMicroDrill;
                }
                m_drillType = value;
            }
            get { return m_drillType; }
        }

        /// <summary>
        /// Same pairing as Outwart: the bool is serialized, and its setter writes the text that
        /// StartMovesStr shows. EndMoves, PolygonMoves, PolygonMinAngleEnable, Wobble and
        /// AirPressure follow this pattern.
        /// </summary>
        [Browsable(false)]
        public bool StartMoves
        {
            set
            {
                m_StartMovesEnabled = value;
                m_StartMovesEnabledStr = m_StartMovesEnabled ? STR_ON : STR_OFF;
            }
            get { return m_StartMovesEnabled; }
        }

        [XmlIgnore]        
        [LocCategory("StartMoveEnCat")]
        [LocDisplayName("StartMoveEnName")]
        [LocDescription("StartMoveEnDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String StartMovesStr
        {
            set 
            {
                m_StartMovesEnabledStr = value;
                m_StartMovesEnabled = m_StartMovesEnabledStr == STR_ON ? true : false;
            }
            get { return m_StartMovesEnabledStr; }
        }

        [LocCategory("StartMoveLengthCat")]
        [LocDisplayName("StartMoveLengthName")]
        [LocDescription("StartMoveLengthDes")]
        [Browsable(true)]
        public double StartMovesLen
        {
            set { m_StartMovesLen = Validate("StartMovesLen", value); }
            get { return m_StartMovesLen; }
        }

        [Browsable(false)]
        public bool EndMoves
        {
            set 
            {
                m_EndMovesEnabled = value;
                m_EndMovesEnabledStr = m_EndMovesEnabled ? STR_ON : STR_OFF;
            }
            
            get { return m_EndMovesEnabled; }
        }

        [XmlIgnore]        
        [LocCategory("EndMoveEnCat")]
        [LocDisplayName("EndMoveEnName")]
        [LocDescription("EndMoveEnDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String EndMovesStr
        {
            set 
            {
                m_EndMovesEnabledStr = value;
                m_EndMovesEnabled = m_EndMovesEnabledStr == STR_ON ? true : false;
            }
            get { return m_EndMovesEnabledStr; }
        }

        [LocCategory("EndMoveLengthCat")]
        [LocDisplayName("EndMoveLengthName")]
        [LocDescription("EndMoveLengthDes")]
        [Browsable(true)]
        public double EndMovesLen
        {
            set { m_EndMovesLen = Validate("EndMovesLen", value); }
            get { return m_EndMovesLen; }
        }

        /// <summary>
        /// Only the localized EmcoMove text selects ScannerMoveType.EmcoMove. Any other text,
        /// including the AbsoluteMove text or null, selects AbsoluteMove. The end, polygon start
        /// and polygon end move types parse the same way.
        /// </summary>
        [XmlIgnore]        
        [LocCategory("StartMoveTypeCat")]
        [LocDisplayName("StartMoveTypeName")]
        [LocDescription("StartMoveTypeDes")]
        [TypeConverter(typeof(MoveTypeConverter))]
        [Browsable(true)]
        public String StartMoveTypeStr
        {
            set 
            {
                // NameAndLocalization.Instance is read on every call, so this compares against
                // whatever text it returns now. STR_ON and STR_OFF, by contrast, were captured
                // once.
                if (value == NameAndLocalization.Instance.EmcoMove)
                {
                    m_StartMoveType = ScannerMoveType.EmcoMove;
                }
                else
                {
                    m_StartMoveType = ScannerMoveType.AbsoluteMove;
                }

                m_StartMoveTypeStr = value;
            }

            get { return m_StartMoveTypeStr; }
        }

        /// <summary>
        /// Any value other than EmcoMove gets the AbsoluteMove text. An enum value outside these
        /// two therefore shows as AbsoluteMove while the field keeps the real value.
        /// </summary>
        [Browsable(false)]
        public ScannerMoveType StartMoveType
        {
            set
            {
                m_StartMoveType = value;

                if (m_StartMoveType == ScannerMoveType.EmcoMove)
                {
                    m_StartMoveTypeStr = NameAndLocalization.Instance.EmcoMove;
                }
                else
                {
                    m_StartMoveTypeStr = NameAndLocalization.Instance.AbsoluteMove;
                }
            }
            get { return m_StartMoveType; }
        }


        [XmlIgnore]        
        [LocCategory("EndMoveTypeCat")]
        [LocDisplayName("EndMoveTypeName")]
        [LocDescription("EndMoveTypeDes")]
        [TypeConverter(typeof(MoveTypeConverter))]
        [Browsable(true)]
        public String EndMoveTypeStr
        {
            set
            {
                if (value == NameAndLocalization.Instance.EmcoMove)
                {
                    m_EndMoveType = ScannerMoveType.EmcoMove;
                }
                else
                {
                    m_EndMoveType = ScannerMoveType.AbsoluteMove;
                }
                m_EndMoveTypeStr = value;
            }
            get { return m_EndMoveTypeStr; }
        }

        [Browsable(false)]
        public ScannerMoveType EndMoveType
        {
            set
            {
                m_EndMoveType = value;

                if (m_EndMoveType == ScannerMoveType.EmcoMove)
                {
                    m_EndMoveTypeStr = NameAndLocalization.Instance.EmcoMove;
                }
                else
                {
                    m_EndMoveTypeStr = NameAndLocalization.Instance.AbsoluteMove;
                }
            }
            get { return m_EndMoveType; }
        }

        [Browsable(false)]
        public bool PolygonMoves
        {
            set
            {
                m_PolygonMovesEnabled = value;
                m_PolygonMovesEnabledStr = m_PolygonMovesEnabled ? STR_ON : STR_OFF;
            }
            get { return m_PolygonMovesEnabled; }
        }

        [XmlIgnore]        
        [LocCategory("PolygonMovesCat")]
        [LocDisplayName("PolygonMovesName")]
        [LocDescription("PolygonMovesDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String PolygonMovesStr
        {
            set 
            {
                m_PolygonMovesEnabledStr = value;
                m_PolygonMovesEnabled = m_PolygonMovesEnabledStr == STR_ON ? true : false;
            }
            get { return m_PolygonMovesEnabledStr; }
        }

        [LocCategory("PolygonStartMoveLenCat")]
        [LocDisplayName("PolygonStartMoveLenName")]
        [LocDescription("PolygonStartMoveLenDes")]
        [Browsable(true)]
        public double PolygonStartMovesLen
        {
            set { m_PolygonStartMovesLen = Validate("PolygonStartMovesLen", value); }
            get { return m_PolygonStartMovesLen; }
        }

        [LocCategory("PolygonEndMoveLenCat")]
        [LocDisplayName("PolygonEndMoveLenName")]
        [LocDescription("PolygonEndMoveLenDes")]
        [Browsable(true)]
        public double PolygonEndMovesLen
        {
            set { m_PolygonEndMovesLen = Validate("PolygonEndMovesLen", value); }
            get { return m_PolygonEndMovesLen; }
        }
                
        [XmlIgnore]        
        [LocCategory("PolygonStartMoveTypeCat")]
        [LocDisplayName("PolygonStartMoveTypeName")]
        [LocDescription("PolygonStartMoveTypeDes")]
        [TypeConverter(typeof(MoveTypeConverter))]
        [Browsable(true)]
        public String PolygonStartMoveTypeStr
        {
            set
            {
                // Stores the text before comparing it, the reverse of the order in
                // StartMoveTypeStr. The resulting field values are the same.
                m_PolygonStartMoveTypeStr = value;

                if (m_PolygonStartMoveTypeStr == NameAndLocalization.Instance.EmcoMove)
                {
                    m_PolygonStartMoveType = ScannerMoveType.EmcoMove;
                }
                else
                {
                    m_PolygonStartMoveType = ScannerMoveType.AbsoluteMove;
                }
            }
            get { return m_PolygonStartMoveTypeStr; }
        }

        [Browsable(false)]
        public ScannerMoveType PolygonStartMoveType
        {
            set
            {
                m_PolygonStartMoveType = value;

                if (m_PolygonStartMoveType == ScannerMoveType.EmcoMove)
                {
                    m_PolygonStartMoveTypeStr = NameAndLocalization.Instance.EmcoMove;
                }
                else
                {
                    m_PolygonStartMoveTypeStr = NameAndLocalization.Instance.AbsoluteMove;
                }
            }
            get { return m_PolygonStartMoveType; }
        }

        [XmlIgnore]        
        [LocCategory("PolygonEndMoveTypeCat")]
        [LocDisplayName("PolygonEndMoveTypeName")]
        [LocDescription("PolygonEndMoveTypeDes")]
        [TypeConverter(typeof(MoveTypeConverter))]
        [Browsable(true)]
        public String PolygonEndMoveTypeStr
        {
            set
            {
                m_PolygonEndMoveTypeStr = value;

                if (m_PolygonEndMoveTypeStr == NameAndLocalization.Instance.EmcoMove)
                {
                    m_PolygonEndMoveType = ScannerMoveType.EmcoMove;
                }
                else
                {
                    m_PolygonEndMoveType = ScannerMoveType.AbsoluteMove;
                }
            }
            get { return m_PolygonEndMoveTypeStr; }
        }

        [Browsable(false)]
        public ScannerMoveType PolygonEndMoveType
        {
            set
            {
                m_PolygonEndMoveType = value;

                if (m_PolygonEndMoveType == ScannerMoveType.EmcoMove)
                {
                    m_PolygonEndMoveTypeStr = NameAndLocalization.Instance.EmcoMove;
                }
                else
                {
                    m_PolygonEndMoveTypeStr = NameAndLocalization.Instance.AbsoluteMove;
                }
            }
            get { return m_PolygonEndMoveType; }
        }

        [Browsable(false)]
        public bool PolygonMinAngleEnable
        {
            set
            {
                m_PolygonMinAngleEnable = value;
                m_PolygonMinAngleEnableStr = m_PolygonMinAngleEnable ? STR_ON : STR_OFF;
            }
            get { return m_PolygonMinAngleEnable; }
        }

        [XmlIgnore]        
        [LocCategory("PolygonMinAngleEnableCat")]
        [LocDisplayName("PolygonMinAngleEnableName")]
        [LocDescription("PolygonMinAngleEnableDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String PolygonMinAngleEnableStr
        {
            set
            {
                m_PolygonMinAngleEnableStr = value;
                m_PolygonMinAngleEnable = m_PolygonMinAngleEnableStr == STR_ON ? true : false;
            }
            get { return m_PolygonMinAngleEnableStr; }
        }

        /// <summary>
        /// Stored without going through Validate. The matching enable flag starts on, with its text
        /// set to STR_ON by the field initializers.
        /// </summary>
        [LocCategory("PolygonMinAngleCat")]
        [LocDisplayName("PolygonMinAngleName")]
        [LocDescription("PolygonMinAngleDes")]
        [Browsable(true)]
        public double PolygonMinAngle
        {
            set { m_PolygonMinAngle_deg = value; }
            get { return m_PolygonMinAngle_deg; }
        }

        [Browsable(false)]
        public bool Wobble
        {
            set 
            {
                wobbleField = value;
                m_wobbleStr = wobbleField ? STR_ON : STR_OFF; 
            }

            get { return wobbleField; }
        }

        [XmlIgnore]        
        [LocCategory("WobbleEnCat")]
        [LocDisplayName("WobbleEnName")]
        [LocDescription("WobbleEnDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String WobbleStr
        {
            set
            {
                m_wobbleStr = value;
                wobbleField = m_wobbleStr == STR_ON ? true : false;
            }
            get { return m_wobbleStr; }
        }

        /// <summary>
        /// After storing the amplitude, the setter assigns AmplitudeDistance its own value. That
        /// runs the AmplitudeDistance setter, which validates it again and calls SetWobbleFreq.
        /// </summary>
        [LocCategory("WobbleAmpCat")]
        [LocDisplayName("WobbleAmpName")]
        [LocDescription("WobbleAmpDes")]
        [Browsable(true)]
        public double WobbleAmp
        {
            set { wobbleAmpField = Validate("WobbleAmpField", value); AmplitudeDistance = AmplitudeDistance; }
            get { return wobbleAmpField; }
        }

        [LocCategory("AmplitudeDistanceCat")]
        [LocDisplayName("AmplitudeDistanceName")]
        [LocDescription("AmplitudeDistanceDes")]
        [Browsable(true)]
        public double AmplitudeDistance
        {
            set { amplitudeDistanceField = Validate("AmplitudeDistance", value); SetWobbleFreq(); }
            get { return amplitudeDistanceField; }
        }

        /// <summary>
        /// ReadOnly in the grid. Besides direct assignment, SetWobbleFreq writes it from the
        /// MarkSpeed and AmplitudeDistance setters.
        /// </summary>
        [LocCategory("WobbleFreqCat")]
        [LocDisplayName("WobbleFreqName")]
        [LocDescription("WobbleFreqDes")]
        [Browsable(true)]
        [ReadOnly(true)]
        public double WobbleFreq
        {
            set { wobbleFreqField = Validate("WobbleFreqField", value);}
            get { return wobbleFreqField; }
        }

        
        /// <summary>
        /// Builds its text from value rather than from the field. Both hold the same bool at that
        /// point, so the result is the same.
        /// </summary>
        [Browsable(false)]
        public bool AirPressure
        {
            set 
            {
                airPressureField = value;
                m_airPressureStr = value ? STR_ON : STR_OFF;
            }
            get 
            {
                return airPressureField;
            }
        }

        [XmlIgnore]        
        [LocCategory("AirPressureCat")]
        [LocDisplayName("AirPressureName")]
        [LocDescription("AirPressureDes")]
        [Browsable(true)]
        [TypeConverter(typeof(BoolConverter))]
        public String AirPressureStr
        {
            set 
            {
                m_airPressureStr = value;
                airPressureField = m_airPressureStr == STR_ON ? true : false;
            }
            get { return m_airPressureStr; }
        }

        [LocCategory("DelayCat")]
        [LocDisplayName("DelayName")]
        [LocDescription("DelayDes")]
        [Browsable(true)]
        public double Delay
        {
            set { delayField = Validate("Delay", value); }
            get { return delayField; }
        }

        /// <summary>
        /// Marked Visible for designer serialization. It is a double, so a fractional repeat count
        /// can be stored.
        /// </summary>
        [LocCategory("RepeatCat")]
        [LocDisplayName("RepeatName")]
        [LocDescription("RepeatDes")]
        [Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public double Repeat
        {
            set { repeatField = Validate("Repeat", value); }
            get { return repeatField; }
        }

        private double Validate(String strItem, double newValue)
        {
            return newValue;
        }

        private int Validate(String strItem, int newValue)
        {
            return newValue;
        }

        private void SetWobbleFreq()
        {
            WobbleFreq = wobbleFreqField;
        }

        /// <summary>
        /// Copies the laser, move and wobble settings field by field, skipping Validate. The start
        /// and end move flags and types, the polygon move flags and types, the polygon min-angle
        /// flag and the drill type go through their property setters instead. That way the target's
        /// display strings for those pairs are rebuilt to match.
        /// </summary>
        private void CopyLaserTask(ToolTask theTask)
        {
            theTask.airPressureField = airPressureField;
            theTask.powerField = powerField;
            theTask.frequencyField = frequencyField;
            theTask.beamDiameterField = beamDiameterField;
            theTask.FocusHeightField = FocusHeightField;
            theTask.currentField = currentField;
            theTask.pulseWidthField = pulseWidthField;
            theTask.markSpeedField = markSpeedField;
            theTask.jumpSpeedField = jumpSpeedField;
            theTask.jumpDelayField = jumpDelayField;
            theTask.markDelayField = markDelayField;
            theTask.polygonDelayField = polygonDelayField;
            theTask.laserOffDelayField = laserOffDelayField;
            theTask.laserOnDelayField = laserOnDelayField;
            theTask.outlineCircleField = outlineCircleField;
            theTask.fileField = fileField;
            theTask.outwartField = outwartField;

            theTask.innerDiamField = innerDiamField;
            theTask.fileNameField = fileNameField;
            theTask.diamFactorField = diamFactorField;
            theTask.noOfTurnsField = noOfTurnsField;
            // The move lengths next to each flag are copied as raw fields, while the flag goes
            // through its setter to refresh its text.
            theTask.StartMoves = StartMoves;
            theTask.m_StartMovesLen = m_StartMovesLen;
            theTask.EndMoves = EndMoves;
            theTask.m_EndMovesLen = m_EndMovesLen;
            theTask.StartMoveType = StartMoveType;
            theTask.EndMoveType = EndMoveType;
            theTask.PolygonMoves = PolygonMoves;
            theTask.m_PolygonStartMovesLen = m_PolygonStartMovesLen;
            theTask.m_PolygonEndMovesLen = m_PolygonEndMovesLen;
            theTask.PolygonStartMoveType = PolygonStartMoveType;
            theTask.PolygonEndMoveType = PolygonEndMoveType;
            theTask.PolygonMinAngleEnable = PolygonMinAngleEnable;
            theTask.timeToStabilizeField = timeToStabilizeField;
            theTask.m_PolygonMinAngle_deg = m_PolygonMinAngle_deg;
            theTask.wobbleField = wobbleField;
            theTask.wobbleAmpField = wobbleAmpField;
            theTask.wobbleFreqField = wobbleFreqField;
            theTask.delayField = delayField;
            theTask.repeatField = repeatField;
            theTask.nameField = nameField;
            // Passing through the DrillType setter rebuilds the target's DrillTypeString from the
            // resource text for the four listed values.
            theTask.DrillType = m_drillType;
            theTask.amplitudeDistanceField = amplitudeDistanceField;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Protected, so derived types can read or write the name without going through the
        /// property.
        /// </summary>
        protected String m_Name;

        private bool m_EnableTask;

        /// <summary>
        /// Null after the parameterless constructor until Categories is assigned or filled by
        /// deserialization.
        /// </summary>
        private List<bool> m_Categories;

        private String m_GUID;

        private bool m_Available;

        private String m_AvailableStr;

        private double m_FeedSpeed_mm_s;

        private double m_HeadDownTime_ms;

        private double m_MaxLifeCycle_mm;

        /// <summary>
        /// Counter behind CurrentLifeCycle. CopyPritalioTask carries it, but InitValues resets it
        /// to zero.
        /// </summary>
        private long myCurrentLifeCycle;

        private int m_RotationSpeed_rpm;

        private WorkingMode m_WorkingMode;

        private double m_ZSpeed_mm_s;

        private double m_ZPenetrationOffset_mm;

        private double m_MaxPenetrationDepth2_5D_mm;

        private SpindleType m_SpindleType;

        /// <summary>
        /// Read once from NameAndLocalization.Instance when the type is initialized, and STR_OFF
        /// likewise. The on/off setters build and parse text against these captured values, so text
        /// changed later in the localization source no longer parses as on.
        /// </summary>
        public static readonly string STR_ON = NameAndLocalization.Instance.On;

        public static readonly string STR_OFF = NameAndLocalization.Instance.Off;

        /// <summary>
        /// Backing fields for the laser group. CopyLaserTask names each field it carries, so a new
        /// field needs an entry there to survive Copy.
        /// </summary>
        private bool airPressureField;
        private double powerField;
        private double frequencyField;
        private double timeToStabilizeField;
        private double beamDiameterField;
        private double FocusHeightField;
        private double currentField;
        private double pulseWidthField;
        private double markSpeedField;
        private double jumpSpeedField;
        private double jumpDelayField;
        private double markDelayField;
        private double polygonDelayField;
        private int laserOffDelayField;
        private int laserOnDelayField;
        private bool outlineCircleField;
        private bool fileField;
        private bool outwartField;
        private String m_outwartStr;
        private double innerDiamField;
        private String fileNameField;
        private double diamFactorField;
        private double noOfTurnsField;
        private bool wobbleField;
        private String m_wobbleStr;
        private double wobbleAmpField;
        private double wobbleFreqField;
        private double amplitudeDistanceField;
        private double delayField;
        private double repeatField;
        private string nameField;
        /// <summary>
        /// A public field, so XmlSerializer writes it along with the properties. Copy does not
        /// carry it to the target.
        /// </summary>
        public String ToolClassId;

        private String m_drillTypeStr;
        /// <summary>
        /// Starts as Laser, the same type DrillTypeString falls back to for unknown text.
        /// </summary>
        private DrillType m_drillType = DrillType.Laser;
        private String m_airPressureStr;

        private bool m_StartMovesEnabled;
        private String m_StartMovesEnabledStr;
        private double m_StartMovesLen;

        private bool m_EndMovesEnabled;
        private String m_EndMovesEnabledStr;
        private double m_EndMovesLen;

        private ScannerMoveType m_StartMoveType;
        private String m_StartMoveTypeStr;

        private ScannerMoveType m_EndMoveType;
        private String m_EndMoveTypeStr;

        private bool m_PolygonMovesEnabled;
        private String m_PolygonMovesEnabledStr;
        private double m_PolygonStartMovesLen;
        private double m_PolygonEndMovesLen;

        private ScannerMoveType m_PolygonStartMoveType;
        private String m_PolygonStartMoveTypeStr;

        private ScannerMoveType m_PolygonEndMoveType;
        private String m_PolygonEndMoveTypeStr;

        /// <summary>
        /// Starts enabled, with its text initialized to STR_ON to match. The static STR_ON is
        /// already set when instance initializers run, so the text is never taken from an
        /// uninitialized static.
        /// </summary>
        private bool m_PolygonMinAngleEnable = true;
        private String m_PolygonMinAngleEnableStr = STR_ON;
        private double m_PolygonMinAngle_deg;

        /// <summary>
        /// A public field, serialized like ToolClassId, and likewise not carried by Copy.
        /// </summary>
        public String MaterialGUID;

        #endregion
    }
}
