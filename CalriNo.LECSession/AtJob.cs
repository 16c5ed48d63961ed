/*
 * Turns job XML into controller commands and serializes them, keeping the conversion state on a
 * shared Session. The two FromXML overloads read elements one at a time, map each name to an
 * opcode and split its text into parameters. They check the parameter count and rewrite some
 * values before adding an AtCommand to a new AtObject, which is then appended to the job.
 * List-style elements go to dedicated parsers. Coordinates pass through unit conversion,
 * relative-to-absolute, matrix/offset/origin transform and range clipping, and the session's last
 * destination ties each move to the one before it. Call ToBeginJobCommands, then ToCommands, then
 * ToEndJobCommands: the first clears the remembered first absolute jump, the second fills it, and
 * the third reads it.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Globalization;
using CalriNo.CommonLib.General;
using CalriNo.CommonLib.Protocol;

namespace CalriNo.LECSession
{
	/// <summary>
	/// AT Job Class
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)] 
	public sealed class AtJob
	{
		/// <summary>
		/// Static and public, so every AtJob shares this value. FromXML tests its leading
		/// characters to decide whether limit parameters above 1000 are scaled down by 1024.
		/// </summary>
		public static string FPGAFirmwareVersion = "200";
		/// <summary>
		/// Session holding the state shared across parsing calls: mark/jump parameters, raster mode
		/// and parameter, pixel map and the last destination. Only the Session constructor sets it,
		/// and the XML parsers read it throughout.
		/// </summary>
		private Session poSession;

		/// <summary>
		/// Fixed en-US culture for number parsing. Every parse first replaces ',' with '.', so
		/// "1,5" and "1.5" both read as 1.5 whatever the machine's culture is.
		/// </summary>
		private CultureInfo usCulture = new CultureInfo("en-US", false);

		/// <summary>
		/// MOTF settings read by ToBeginJobCommands and ToEndJobCommands. A wait count or wait
		/// trigger of zero means no wait command is emitted.
		/// </summary>
		private bool m_bEnableMOTF = false;
		private int m_iMOTFWaitForCount = 0;
		private int m_iMOTFWaitForTrigger = 0;

		/// <summary>
		/// External start settings. ToBeginJobCommands emits the external start block only when
		/// m_bExternalStart is true, and then uses the port, debounce, trigger mode and timeout
		/// below.
		/// </summary>
		private bool m_bExternalStart = false;
		private int m_iExternalPort = 0;
		private int m_iExternalDebounce = 5;
		/// <summary>
		/// The trigger mode ends up in the high byte of the extStartLoop port word, so this default
		/// 3 with port 2 gives 3*256+2 = 770.
		/// </summary>
		private int m_iTriggerMode = 3; // default is external trigger
		private UInt32 m_iExternalStartTimeout = 0;

		private int cacheSize = 0;

		private string m_strJobName = "";
		private bool m_bOverwrite = false;

		/// <summary>
		/// Ordered AtObject list that makes up the job. The indexer, Add, Size and ToCommands all
		/// work on it in insertion order.
		/// </summary>
		ArrayList m_lstObjects = new ArrayList();

		/// <summary>
		/// Passed as the third argument of XmlHelper.getElementParams for lists whose length is not
		/// fixed, where other calls pass a small fixed count.
		/// </summary>
		private UInt32 uiMaxInt = 0xffffffff;

		/// <summary>
		/// ToCommands overwrites this with each object's TotalExecutionTime in turn. After a call
		/// it holds the last object's value, not a sum.
		/// </summary>
		private UInt32 totalExecutionTime = 0;

		private AtObject oGlobalObject = new AtObject();

		/// <summary>
		/// First long_jump_abs or long_jump_abs3 command that ToCommands found. ToBeginJobCommands
		/// clears it, and ToEndJobCommands copies its coordinates into a moveMark when MOTF is
		/// enabled.
		/// </summary>
		private AtCommand m_oFirstJumpAbs = null;
		
		///////////////////////////////////

		///
		public AtJob()
		{
		}
		/// <summary>
		/// This is the only constructor that sets the session. FromXML and every helper that reads
		/// session state need an AtJob built this way.
		/// </summary>
		public AtJob(Session oSession)
		{
			poSession = oSession;
		}

		#region Property

		// AT Job should be executed in MOTF mode
		public bool EnableMOTF
		{
			get{return m_bEnableMOTF;}
			set{m_bEnableMOTF = value;}
		}
		// Job execution should wait until pick count has been received before the job is started
		public int MOTFWaitForCount
		{
			get{return m_iMOTFWaitForCount;}
			set{m_iMOTFWaitForCount = value;}
		}
		// Job execution should wait until a given trigger has been received before the job is started
		public int MOTFWaitForTrigger
		{
			get{return m_iMOTFWaitForTrigger;}
			set{m_iMOTFWaitForTrigger = value;}
		}

		// This job should be started by an external signal
		public bool ExternalStart
		{
			get{return m_bExternalStart;}
			set{m_bExternalStart = value;}
		}
		// Port number to be polled for external start signal
		public int ExternalPort
		{
			get{return m_iExternalPort;}
			set{m_iExternalPort = value;}
		}
		// debounce time in microsec
		public int ExternalStartDebounce
		{
			get{return m_iExternalDebounce;}
			set{m_iExternalDebounce = value;}
		}
		// external start mode
		public int TriggerMode
		{
			get{return m_iTriggerMode;}
			set{m_iTriggerMode = value;}
		}	
		// start timeout in microsec
		public UInt32 ExternalStartTimeout
		{
			get{return m_iExternalStartTimeout;}
			set{m_iExternalStartTimeout = value;}
		}

		// Hardware specific Cache size
		public int CacheSize
		{
			get{return cacheSize;}
			set{cacheSize = value;}
		}
		// Job Name
		public string JobName
		{
			get{return m_strJobName;}
			set{m_strJobName = value;}
		}
		// false:add Job to the ATObject, true:overwrite the Object with the Job data
		public bool Overwrite
		{
			get{ return m_bOverwrite;}
			set{ m_bOverwrite = value;}
		}

		/// <summary>
		/// Meaningful only after ToCommands has run, because that is the only place the backing
		/// field is set.
		/// </summary>
		public UInt32 TotalExecutionTime
		{
			get{ return totalExecutionTime;}
		}

		#endregion

		///////////////////////////////////
		#region Helpers

		public object this [int idx]
		{
			get
			{
				// Out-of-range reads throw InvalidOperationException instead of the
				// ArgumentOutOfRangeException that ArrayList would raise.
				if (idx > -1 && idx < m_lstObjects.Count)
					return m_lstObjects[idx];
				else throw new System.InvalidOperationException("[AtJob.get_Item] Index out of range");
			}
			set
			{
				// Writing at index Count appends, so the list can grow one slot at a time through
				// the indexer. Any index beyond Count throws.
				if(idx > -1 && idx < m_lstObjects.Count)
					m_lstObjects[idx] = value;
				else if(idx == m_lstObjects.Count)
					m_lstObjects.Add(value);
				else throw new System.InvalidOperationException("[AtJob.set_Item] Index out of range");
			}
		}
		/// <summary>
		/// Returns the index the object was stored at, as reported by ArrayList.Add.
		/// </summary>
		public int Add(AtObject poObject)
		{
			return m_lstObjects.Add(poObject);
		}
		public void Clear()
		{
			m_lstObjects.Clear();
		}
		///
		public int Size
		{
			get
			{
				// Adds up every object's Size, then one labelObject and one endObject opcode,
				// matching the wrapper that the begin and end commands put around the objects. The
				// optional external start, MOTF and moveMark commands are not included in this
				// total.
				int iSize=0;
					foreach(AtObject oObject in m_lstObjects)
						iSize += oObject.Size;
				return iSize + AtCommand.OpcodeSize(LECOpcodes.labelObject) + AtCommand.OpcodeSize(LECOpcodes.endObject);
			}
		}		// return total size of object in bytes

		///
		public byte[] ToBytes()
		{
			// Serializes only the object commands. Begin and end job commands are built and
			// serialized separately. Going through ToCommands also updates TotalExecutionTime and
			// the remembered first absolute jump.
			return ToBytes(ToCommands());
		}
		///
		public byte[] ToBytes(ArrayList plstCommands)
		{
			// Works in two passes. The first serializes each command and totals the length; the
			// second allocates one array and copies the pieces in list order. An empty list yields
			// an empty array.
			int iByteCount=0;
			ArrayList lstBytes = new ArrayList();

			foreach(AtCommand oCommand in plstCommands)
			{
				byte[] pbyData = oCommand.ToBytes();
				iByteCount += pbyData.Length;
				lstBytes.Add(pbyData);
			}
			byte[] pbyObject = new byte[iByteCount];
			int iOffset=0;
			foreach(byte [] pbyData in lstBytes)
			{
				Array.Copy(pbyData, 0, pbyObject, iOffset, pbyData.Length);
				iOffset += pbyData.Length;
			}
			return pbyObject;
		}

		///
		public ArrayList ToCommands()
		{
			// Flattens the job: each object's commands are added after those of the objects before
			// it, so object order is kept.
			ArrayList lstCommands = new ArrayList();
			foreach(AtObject oObject in m_lstObjects)
			{
				ArrayList tmpcmds=oObject.ToCommands();

				lstCommands.InsertRange(lstCommands.Count, tmpcmds);

				totalExecutionTime = oObject.TotalExecutionTime;
			}
			// Searches only while nothing is remembered. Repeated calls keep the first jump found
			// until ToBeginJobCommands clears it.
			if(m_oFirstJumpAbs == null)
			{
				foreach(AtCommand item in lstCommands)
				{
					if(item.Opcode == LECOpcodes.long_jump_abs || item.Opcode == LECOpcodes.long_jump_abs3)
					{
						m_oFirstJumpAbs = item;
						break;
					}
				}
			}
			return lstCommands;
		}

		///
		public ArrayList ToBeginJobCommands()
		{
			ArrayList lstCommands = new ArrayList();
			AtCommand oCommand = null;
			// Clearing here lets the next ToCommands call pick up the first absolute jump of the
			// current commands, rather than one left over from an earlier build.
			m_oFirstJumpAbs = null;
			// External start block, placed before labelObject. It sets the sync output and input
			// function, waits in extStartLoop, then undoes the input function and the sync output
			// in reverse order.
			if(ExternalStart)
			{
				// set external start port
				oCommand = new AtCommand(LECOpcodes.setExtSyncOut, (short)0, (short)1);
				lstCommands.Add(oCommand);
				// input func extstart
				oCommand = new AtCommand(LECOpcodes.setInputFunc, (short)2, 0xffff );
				lstCommands.Add(oCommand);
				// Puts the trigger mode in the high byte and the port in the low byte: mode 3 and
				// port 1 give 3*256+1 = 769. The short casts keep only 16 bits.
				short prt =(short) (TriggerMode * 256);
				prt += (short)ExternalPort;
				oCommand = new  AtCommand(LECOpcodes.extStartLoop, prt, m_iExternalStartTimeout, (uint)ExternalStartDebounce );
				lstCommands.Add(oCommand);
				// undo input func
				oCommand = new AtCommand(LECOpcodes.setInputFunc, (short)3, 0xffff );
				lstCommands.Add(oCommand);
				// unset external start port
				oCommand = new AtCommand(LECOpcodes.setExtSyncOut, (short)0, (short)0);
				lstCommands.Add(oCommand);
			}
			// labelObject always opens the object and the MOTF commands follow it.
			// ToEndJobCommands adds the matching endObject.
			oCommand = new AtCommand(LECOpcodes.labelObject);
			lstCommands.Add(oCommand);
			
			if(EnableMOTF)
			{
				oCommand = new AtCommand(LECOpcodes.setMotf, (short)1);
				lstCommands.Add(oCommand);
			}
			// Wait commands are added whenever the count or trigger is nonzero, whether or not
			// EnableMOTF is set.
			if (MOTFWaitForCount != 0)
			{
				oCommand = new AtCommand(LECOpcodes.waitMotfCount, (short)0, MOTFWaitForCount);
				lstCommands.Add(oCommand);
			}
			if (MOTFWaitForTrigger != 0)
			{
				oCommand = new AtCommand(LECOpcodes.waitMotfTrig, (short)0, MOTFWaitForTrigger);
				lstCommands.Add(oCommand);
			}
			return lstCommands;
		}
		
		///
		public ArrayList ToEndJobCommands()
		{
			ArrayList lstCommands = new ArrayList();
			AtCommand oCommand = null;

			// place moveMark at the end of the job
			if(EnableMOTF && m_oFirstJumpAbs != null)
			{
				// The moveMark takes parameters 0, 1, 2 and 5 of the remembered jump plus a
				// trailing zero, so that jump needs at least six parameters. It is added only when
				// ToCommands found a jump since the last ToBeginJobCommands.
				oCommand = new AtCommand(LECOpcodes.moveMark, (short)m_oFirstJumpAbs.Parameters[0], (short)m_oFirstJumpAbs.Parameters[1], (short)m_oFirstJumpAbs.Parameters[2], (short)m_oFirstJumpAbs.Parameters[5], (short)0);
				lstCommands.Add(oCommand);
			}
				
			// endObject always comes last and closes the labelObject emitted by
			// ToBeginJobCommands.
			oCommand = new AtCommand(LECOpcodes.endObject);
			lstCommands.Add(oCommand);
			return lstCommands;
		}
		#endregion Helpers
		#region XML


		private  bool DrawListFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject)
		{
			ArrayList lstParams = new ArrayList();
			string []pstrParams = null;

			while(xmlRead.Read())
			{
				if(xmlRead.NodeType == XmlNodeType.Text)
				{
					XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, uiMaxInt);
				}
				else if (xmlRead.NodeType == XmlNodeType.EndElement)
				{
					if (xmlRead.Name.ToLower().CompareTo("vertex") == 0)
					{
						lstParams.Add(pstrParams[0]);
						lstParams.Add(pstrParams[1]);
					}
					else if (xmlRead.Name.ToLower().CompareTo("draw") == 0)
					{
						break;
					}
				}
			}
			if(lstParams.Count == 0)
				return false;

			AtCommand oCommand = new AtCommand(oCmd, lstParams);

			oObject.Add(oCommand);

			return true;
		}

		/// <summary>
		/// Builds one defineWobble command of 257 shorts: a period followed by 256 samples of
		/// amplitude times sine. The set element's text supplies speed and amplitude; the amplitude
		/// is converted to bits first.
		/// </summary>
		private bool	WobbleFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject)
		{
			short[] m_lstParams = new short[257];
			int iPeriod;
			double speed;
			int temp_var;
			// Each sample steps the angle by 2π/1024, so samples 0 to 255 span 0 to just under
			// π/2, a rising quarter sine.
			double deg_to_rad = 2 * Math.PI / 1024;
			string[] pstrParams = null;

			// The period formula uses the mark step period, so a mark speed must be set earlier in
			// the data or the wobble is refused.
			if( poSession.oMarkJumpParams.MarkStepPeriod == 0)		// mark speed not set
				return false;

			while(xmlRead.Read())
			{
				if(xmlRead.NodeType == XmlNodeType.Text)
				{
					XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, (UInt32)2);
				}
				else if (xmlRead.NodeType == XmlNodeType.EndElement)
				{
					// Only the first closing element counts. A closing set after text has been
					// read builds the table; any other end element fails the parse.
					if(pstrParams != null && xmlRead.Name.ToLower().CompareTo("set") == 0)
					{
						speed = Convert.ToDouble(pstrParams[0].Replace(',', '.'),usCulture);
						double amplitude = Convert.ToDouble(pstrParams[1].Replace(',', '.'),usCulture);
						ConvertUnitsToBits(ref amplitude);

						// Example: speed 8 and MarkStepPeriod 10 give 256/(8/4/10) = 256/0.2 =
						// 1280. Convert.ToInt16 rounds to nearest and throws OverflowException
						// above 32767.
						double dPeriod = 256/(speed/4/poSession.oMarkJumpParams.MarkStepPeriod);

						iPeriod = Convert.ToInt16(dPeriod);
						// A result below 1, such as 0.4, rounds to 0 and is raised to 1.
						if(dPeriod < 1)
						{
							iPeriod = 1;	// asume max.
						}
						m_lstParams[0] = (short)iPeriod;

						for (int i = 0; i < 256; i++)
						{

							// Samples at or above 32767 are clamped to the short maximum, so
							// Convert.ToInt16 is never handed a value above it.
							if(System.Math.Sin(deg_to_rad*i)*amplitude < 32767)
							{
								temp_var = Convert.ToInt16(System.Math.Sin(deg_to_rad*i)*amplitude);
								m_lstParams[i+1] = (short)temp_var;
							}
							else
							{
								m_lstParams[i+1] = (short)32767;
							}
						}
						break;
					}
					else
						return false;
				}
			}
			// Reaching the end of input without any text fails.
			if(pstrParams == null)
				return false;

			AtCommand oCommand = new AtCommand(oCmd, m_lstParams, 257);

			oObject.Add(oCommand);

			return true;

		}

		/// <summary>
		/// Sets the session pixel map instead of adding a command. The single text node must hold
		/// exactly 256 values. On the closing set element they are converted with Convert.ToUInt32
		/// into poSession.uiPixelMap and bPixelMapSet is turned on. A value that is not a
		/// non-negative number throws, since nothing here catches it.
		/// </summary>
		private bool	PixelMapsFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject, out string strErrorMsg)
		{
			strErrorMsg="";
		   // Pixel Maps are set instead of creating a command
		   // and put it in the object. This is done because we don't
		   // know the Raster Mode yet.
		   // Therefore the actual commands are created when a raster
		   // element is received.
			string[] pstrParams = null;
			while(xmlRead.Read())
			{
				if(xmlRead.NodeType == XmlNodeType.Text)
				{
					XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, uiMaxInt);
					if(256 != pstrParams.Length)
					{
						strErrorMsg = "Invalid PixelMap data: 256 items are expected, instead got "+pstrParams.Length;
						return false;
					}
				}
				else if (xmlRead.NodeType == XmlNodeType.EndElement)
				{
					// Any end element other than set, or a set closed before its text, returns
					// false without touching the map.
					if(pstrParams != null && xmlRead.Name.ToLower().CompareTo("set") == 0)
					{
						for(int i=0; i < pstrParams.Length; i++ )
						{
							poSession.uiPixelMap[i] = Convert.ToUInt32(pstrParams[i]);
						}
						poSession.bPixelMapSet = true;
						break;
					}
					else
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds one raster command from the first RasterLine of a Raster element. The header has
		/// nine values: target x, y, z, path length as two words, mark delay, mode word and pixel
		/// count as two words. Packed pixel values follow. It needs a pixel map already set on the
		/// session. Like the list parsers, it moves the session's last destination to this target.
		/// </summary>
		private bool	RasterFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject, out string strErrorMsg)
		{
			strErrorMsg="";
			// Only raster modes 0 and 1 get past this check.
			if(1 < poSession.usRasterMode )
			{
				strErrorMsg="Invalid Raster data: Invalid Mode selected.";
				return false;
			}
			if(poSession.usRasterMode == 3 && !poSession.bRasterParamSet)
			{
				strErrorMsg="Missing Raster data: no RasterParams set.";
				return false;
			}
			if(!poSession.bPixelMapSet)
			{
				strErrorMsg="Missing Raster data: no PixelMaps set.";
				return false;
			}
			// <Raster>
			//  <RasterLine>
			//    0, 1, 0, 0, 3, ...
			//  </RasterLine>
			// </Raster>
			ArrayList lstParams = new ArrayList();

			bool bOptimize=true;			// optimize empty pixels
			if(xmlRead.GetAttribute("Optimize") != null)
			{
				if( xmlRead.GetAttribute("Optimize").ToLower().CompareTo("false") == 0)
				{
					bOptimize=false;
				}
			}

			// X, Y and Z attributes are required. GetAttribute returns null for a missing one, and
			// the Replace call then throws.
			double x=Convert.ToDouble(xmlRead.GetAttribute("X").Replace(',', '.'),usCulture);
			double y=Convert.ToDouble(xmlRead.GetAttribute("Y").Replace(',', '.'),usCulture);
			double z=Convert.ToDouble(xmlRead.GetAttribute("Z").Replace(',', '.'),usCulture);

			ConvertUnitsToBits(ref x, ref y, ref z);

			// The previous destination is read before the session moves on to this target, so the
			// raster runs from the last move to this one. Both ends then get the same matrix,
			// offset and origin.
			double fromX=poSession.sLastXDest;
			double fromY=poSession.sLastYDest;
			double fromZ=poSession.sLastZDest;
			poSession.sLastXDest = x;
			poSession.sLastYDest = y;
			poSession.sLastZDest = z;
			ScaleRotateOffset(ref fromX, ref fromY, ref fromZ);
			ScaleRotateOffset(ref x, ref y, ref z);

			// A target outside the 16-bit range is clipped along the line. AbsTruncate may add a
			// jump to the object ahead of this command, and the raster is refused when even the
			// clipped point is out of range.
			if(!AbsTruncate(fromX, fromY, ref x, ref y, ref oObject, ref strErrorMsg))
					return false;

			// The path length is stored as low and high 16-bit words, so 70000 becomes 4464 and 1.
			UInt32 len=(UInt32)oObject.CalcLength(fromX, fromY, fromZ, x, y, z);
			string []pstrParams = null;
			UInt32 uiCount=0;
			UInt16 value1 = (UInt16)poSession.dRasterParam;
			UInt16 value2	= (UInt16)poSession.dRasterParam;
			///////////////////////////////////
			double step = 0;
			// The mode takes the top two bits. In mode 1 the low two bits of the raster parameter
			// are added: parameter 6 gives 16384 + 2 = 16386. In mode 0 the word is 0.
			UInt16 mode = (UInt16)(poSession.usRasterMode << 14);

			switch(poSession.usRasterMode)
			{
				case 1:		// levels
				{
					mode += (UInt16)(value1 & 0x3);
					break;
				}
				case 3:		// duration
				{
					mode += (UInt16)(value2 & 0x3fff);
					break;
				}
			}
			lstParams.Add((Int16)x);
			lstParams.Add((Int16)y);
			lstParams.Add((Int16)z);
			lstParams.Add((Int16)(len & 0xffff));
			lstParams.Add((Int16)(len >> 16));
			lstParams.Add(poSession.oMarkJumpParams.sMarkDelay);
			lstParams.Add((Int16)mode);
			// following params will be set when all pixel values are known
			lstParams.Add((Int16)0); 
			lstParams.Add((Int16)0); 

			// use line and spot count to parse lines of data elements
			while(xmlRead.Read())
			{
				if(xmlRead.NodeType == XmlNodeType.Text)
				{
					XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, uiMaxInt);
					uiCount = (UInt32)pstrParams.Length;

					// In modes 0 and 1, a line whose value count is not a multiple of four is
					// padded with zeros: 6 values get ",0,0" appended and become 8.
					if( (uiCount % 4) != 0)	// not a full set of pixels
					{					
						if(poSession.usRasterMode == 0 || poSession.usRasterMode == 1)
						{
							string temp = xmlRead.Value;
							for(int i=0; i < (4 - (uiCount % 4)); i++)
							{
								temp+=",0";
							}
							XmlHelper.getElementParams(ref pstrParams, temp, uiMaxInt);
							uiCount+=(4 - (uiCount%4));
						}
					}
					// Spacing between pixel positions along the path. For example, length 300 over
					// 4 values gives 300/3 = 100.
					step = (double)len / (uiCount-1);		// distance between the two extremes
				}
				else if (xmlRead.NodeType == XmlNodeType.EndElement)
				{
					if(pstrParams != null && xmlRead.Name.ToLower().CompareTo("rasterline") == 0)
					{
						uint pixelCount=0;
						double dpos=step;
						bool bFirstByte=false;
						bool bSecondByte=false;
						byte pow1=0;

						// Each value indexes the session pixel map, so it must be a valid index
						// into uiPixelMap.
						for (int i=0;i < uiCount; ++i)
						{
							int srcPos=Convert.ToInt32(pstrParams[i]);
							// In modes 0 and 1, values are taken in pairs and packed into one
							// short: the first value's mapped low byte goes low and the second's
							// goes high, so 0x12 then 0x34 give 0x3412. Every second short counts
							// as one pixel, so 8 values give 4 shorts and a pixel count of 2.
							if( 2 > poSession.usRasterMode)	// 16 bit item mode
							{
								if(!bSecondByte)
								{
									bSecondByte = true;
									pow1 = (byte)(poSession.uiPixelMap[srcPos]);
									continue;
								}
								else
								{
									bSecondByte=false;
									Int16 temp = (Int16)(poSession.uiPixelMap[srcPos] & 0xff);
									temp = (Int16)((temp << 8)| pow1);
									lstParams.Add(temp);
									if(bFirstByte)
									{
										bFirstByte=false;
										pixelCount++;
									}
									else
										bFirstByte=true;
									continue;
								}
							}
							// we're here in 32Bit mode anyway
							if(3 < poSession.usRasterMode)
								continue;
							if(i > 1)
							{
								dpos += step;
							}
							if(poSession.uiPixelMap[srcPos] != 0 || bOptimize == false)
							{
								lstParams.Add((Int16)System.Math.Truncate(dpos));
								if(2 == poSession.usRasterMode)		// 1-param duration mode
								{
									lstParams.Add((Int16)(poSession.uiPixelMap[srcPos] & 0xffff));
									pixelCount++;
								}
								else	
								{	// 2 param power level
									lstParams.Add((Int16)0);
									lstParams.Add((Int16)(poSession.uiPixelMap[srcPos] & 0xffff));
									lstParams.Add((Int16)(poSession.uiPixelMap[srcPos] >> 16));
									pixelCount += 2;
								}
							}
						}
						// Header slots 7 and 8 receive the final pixel count as low and high words
						// once the whole line is known.
						lstParams[7] = (Int16)(pixelCount & 0xffff);
						lstParams[8] = (Int16)(pixelCount >> 16);
						// Only the first RasterLine is used. Any other closing element before it
						// fails the raster.
						break;
					}
					else
						return false;
				}
			}
			if(pstrParams == null)
				return false;
			AtCommand oCommand = new AtCommand(oCmd, lstParams, lstParams.Count);
			oObject.Add(oCommand);
			return true;
		}

		/// <summary>
		/// Builds one list command. The first parameter is the tick attribute, followed by each
		/// point's values as raw strings, with no unit conversion or transform. When the closing
		/// list element is reached and the last point had two values, the opcode becomes jumpAbs2
		/// or markAbs2; otherwise the opcode passed in is kept. A list with no points throws inside
		/// the try and is reported through strErrorMsg.
		/// </summary>
		private  bool JumpMarkListFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject, out string strErrorMsg)
		{
			// <JumpListAbs tick="xxx">
			//  <Pt>x,y</Pt>
			//  <Pt>x,y</Pt>
			//  <Pt>x,y</Pt>
			// </JumpListAbs>
			ArrayList lstParams = new ArrayList();
			string []pstrParams = null;
			strErrorMsg="";
			try
			{
				// tick is mandatory. Without it nothing is read and the list fails.
				if(xmlRead.GetAttribute("tick") != null)
				{
					lstParams.Add(xmlRead.GetAttribute("tick"));
				}
				else
				{
					strErrorMsg="Invalid JumpListAbs or MarkListAbs data: missing Tick count.";
					return false;
				}

				while(xmlRead.Read())
				{
					if(xmlRead.NodeType == XmlNodeType.Text)
					{
						XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, 3);
					}
					else if (xmlRead.NodeType == XmlNodeType.EndElement)
					{
						if (xmlRead.Name.ToLower().CompareTo("pt") == 0)
						{
							// Each point adds its first two values, plus its third when it has
							// three.
							lstParams.Add(pstrParams[0]);
							lstParams.Add(pstrParams[1]);
							if(3 == pstrParams.Length)
								lstParams.Add(pstrParams[2]);
						}
						else if (( xmlRead.Name.ToLower().CompareTo("jumplistabs")== 0)
							|| xmlRead.Name.ToLower().CompareTo("jumpabslist") == 0)
						{
							// The opcode is decided by the last point read, since pstrParams still
							// holds its values.
							if(2 != pstrParams.Length)
								break;
							oCmd = LECOpcodes.jumpAbs2;
							break;
						}
						else if (( xmlRead.Name.ToLower().CompareTo("marklistabs")== 0)
							|| xmlRead.Name.ToLower().CompareTo("markabslist") == 0)
						{
							if(2 != pstrParams.Length)
								break;
							oCmd = LECOpcodes.markAbs2;
							break;
						}
						else
						{
							strErrorMsg="Error in JumpListAbs or MarkListAbs data: unknown element.";
							return false;
						}
					}
				}
				if(lstParams.Count == 0)
					return false;
				AtCommand oCommand = new AtCommand(oCmd, lstParams);
				oObject.Add(oCommand);
			}
			catch(Exception e)
			{
				strErrorMsg="Error in JumpListAbs or MarkListAbs data: "+e.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds one jumpAndFireList command: LaserOnTime, LaserOnDelay, then four values per
		/// point. The first three values of a point are converted to bits, transformed, clipped and
		/// rounded to shorts; the fourth is passed through as written. Both attributes are
		/// required, and each point moves the session's last destination.
		/// </summary>
		private  bool JumpAndFireListFromXML(LECOpcodes oCmd, ref XmlTextReader xmlRead, ref AtObject oObject, out string strErrorMsg)
		{
			// <JumpAndFireList LaserOnTime="xxx" LaserOnDelay="yyy" ModulationSync="true">
			//  <Pt>x,y,z,z</Pt>
			//  <Pt>x,y,z,z</Pt>
			//  <Pt>x,y,z,z</Pt>
			// </JumpAndFireList>
			ArrayList lstParams = new ArrayList();
			string []pstrParams = null;
			strErrorMsg="";
			try
			{
				bool modulationSync=false;
				if(xmlRead.GetAttribute("ModulationSync") != null)
				{
					if( xmlRead.GetAttribute("ModulationSync").ToLower().CompareTo("true") == 0)
					{
						modulationSync = true;
					}
				}
				
				if(xmlRead.GetAttribute("LaserOnTime") != null)
				{
					lstParams.Add(xmlRead.GetAttribute("LaserOnTime"));	
				}
				else
				{	
					strErrorMsg="Invalid JumpAndFireList data: missing LaserOnTime.";
					return false;
				}

				if(xmlRead.GetAttribute("LaserOnDelay") != null)
				{
					if(modulationSync)
					{
						// With ModulationSync="true" the delay gets bit 0x4000 set, so a delay of
						// 10 becomes 16394.
						UInt32 temp = Convert.ToUInt32(xmlRead.GetAttribute("LaserOnDelay"));
						temp |= 0x4000;		// sync with laser modulation
						lstParams.Add(temp.ToString());
					}
					else
						lstParams.Add(xmlRead.GetAttribute("LaserOnDelay"));	
				}
				else
				{
					strErrorMsg="Invalid JumpAndFireList data: missing LaserOnDelay.";
					return false;
				}
				while(xmlRead.Read())
				{
					if(xmlRead.NodeType == XmlNodeType.Text)
					{
						XmlHelper.getElementParams(ref pstrParams, xmlRead.Value, (UInt32)4);
						// Every Pt text must hold exactly four values, or the whole list fails.
						if(4 != pstrParams.Length)
						{
							strErrorMsg="Error in JumpAndFireList data: <Pt> should have 4 values.";
							return false;
						}
					}
					else if (xmlRead.NodeType == XmlNodeType.EndElement)
					{
						if (xmlRead.Name.ToLower().CompareTo("pt") == 0)
						{
							double x=Convert.ToDouble(pstrParams[0].Replace(',', '.'),usCulture);
							double y=Convert.ToDouble(pstrParams[1].Replace(',', '.'),usCulture);
							double z=Convert.ToDouble(pstrParams[2].Replace(',', '.'),usCulture);

							ConvertUnitsToBits(ref x, ref y, ref z);

							double fromX=poSession.sLastXDest;
							double fromY=poSession.sLastYDest;
							double fromZ=poSession.sLastZDest;
							poSession.sLastXDest = x;
							poSession.sLastYDest = y;
							poSession.sLastZDest = z;
							ScaleRotateOffset(ref fromX, ref fromY, ref fromZ);
							ScaleRotateOffset(ref x, ref y, ref z);

							// A point whose clipped position is still out of range is left out of
							// the list. The session's last destination was already updated to it.
							if(AbsTruncate(fromX, fromY, ref x, ref y, ref oObject, ref strErrorMsg))
							{
								lstParams.Add(Convert.ToInt16(x).ToString());
								lstParams.Add(Convert.ToInt16(y).ToString());
								lstParams.Add(Convert.ToInt16(z).ToString());
								lstParams.Add(pstrParams[3]);
							}
						}
						else if (( xmlRead.Name.ToLower().CompareTo("jumpandfirelist")== 0))
						{
							break;
						}
						else
						{
							strErrorMsg="Error in JumpAndFireList data: unknown element.";
							return false;
						}
					}
				}
				if(lstParams.Count == 0)
					return false;

				AtCommand oCommand = new AtCommand(oCmd, lstParams);

				oObject.Add(oCommand);
			}
			catch(Exception e)
			{
				strErrorMsg="Error in JumpAndFireList data: "+e.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Parses a complete XML string into one AtObject and appends it to the job. Elements are
		/// skipped until a Data element marks the start. From then on, each element name is mapped
		/// through AtCommand.ToOpcode, its text is split into parameters and checked against the
		/// opcode's minimum and maximum counts, and a few opcodes are rewritten before their
		/// command is added. Any failure returns false with a message, and no object is added.
		/// </summary>
		public  bool FromXML(string pstrData, out string strErrorMsg)
		{
			strErrorMsg="";
			StringReader sr = new StringReader(pstrData);
			XmlTextReader xmlRead = new XmlTextReader(sr);
			// With no resolver, the reader does not fetch external resources such as DTDs while
			// parsing.
			xmlRead.XmlResolver = null;

			AtObject oObject = new AtObject(ref poSession.oMarkJumpParams);
			AtCommand pCmd = null;
			bool isData = false;
			// get the elements one by one
			bool xmlReady = xmlRead.Read();
			while(xmlReady)
			{
				if(xmlRead.NodeType == XmlNodeType.Element)
				{
					// Data is matched case-sensitively. A Data element without a type attribute
					// throws on the null returned by GetAttribute.
					if(xmlRead.Name.CompareTo("Data") == 0)
					{
						// must not uppercase data because base64 might get converted from case sensitive to ignore case and vice-versa
						if(xmlRead.GetAttribute("type").CompareTo("JobData") == 0)
						{
							isData = true;
						}
						else if(xmlRead.GetAttribute("type").CompareTo("LoopJobData") == 0)
						{
							string []pstrParams = null;
							// Starts from a fixed three-value default and replaces only the second
							// value, with the loops attribute when one is given.
							XmlHelper.getElementParams(ref pstrParams, "1.0 loopJOBdata,1,false", 3);
							if( xmlRead.GetAttribute("loops") != null)
							{
								pstrParams[1] = xmlRead.GetAttribute("loops");
							}
							pCmd = new AtCommand(LECOpcodes.loopSegment, pstrParams);
							oObject.Add(pCmd);
							isData = true;
						}
						else
						{
							strErrorMsg="Unrecognized Data Type.";
							xmlRead.Close();
							sr.Close();
							return false;
						}
					}
					else if(isData)
					{
						string strComment = xmlRead.Name;
						if(strComment.ToLower().CompareTo("set") == 0)
						{
							// A set element is looked up as "Set" plus its id attribute, so a set
							// with id X maps like an element named SetX.
							strComment = "Set" + xmlRead.GetAttribute("id");
						}
						LECOpcodes opCode = AtCommand.ToOpcode(strComment);
						// convert strings to ATVer4 opcodes
						if(opCode == LECOpcodes.undefined)
						{
							strErrorMsg="Invalid opcode " + strComment;
							xmlRead.Close();
							sr.Close();
							return false;
						}
						if(opCode == LECOpcodes.draw)
						{
							// check apiversion
							bool	apiok=false;
							// no matter what, DRAW is depreciated, use segments now...
							if(	!apiok)
							{
								strErrorMsg="Draw command has been Obsoleted. \nUse Segment construct instead.";
								return false;
							}
							if(DrawListFromXML(opCode, ref xmlRead, ref oObject) == false)
							{
								strErrorMsg="Invalid DrawList format.";
								xmlRead.Close();
								sr.Close();
								return false;
							}
							continue;
						}
						if(opCode == LECOpcodes.defineWobble)
						{
							if(WobbleFromXML(opCode, ref xmlRead, ref oObject) == false)
							{
								strErrorMsg="Invalid Wobble format";
								xmlRead.Close();
								sr.Close();
								return false;
							}
							continue;
						}

						// Only opcodes that take parameters read ahead to the first text node.
						// Reading stops at the first end element, so an empty element yields no
						// parameters.
						UInt32 parameterCount = AtCommand.ParameterCount(opCode);
						UInt32 parameterMinCount = AtCommand.ParameterMinCount(opCode);

						string[] parameters = null;

						// we don't assume you have a parameter if it is not an empty set
						if(parameterCount != 0 || parameterMinCount != 0)
						{
							while(xmlRead.Read())
							{
								if(xmlRead.NodeType == XmlNodeType.Text)
								{
									XmlHelper.getElementParams(ref parameters, xmlRead.Value, parameterCount);
									break;
								}
								if (xmlRead.NodeType == XmlNodeType.EndElement)
								{
									break;
								}
							}
						}
						// With no text the command is built without parameters, and the count
						// check below is not applied.
						if(parameters == null)
						{
							AtCommand oCommand = new AtCommand(opCode);
							oObject.Add(oCommand);
						}
						else
						{
							if(parameters.Length < parameterMinCount
								|| parameters.Length > parameterCount)
							{
								strErrorMsg="Invalid number of parameters in opcode " + strComment;
								xmlRead.Close();
								sr.Close();
								return false;
							}
							// intercept xy param - store them for later absLimiting check
							if(opCode == LECOpcodes.long_jump_abs || opCode == LECOpcodes.long_mark_abs)
							{
								// Absolute moves here only record their raw values as the last
								// destination. This overload does no unit conversion or clipping
								// of coordinates.
								poSession.sLastXDest = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								poSession.sLastYDest = Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								poSession.sLastZDest = 0;
								if(parameters.Length > 2)
									poSession.sLastZDest = Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
							}

							// take care of mark speed / mark step / & alike
							if(opCode == LECOpcodes.setJumpSpeed || opCode == LECOpcodes.setMarkSpeed)
							{
								// A single value is a speed to turn into a step period and step
								// size. With step time 10 and speed 500000, the size is
								// 500000/1e6*10 = 5. With no step time set, calc_best_step_values
								// searches for both values.
								if(parameters.Length == 1)
								{
									float speed = Convert.ToSingle(parameters[0].Replace(',', '.'),usCulture);
									long stepTime = poSession.oMarkJumpParams.JumpStepTime;
									if(opCode == LECOpcodes.setMarkSpeed)
										stepTime = poSession.oMarkJumpParams.MarkStepTime;
									if(0 != stepTime)
									{
										parameters=new string[2];
										parameters[0] = stepTime.ToString();
										parameters[1] = (speed /1000000.0f * stepTime).ToString();
										parameters[1] = ((Int64)(speed/1000000.0f * stepTime)).ToString();
									}
									else
									{	// calc best step values
										calc_best_step_values(speed, out parameters);
									}
									if(opCode == LECOpcodes.setMarkSpeed)
									{
										poSession.oMarkJumpParams.MarkStepPeriod = Convert.ToUInt32(parameters[0]);
										poSession.oMarkJumpParams.MarkStepSize = Convert.ToUInt32(parameters[1]);
									}
									else
									{
										poSession.oMarkJumpParams.JumpStepPeriod = Convert.ToUInt32(parameters[0]);
										poSession.oMarkJumpParams.JumpStepSize = Convert.ToUInt32(parameters[1]);
									}
								}
							}
							// Runs for both the one-value and two-value forms, so the session
							// always holds the period and size that go into the command.
							if(opCode == LECOpcodes.setMarkSpeed)
							{
								poSession.oMarkJumpParams.MarkStepPeriod = Convert.ToUInt32(parameters[0]);
								poSession.oMarkJumpParams.MarkStepSize = Convert.ToUInt32(parameters[1]);
							}
							else if(opCode == LECOpcodes.setJumpSpeed)
							{
								poSession.oMarkJumpParams.JumpStepPeriod = Convert.ToUInt32(parameters[0]);
								poSession.oMarkJumpParams.JumpStepSize = Convert.ToUInt32(parameters[1]);
							}
							// set special focus - select corrected mode
							if(opCode == LECOpcodes.selectSpecialFocus )
							{
								// Rounds the angle down to 0, 90, 180 or 270: 200 becomes 180 and
								// 45 becomes 0.
								int mode = Convert.ToUInt16(parameters[0]);
								if(mode < 0)
								{
									mode = 360 - mode;
								}
								if(mode >= 270)
								{
									mode = 270;
								}
								else
									if(mode >= 180)
								{
									mode = 180;
								}
								else
									if(mode >= 90)
								{
									mode = 90;
								}
								else
								{
									mode = 0;
								}
								parameters[0] = mode.ToString();
							}
							else if(opCode == LECOpcodes.set_limit || opCode == LECOpcodes.set_analog_limit)
							{
								// For a version that does not start with 1, or that starts with
								// 155, a value above 1000 is divided by 1024 with integer
								// division, so 5000 becomes 4.
								if(!FPGAFirmwareVersion.StartsWith("1") || FPGAFirmwareVersion.StartsWith("155"))
								{
									if(Convert.ToUInt16(parameters[0]) > 1000)
									{
										UInt32 v = (UInt32)(Convert.ToUInt16(parameters[0])/1024);
										parameters[0]=v.ToString();
									}
								}
							}

							AtCommand oCommand = new AtCommand(opCode, parameters);
							oObject.Add(oCommand);
						}
					}
				}
				xmlReady = xmlRead.Read();
			}
			
			// For LoopJobData, the first command in the object is the loopSegment. The finished
			// object size minus 8 and 140 is appended to it as low and high 16-bit words: a size
			// of 70148 gives 70000, stored as 4464 and 1.
			if(pCmd != null)
			{
				// loopback
				AtCommand pCmd0 = (AtCommand)oObject[0];
				UInt32 dataSize=(UInt32)oObject.Size-8-140;
					
				Int16 si16=(Int16)(dataSize & 0xffff);
				pCmd0.Parameters.Add(si16);
				si16=(Int16)( ( dataSize & 0xffff0000) >> 16);
				pCmd0.Parameters.Add(si16);
			}
			Add(oObject); // add object to the list isntead of the command
			xmlRead.Close();
			sr.Close();
			return true;
		}

		/// <summary>
		/// Parses from a reader shared with the caller, normally one segment or sequence per call,
		/// so the caller can call it repeatedly on the same reader. iSegmentCount carries state
		/// between calls: 0 or more means the Data element was already passed. On return it is -1
		/// when the reader ran out and -2 when nothing was parsed. Unlike the string overload, this
		/// one stores configuration opcodes on the session and transforms and clips coordinates.
		/// </summary>
		public  bool FromXML(ref XmlTextReader xmlRead, ref int iSegmentCount, out string strErrorMsg)
		{
			strErrorMsg="";

			AtObject oObject = new AtObject(ref poSession.oMarkJumpParams);
			bool isData = false;
			// get the elements one by one
			AtCommand pCmd = null;
			bool	bSetSegment=false;
			bool	bLoopJobData = false;

			// A non-negative count marks a follow-up call that starts inside the data, so no Data
			// element is needed before commands.
			if(0 <= iSegmentCount)
				isData = true;
			bool xmlReady = xmlRead.Read();
			while(xmlReady)
			{
				if(xmlRead.NodeType == XmlNodeType.Element)
				{
					if(xmlRead.Name.CompareTo("Data") == 0)
					{
						// must not uppercase data because base64 might get converted from case sensitive to ignore case and vice-versa
						if(xmlRead.GetAttribute("type").CompareTo("JobData") == 0)
						{
							isData = true;
						}
						else if(xmlRead.GetAttribute("type").CompareTo("LoopJobData") == 0)
						{	// NYI IN REVISION 2.0
							strErrorMsg="Error: LoopJobData is not supported in XML rev 2.0.";
							return false;
						}
						else
						{	// Wrong XML
							strErrorMsg="Unrecognized Data Type.";
							return false;
						}
					}
					else if(isData)
					{
						string strComment = xmlRead.Name;
						// From -1 the count first steps to 0, so the first segment is numbered 1
						// whether the count came in as -1 or 0.
						if(strComment.ToLower().CompareTo("segment") == 0)
						{
							// Special segment command!!!!
							if(iSegmentCount == -1)
							{
								iSegmentCount += 1; // revision 2 on
							}
							iSegmentCount += 1;
							// A segment start after commands that sat outside any segment in the
							// same call is rejected.
							if(bLoopJobData == true)
							{
								strErrorMsg="Error: mixing non-segment data with segment data in XML rev 2.0.";
								return false;
							}
							bSetSegment=true;
							string[] segmentParams=null;
							// The id defaults to the running segment count; the other two values
							// keep their fixed defaults unless the iterations or deferred
							// attributes are present.
							XmlHelper.getElementParams(ref segmentParams, "0,1,false", 3);
							segmentParams[0] = Convert.ToString(iSegmentCount);
							if( xmlRead.GetAttribute("id") != null)
							{
								segmentParams[0] = xmlRead.GetAttribute("id");					// change id if not default
							}
							if( xmlRead.GetAttribute("iterations") != null)
							{
								segmentParams[1] = xmlRead.GetAttribute("iterations");
							}
							if( xmlRead.GetAttribute("deferred") != null)
							{
								segmentParams[2] = xmlRead.GetAttribute("deferred");
							}
							pCmd = new AtCommand(LECOpcodes.loopSegment, segmentParams);
							oObject.Add(pCmd);
							// Advances here because continue skips the read at the bottom of the
							// loop. Without it the same start tag would be handled again.
							xmlReady=xmlRead.Read();
							continue;
						}
						if(strComment.ToLower().CompareTo("sequence") == 0)
						{
							// Special segment command!!!!
							bSetSegment=true;
							// A sequence counts toward iSegmentCount like a segment, and its
							// iterations attribute replaces the single default value.
							iSegmentCount += 1;
							string[] sequenceParams=null;
							XmlHelper.getElementParams(ref sequenceParams, "0", 1);
							if( xmlRead.GetAttribute("iterations") != null)
							{
								sequenceParams[0] = xmlRead.GetAttribute("iterations");
							}
							AtCommand oSequenceCommand = new AtCommand(LECOpcodes.loopSequence, sequenceParams);
							oObject.Add(oSequenceCommand);
							xmlReady=xmlRead.Read();
							continue;
						}
						if(strComment.ToLower().CompareTo("set") == 0)
						{
							strComment = "Set" + xmlRead.GetAttribute("id");
						}
						// ToOpcode2 is the name lookup for this format, separate from the ToOpcode
						// used by the string overload.
						LECOpcodes opCode = AtCommand.ToOpcode2(strComment);
						// Any command before a segment or sequence start marks this call as loose
						// job data, which a later segment start rejects.
						if (!bSetSegment && opCode != LECOpcodes.endSegment)
							bLoopJobData=true;
						// convert strings to ATVer4 opcodes
						if(opCode == LECOpcodes.undefined)
						{
							strErrorMsg="Invalid or Obsolete opcode "+strComment;
							return false;
						}
						if(opCode == LECOpcodes.draw)
						{
							// check apiversion
							bool	apiok=false;
							// no matter what, DRAW is depreciated, use segments now...
							if(	!apiok)
							{
								strErrorMsg="Draw command has been Obsoleted. \nUse Segment construct instead.";
								return false;
							}
							if(DrawListFromXML(opCode, ref xmlRead, ref oObject) == false)
							{
								strErrorMsg="Invalid DrawList format.";
								return false;
							}
							continue;
						}
						if(opCode == LECOpcodes.defineWobble)
						{
							if(WobbleFromXML(opCode, ref xmlRead, ref oObject) == false)
							{
								strErrorMsg="Invalid Wobble format";
								return false;
							}
							continue;
						}
						// Raster, pixel map and list elements read their own children up to their
						// closing tag and set their own error messages.
						if(opCode == LECOpcodes.raster)
						{
							if(RasterFromXML(opCode, ref xmlRead, ref oObject, out strErrorMsg) == false)
								return false;
							continue;
						}
						if(opCode == LECOpcodes.setPixelmap )
						{
							if(PixelMapsFromXML(opCode, ref xmlRead, ref oObject, out strErrorMsg) == false)
								return false;
							continue;
						}
						if ( opCode == LECOpcodes.markAbs2 || opCode == LECOpcodes.markAbs3 || opCode == LECOpcodes.jumpAbs2 || opCode == LECOpcodes.jumpAbs3)
						{
							if(JumpMarkListFromXML(opCode, ref xmlRead, ref oObject, out strErrorMsg) == false)
								return false;
							continue;
						}
						if ( opCode == LECOpcodes.jumpAndFireList )
						{
							if(JumpAndFireListFromXML(opCode, ref xmlRead, ref oObject, out strErrorMsg) == false)
								return false;
							continue;
						}

						if(opCode == LECOpcodes.setMotfWhileGalvo)
						{	// special handling
							// mode="absolute" in any letter case selects 1; anything else, or no
							// attribute, selects 0.
							ushort usMode=0;
							if((xmlRead.GetAttribute("mode") != null) && (xmlRead.GetAttribute("mode").ToLower()=="absolute") )
							{
								usMode=1;
							}

							// parse & convert value of tag
							xmlReady = xmlRead.Read();			// advance by one
							// The node after the start tag is taken as the value text. It is
							// converted to bits, truncated to an int and emitted after the mode.
							string[] galvoParams=null;
							XmlHelper.getElementParams(ref galvoParams, xmlRead.Value, (UInt32)1);
							double dAbs=Convert.ToDouble(galvoParams[0].Replace(',', '.'),usCulture);
							ConvertUnitsToBits(ref dAbs);
							int iAbs=(int)dAbs;
							galvoParams=new string[2];
							galvoParams[0]=Convert.ToString(usMode);
							galvoParams[1]=Convert.ToString(iAbs);
							AtCommand oGalvoCommand = new AtCommand(opCode, galvoParams);
							oObject.Add(oGalvoCommand);
							continue;
						}

						UInt32 parameterCount = AtCommand.ParameterCount(opCode);
						UInt32 parameterMinCount = AtCommand.ParameterMinCount(opCode);

						string[] parameters = null;

						// we don't assume you have a parameter if it is not an empty set
						if(parameterCount != 0 || parameterMinCount != 0)
						{
							while(xmlRead.Read())
							{
								if(xmlRead.NodeType == XmlNodeType.Text)
								{
									XmlHelper.getElementParams(ref parameters, xmlRead.Value, parameterCount);
									break;
								}
								if (xmlRead.NodeType == XmlNodeType.EndElement)
								{
									break;
								}
							}
						}
						if(parameters == null)
						{
							AtCommand oCommand = new AtCommand(opCode);
							oObject.Add(oCommand);
						}
						else
						{
							if(parameters.Length < parameterMinCount
								|| parameters.Length > parameterCount)
							{
								strErrorMsg="Invalid number of parameters in opcode " + strComment;
								return false;
							}
							// SET PARAMETERS THAT NEED TO BE RETAINED
							if(opCode == LECOpcodes.laserMode)
							{
								// Modes 0 and 1 are stored and emit no command. A higher mode is
								// still stored on the session before the error is returned.
								poSession.usRasterMode=Convert.ToUInt16(parameters[0]);
								if(poSession.usRasterMode <= 1)
								{
									continue;
								}
								strErrorMsg="Invalid Raster Mode: 2 & 3 are obsoleted. Use JumpAndFireList instead.";
								return false;
							}
							else if(opCode == LECOpcodes.setRasterParams)
							{
								poSession.dRasterParam =Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								poSession.bRasterParamSet=true;
								continue;
							}
							else if(opCode == LECOpcodes.picDims )
							{
								// Units selects the scaling in ConvertUnitsToBits, so it must come
								// before the coordinates it should apply to.
								poSession.oMarkJumpParams.Units=Convert.ToInt16(parameters[0]);
								continue;
							}
							else if(opCode == LECOpcodes.setXYCalFactor)
							{
								poSession.oMarkJumpParams.dXYCalFactor = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								continue;
							}
							else if(opCode == LECOpcodes.setZCalFactor)
							{
								poSession.oMarkJumpParams.dZCalFactor = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								continue;
							}
							else if(opCode == LECOpcodes.setMarkStepTime)
							{
								poSession.oMarkJumpParams.MarkStepTime = Convert.ToInt32(parameters[0]);
								continue;
							}
							else if(opCode == LECOpcodes.setJumpStepTime)
							{
								poSession.oMarkJumpParams.JumpStepTime = Convert.ToInt32(parameters[0]);
								continue;
							}
							else if(opCode == LECOpcodes.setMaxUpdateInterval)
							{
								poSession.oMarkJumpParams.MaxUpdateInterval = Convert.ToInt32 (parameters[0]);
								poSession.oMarkJumpParams.MaxSpeedError = Convert.ToInt32(parameters[1]);
								continue;
							}
							else if(opCode == LECOpcodes.setOrigin)
							{
								// Origin values are stored as written, without unit conversion,
								// and ScaleRotateOffset adds them last.
								poSession.oMarkJumpParams.dOriginX = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dOriginY = Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dOriginZ = 0;
								if(parameters.Length <= 2)
								{
									continue;
								}
								poSession.oMarkJumpParams.dOriginZ = Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
								continue;
							}
							else if(opCode == LECOpcodes.setOffset)
							{
								// A missing Z offset becomes 0.
								poSession.oMarkJumpParams.dOffsetX = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dOffsetY = Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dOffsetZ = 0;
								if(parameters.Length > 2)
								{
									poSession.oMarkJumpParams.dOffsetZ = Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
								}
								// The offset is converted to bits when it is set, using the Units
								// and cal factor in force at that moment. A later change of units
								// does not rescale it.
								ConvertUnitsToBits(ref poSession.oMarkJumpParams.dOffsetX, ref poSession.oMarkJumpParams.dOffsetY, ref poSession.oMarkJumpParams.dOffsetZ);
								continue;
							}
							else if(opCode == LECOpcodes.setMatrix)
							{
								// Stored row by row: the new x uses elements 11 and 12, the new y
								// uses 21 and 22. The matrix applies to every later move
								// transformed by ScaleRotateOffset.
								poSession.oMarkJumpParams.dfMatrix11 = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dfMatrix12 = Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dfMatrix21 = Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
								poSession.oMarkJumpParams.dfMatrix22 = Convert.ToDouble(parameters[3].Replace(',', '.'),usCulture);
								continue;
							}
							// jump/mark relative & absolute checks.
							if(opCode == LECOpcodes.long_jump_abs || opCode == LECOpcodes.long_jump_rel || opCode == LECOpcodes.long_mark_abs || opCode == LECOpcodes.long_mark_rel)
							{
								// Each 2D move goes through unit conversion, relative-to-absolute,
								// then transform and clipping. The untransformed absolute target
								// is saved as the next move's start, so a relative move adds to
								// the untransformed position: last 100 plus relative 50 gives 150.
								double x=Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								double y=Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								double z=0;
								if(parameters.Length > 2)
									z=Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
								ConvertUnitsToBits(ref x, ref y, ref z);
								RelativeToAbsolutes(ref opCode, ref x, ref y, ref z);
								double fromX=poSession.sLastXDest;
								double fromY=poSession.sLastYDest;
								double fromZ=poSession.sLastZDest;
								poSession.sLastXDest = x;
								poSession.sLastYDest = y;
								poSession.sLastZDest = z;
								ScaleRotateOffset(ref fromX, ref fromY, ref fromZ);
								ScaleRotateOffset(ref x, ref y, ref z);

								// When even the clipped point is out of range, the command is not
								// emitted. The last destination stays at the unclipped target.
								if(AbsTruncate(fromX, fromY, ref x, ref y, ref oObject, ref strErrorMsg))
								{
									// Convert.ToInt16 rounds half to even, so 100.5 becomes 100
									// and 101.5 becomes 102.
									parameters[0]=Convert.ToInt16(x).ToString();
									parameters[1]=Convert.ToInt16(y).ToString();
									if(parameters.Length > 2)
										parameters[2]=Convert.ToInt16(z).ToString();
								}
								else continue;	// don't use this command
							}
							else if(opCode == LECOpcodes.long_jump_abs3 || opCode == LECOpcodes.long_jump_rel3 || opCode == LECOpcodes.long_mark_abs3 || opCode == LECOpcodes.long_mark_rel3)
							{
								// The 3-variants follow the same steps but clip against the 32-bit
								// range with AbsTruncateEx and emit Int32 values.
								double x=Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								double y=Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								double z=0;
								if(parameters.Length > 2)
									z=Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);

								ConvertUnitsToBits(ref x, ref y, ref z);
								RelativeToAbsolutes(ref opCode, ref x, ref y, ref z);
								double fromX=poSession.sLastXDest;
								double fromY=poSession.sLastYDest;
								double fromZ=poSession.sLastZDest;
								poSession.sLastXDest = x;
								poSession.sLastYDest = y;
								poSession.sLastZDest = z;
								ScaleRotateOffset(ref fromX, ref fromY, ref fromZ);
								ScaleRotateOffset(ref x, ref y, ref z);
								if(AbsTruncateEx(fromX, fromY, ref x, ref y, ref oObject, ref strErrorMsg))
								{
									parameters[0]=Convert.ToInt32(x).ToString();
									parameters[1]=Convert.ToInt32(y).ToString();
									if(parameters.Length > 2)
										parameters[2]=Convert.ToInt32(z).ToString();
								}
								else continue;	// don't use this command
							}

							// take care of mark speed / mark step / & alike
							else if(opCode == LECOpcodes.setMarkSpeed || opCode == LECOpcodes.setJumpSpeed)
							{
								// Here the single speed value is converted to bits before the
								// period and size are worked out.
								if(parameters.Length == 1)
								{
									long stepTime = poSession.oMarkJumpParams.JumpStepTime;
									if(opCode == LECOpcodes.setMarkSpeed)
										stepTime = poSession.oMarkJumpParams.MarkStepTime;
									double dTemp= Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
									ConvertUnitsToBits(ref dTemp);
									float speed=(float)dTemp;
									if(0 != stepTime)
									{
										parameters=new string[2];
										parameters[0] = stepTime.ToString();
										parameters[1] = ((Int64)(speed / 1e6f * stepTime)).ToString();
									}
									else
									{	// calc best step values
										calc_best_step_values(speed, out parameters);
									}
									// A computed step size of 0 is raised to 1.
									if(parameters[1] == "0")		// should not be zero, but min 1
										parameters[1] = "1";
									if(opCode == LECOpcodes.setMarkSpeed)
									{
										poSession.oMarkJumpParams.MarkStepPeriod = Convert.ToUInt32(parameters[0]);
										poSession.oMarkJumpParams.MarkStepSize = Convert.ToUInt32(parameters[1]);
										// With velocity compensation on, the speed command is
										// added now and the opcode switches to
										// setVelocityEntryFilter. The code below then emits the
										// filter right after the speed command and skips the
										// second setMarkSpeed branch.
										if(poSession.oMarkJumpParams.VelocityMode != 0)
										{
											AtCommand oCommand = new AtCommand(opCode, parameters);
											oObject.Add(oCommand);
											opCode = LECOpcodes.setVelocityEntryFilter;
											CalcVelocityCompFilter(ref parameters);
										}
									}
									else
									{
										poSession.oMarkJumpParams.JumpStepPeriod = Convert.ToUInt32(parameters[0]);
										poSession.oMarkJumpParams.JumpStepSize = Convert.ToUInt32(parameters[1]);
									}
								}
							}
							// Reached with two values, or with one value when velocity
							// compensation is off. It stores the step values, and in velocity mode
							// emits the speed command followed by the filter.
							if(opCode == LECOpcodes.setMarkSpeed)
							{
								poSession.oMarkJumpParams.MarkStepPeriod = Convert.ToUInt32(parameters[0]);
								poSession.oMarkJumpParams.MarkStepSize = Convert.ToUInt32(parameters[1]);
								if(poSession.oMarkJumpParams.VelocityMode != 0)
								{
									// A mark step period below 15 is refused when velocity
									// compensation is on.
									if(poSession.oMarkJumpParams.MarkStepPeriod < 15)
									{
										strErrorMsg="MarkSpeed StepPeriod can't be less then 15 msecs when VelocityComp mode is non-zero.";
										return false;
									}
									AtCommand oCommand = new AtCommand(opCode, parameters);
									oObject.Add(oCommand);
									opCode = LECOpcodes.setVelocityEntryFilter;

									CalcVelocityCompFilter(ref parameters);
								}
							}
							else if(opCode == LECOpcodes.setJumpSpeed)
							{
								poSession.oMarkJumpParams.JumpStepPeriod = Convert.ToUInt32(parameters[0]);
								poSession.oMarkJumpParams.JumpStepSize = Convert.ToUInt32(parameters[1]);
							}
							else if(opCode == LECOpcodes.set_xy_mode)
							{
								// set_xy_mode values are converted to bits and rounded to shorts,
								// with no transform or clipping.
								double x=Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
								double y=Convert.ToDouble(parameters[1].Replace(',', '.'),usCulture);
								double z=0;
								if(parameters.Length > 2)
									z=Convert.ToDouble(parameters[2].Replace(',', '.'),usCulture);
								ConvertUnitsToBits(ref x, ref y, ref z);
								parameters[0]=Convert.ToInt16(x).ToString();
								parameters[1]=Convert.ToInt16(y).ToString();
								if(parameters.Length > 2)
									parameters[2]=Convert.ToInt16(z).ToString();
							}
							// set motf fact. absolute
							else if (opCode == LECOpcodes.setMotfCalFactorAbsolute)
							{
								// Scales by |MOTF cal factor| / 1e4 * 65536: value 100 with factor
								// 2 gives 100*2/10000*65536 = 1310.72, truncated to 1310.
								UInt32 v = Convert.ToUInt32(parameters[0]);
								double absMotfCalFactor = Math.Abs(poSession.oMarkJumpParams.dfMotfCalFactor);
								v = (UInt32)(v * absMotfCalFactor / 1.0e4*65536.0);
								parameters[0] = v.ToString();
							}
							else if(opCode == LECOpcodes.selectSpecialFocus )
							{
								int mode = Convert.ToUInt16(parameters[0]);
								if(mode < 0)
								{
									mode = 360 - mode;
								}
								if(mode >= 270)
								{
									mode = 270;
								}
								else
									if(mode >= 180)
								{
									mode = 180;
								}
								else
									if(mode >= 90)
								{
									mode = 90;
								}
								else
								{
									mode = 0;
								}
								parameters[0] = mode.ToString();
							}
							else if(opCode == LECOpcodes.set_scanner_aberration)
							{
								// Reads two frequencies and two fractions and emits five values
								// scaled by 65536: mode 0, the slope between the points (xinstep,
								// speed) and (yinstep, cutoff), the intercept, cutoff and speed.
								// For example, 100, 200, 0.2 and 0.8 give a slope of 0.006, so
								// about 393, -26214, 52428 and 13107.
								UInt16 xinstep = Convert.ToUInt16(parameters[0]);
								UInt16 yinstep = Convert.ToUInt16(parameters[1]);
								float speed = Convert.ToSingle(parameters[2].Replace(',', '.'),usCulture);
								float cutoff = Convert.ToSingle(parameters[3].Replace(',', '.'),usCulture);
								// Both fractions must lie in 0..1 and both frequencies must be at
								// most 20000.
								if( cutoff > 1 || cutoff < 0 || speed > 1 || speed < 0 || yinstep  > 20000 || xinstep > 20000)
								{
									strErrorMsg="Invalid parameter. Parameters out of range in opcode " + strComment;
									return false;
								}
								// The two frequencies must differ, and the second must be larger,
								// so the slope never divides by zero.
								if(yinstep - xinstep == 0)
								{
									strErrorMsg="Invalid parameter. Min and Max frequency can not be the same value in opcode"+strComment;
									return false;
								}
								
								if( yinstep  < xinstep)
								{
									strErrorMsg="Invalid parameter. Min frequency can not be greater than Max frequency in opcode"+strComment;
									return false;
								}
								
								float pinstep = (cutoff - speed)/ (yinstep - xinstep);
								parameters = new string[5];

								parameters[0] = ((UInt16)0).ToString(); //mode 0 for scanner
								parameters[1] = ((int) (pinstep * 65536)).ToString();
								parameters[2] = ((int) ((cutoff - (pinstep * yinstep))* 65536)).ToString();
								parameters[3] = ((int) (cutoff * 65536)).ToString();
								parameters[4] = ((int) (speed * 65536)).ToString();
							}
							else if (opCode == LECOpcodes.setMotfCalFactor)
							{
								// Stored for the later MOTF factor opcodes and also emitted as
								// written.
								poSession.oMarkJumpParams.dfMotfCalFactor = Convert.ToDouble(parameters[0].Replace(',', '.'),usCulture);
							}
							else if (opCode == LECOpcodes.motfCalFactor2)
							{
								// Divides by |factor|: 1000 with factor 2.5 gives 400.
								UInt32 val = Convert.ToUInt32(parameters[0]);
								double absMotfCalFactor = Math.Abs(poSession.oMarkJumpParams.dfMotfCalFactor);
								val = (UInt32)(val / absMotfCalFactor);
								parameters[0] = val.ToString();
							}
							else if(opCode == LECOpcodes.encoderInputPhasingValue)
							{
								// Packs three values at 4-bit spacing: 1, 2 and 3 give 1 | 2<<4 |
								// 3<<8 = 801.
								UInt16 dig1=0;
								dig1= Convert.ToUInt16( parameters[0]);
								dig1= (UInt16)(dig1 | ( Convert.ToUInt16(parameters[1]) << 4 ));
								dig1= (UInt16)(dig1 | ( Convert.ToUInt16(parameters[2]) << 8 ));
								parameters = new string[1];
								parameters[0]=dig1.ToString();
							}
							else if(opCode == LECOpcodes.encoderInput)
							{
								// A nonzero second value sets bit 0x100 on the first, so 5 and 1
								// give 261.
								UInt16 dig1=0;
								dig1 = Convert.ToUInt16(parameters[0]);
								if(Convert.ToUInt16(parameters[1]) != 0)
								{
									dig1 = (UInt16)(dig1 | 0x100);
								}
								parameters = new string[1];
								parameters[0]=dig1.ToString();
							}
							else if(opCode == LECOpcodes.setMarkAtJobSegmenting && parameters.Length == 1)
							{
								// A single value gets 1 added as its second value.
								string setMarkAtJobSegmenting=parameters[0];
								parameters = new string[2];
								parameters[0]=setMarkAtJobSegmenting;
								parameters[1]=1.ToString();
							}
							else if(opCode == LECOpcodes.setVelocityComp )
							{
								// Mode 0 is emitted with a second value of 0. A nonzero mode needs
								// three values: the second is passed on and the third becomes
								// VAggressiveness.
								string[] copy=parameters;
								parameters = new string[2];
								parameters[0]=copy[0];
								parameters[1]="0";
								poSession.oMarkJumpParams.VelocityMode =Convert.ToUInt16(copy[0]);
								if(poSession.oMarkJumpParams.VelocityMode != 0)
								{
									poSession.oMarkJumpParams.VAggressiveness = Convert.ToSingle(copy[2].Replace(',', '.'),usCulture);

									parameters[1]=copy[1];
									LECOpcodes oCmdTmp=LECOpcodes.setVelocityEntryFilter;
									string []pstrParams=null;
									// The filter uses the current mark step period, so a mark
									// speed set earlier in the data shapes it. It is added before
									// the setVelocityComp command itself.
									CalcVelocityCompFilter(ref pstrParams);
									AtCommand oCommand = new AtCommand(oCmdTmp, pstrParams);
									oObject.Add(oCommand);
								}
							}
							// Now create the actual command
							AtCommand oParamCommand = new AtCommand(opCode, parameters);
							oObject.Add(oParamCommand);

							// An endSegment command advances the segment count, stepping past -1
							// as a segment start does, and stops this call.
							if(opCode == LECOpcodes.endSegment)
							{
								if(iSegmentCount == -1)
								{
									iSegmentCount += 1;
								}
								iSegmentCount += 1;
								break;
							}
						}
					}
				}
				else if (xmlRead.NodeType == XmlNodeType.EndElement)
				{
					// A closing segment or sequence tag ends this call. Without a matching start
					// in the same call it is an error.
					if (xmlRead.Name.ToLower().CompareTo("segment") == 0)
					{
						if(bSetSegment == false)
						{
							strErrorMsg="Missing Begin Segment.";
							return false;
						}
						bSetSegment = false;
						break;
					}
					else if (xmlRead.Name.ToLower().CompareTo("sequence") == 0)
					{
						if(bSetSegment == false)
						{
							strErrorMsg="Missing Begin Sequence.";
							return false;
						}
						bSetSegment = false;
						break;
					}
				}
				xmlReady = xmlRead.Read();
			}

			// Running out of input resets a non-negative count to -1, which tells the caller the
			// reader is exhausted.
			if(!xmlReady)
			{
				if(0 <= iSegmentCount)
					iSegmentCount=-1;
			}
			// -2 reports that this call produced no commands, and no object is added.
			if(oObject.Count == 0)
			{
				iSegmentCount= -2;
				return true;
			}
			// A segment or sequence opened but not closed before the loop ended fails the call.
			if(bSetSegment == true)
			{
				strErrorMsg = "Missing End Segment.";
				return false;
			}
			
			// Same size patch as the string overload, applied to the first command when a segment
			// start was seen.
			if(pCmd != null)
			{
				// loopback
				AtCommand pCmd0 = (AtCommand)oObject[0];
				UInt32 dataSize=(UInt32)oObject.Size-8-140;
					
				Int16 si16=(Int16)(dataSize & 0xffff);
				pCmd0.Parameters.Add(si16);
				si16=(Int16)( ( dataSize & 0xffff0000) >> 16);
				pCmd0.Parameters.Add(si16);
			}
			Add(oObject); // add object to the list isntead of the command
			return true;
		}

#endregion XML
#region helpers
		/// <summary>
		/// Builds a velocity entry filter as five strings. The first packs the mark step period
		/// with a window size in its high byte; the other four are second-order low-pass
		/// coefficients in the usual bilinear-transform form with q = 0.6, scaled by 2^14 and
		/// truncated to int.
		/// </summary>
		public void CalcVelocityCompFilter(ref string[] lstParams)
		{
			float m_jumpSpeed=poSession.oMarkJumpParams.VAggressiveness;
			UInt32 stepPeriodInMicroSeconds = poSession.oMarkJumpParams.MarkStepPeriod;

			byte bestWindowsSize=128;

			float W_Filter = (float)Math.Pow(2, 14);
			float q = (float)0.6; //fixed

			// T is the mark step period in seconds, so w_c = tan(π·VAggressiveness·T).
			float w_c = (float)Math.Tan((m_jumpSpeed*Math.PI)/(1.0/(stepPeriodInMicroSeconds/1e6)));
			float w_c2 = w_c*w_c;

			float a0 = 1.0f/(1.0f + w_c/q + w_c2);
			float a1 = w_c2 * a0;
			float a2 = 2 * a1;
			float a3 = 2 * (w_c2-1) * a0;
			float a4 = (1.0f - w_c/q + w_c2) * a0;

			bestWindowsSize = 128;
			// The window is the power of two from 2 to 128 nearest this limit, with 128 kept when
			// every distance is 255 or more. Example: aggressiveness 500 and period 20 give
			// (int)(1e6/1500/20)*2 = 66, so 64 is chosen and the first value is 20 + 64*256 =
			// 16404.
			int ts_limit=(int)(1.0f/(3.0f * m_jumpSpeed)*1e6f/stepPeriodInMicroSeconds)*2;
			int dfTemp =255;

			for(int y=1; y < 8; y++)
			{
				int windowSize = (int)Math.Pow(2.0, y);
				if(dfTemp > Math.Abs(ts_limit - windowSize))
				{
					dfTemp = Math.Abs(ts_limit - windowSize);
					bestWindowsSize = (byte)windowSize;
				}
			}
		
			int b0 = (int)(a1 * W_Filter);
			int b1 = (int)(a2 * W_Filter);
			int b2 = (int)(a3 * W_Filter);
			int b3 = (int)(a4 * W_Filter);

			lstParams = new string [5];
			lstParams[0] = ((UInt16)(stepPeriodInMicroSeconds + (bestWindowsSize << 8))).ToString();
			lstParams[1] = b0.ToString();
			lstParams[2] = b1.ToString();
			lstParams[3] = b2.ToString();
			lstParams[4] = b3.ToString();

		}

		/// <summary>
		/// Searches for an integer step period and step size whose ratio approximates a target
		/// speed in bits per microsecond. Periods run upward from 10, or 15 with velocity
		/// compensation, to below MaxUpdateInterval. For each period, sizes run from 200 down to 2.
		/// In the first period that has any size within MaxSpeedError, the size with the smallest
		/// error wins. Example: target 5 at period 10 reaches size 50 with zero error.
		/// </summary>
		private void CalculateOptimizedIntegerValuesForSpeed(float targetSpeedInBitsPerMicroSecond, 
			out int stepPeriodInMicroSeconds, out int stepSizeInBits, out float speedErrorPct)
		{
			int maxStepPeriod = (ushort) poSession.oMarkJumpParams.MaxUpdateInterval;
			int optimalStepPeriod = 10;
			// MaxSpeedError is in percent, so 5 gives a relative tolerance of 0.05.
			float maxSpeedError = poSession.oMarkJumpParams.MaxSpeedError / 100f;

			int p = optimalStepPeriod;
			int s = 1;
			int bestStepSize = 1;
			float targetSpeed;
	
			float speedError = 100.0f;
	
			float dSpeedError = 0.0f;
			bool found = false;
			bool speedError1 = true;

			if (poSession.oMarkJumpParams.VelocityMode != 0) 
				optimalStepPeriod = 15;

			// Setting p again here picks up the raised starting period from the velocity check.
			p = optimalStepPeriod;
			while(p < maxStepPeriod)
			{
				for(s = 200; s > 1; s--)
				{
					targetSpeed = (float) s / (float) p;
	
					dSpeedError = (targetSpeed - targetSpeedInBitsPerMicroSecond) / targetSpeedInBitsPerMicroSecond;
		
					if (speedError1)
					{
						speedError1 = false;
						speedError = dSpeedError;
						if (speedError < 0.0f)
						{
							found = true;
							break;
						}
					}
		
					if (Math.Abs( dSpeedError) <= maxSpeedError)
					{
						found = true;
						if (Math.Abs( dSpeedError) < Math.Abs(speedError) )
						{
							speedError =  dSpeedError;
							bestStepSize = s;
						}
					}
				}
				if (found)
					break;
				p++;
			}
			// If no period qualifies, the loop leaves p at maxStepPeriod. The error is converted
			// back to percent.
			stepPeriodInMicroSeconds = p;
			stepSizeInBits = bestStepSize;
			speedErrorPct = speedError * 100.0f;
		}
		
		/// <summary>
		/// Turns a per-second speed into step values by dividing it by 1e6 before the search.
		/// Period and size are returned as two strings.
		/// </summary>
		private void calc_best_step_values(float speed, out string[] lstParams)
		{
			int step_size;
			int step_period;
			float error;

			CalculateOptimizedIntegerValuesForSpeed(speed / 1e6f, out step_period, out step_size, out error);
			lstParams = new string[2];
			lstParams[0] = step_period.ToString();
			lstParams[1] = step_size.ToString();
		}

		/// <summary>
		/// Scales one value by Units: 0 leaves it as is; 1 multiplies by the XY cal factor; 2 by
		/// factor*25.4; 3 by factor*25.4/1000. Any other Units value leaves it unchanged. Example:
		/// units 3, factor 1000 and value 2 give 2*1000*25.4/1000 = 50.8.
		/// </summary>
		private void ConvertUnitsToBits(ref double value)
		{
			switch(poSession.oMarkJumpParams.Units)
			{
				case 0:												// as is
				{
					break;
				}
				case 1:												// Mils.bits
				{
					value=value * poSession.oMarkJumpParams.dXYCalFactor;
					break;
				}
				case 2:												// Inches
				{
					value=value * ( poSession.oMarkJumpParams.dXYCalFactor * 25.4);
					break;
				}
				case 3:												// Metric (mm)
				{
					value=value * ( poSession.oMarkJumpParams.dXYCalFactor *25.4 / 1000.0);
					break;
				}
			}
		}

		/// <summary>
		/// All three axes, z included, are scaled with the XY cal factor.
		/// </summary>
		public void ConvertUnitsToBits(ref double x, ref double y, ref double z)
		{
			ConvertUnitsToBits(ref x);
			ConvertUnitsToBits(ref y);
			ConvertUnitsToBits(ref z);
		}

		/// <summary>
		/// Computes x' = m11·x + m12·y + offsetX + originX and y' = m21·x + m22·y + offsetY +
		/// originY; z only gets originZ. Example: identity matrix, offset (10,0) and origin (5,5)
		/// map (100,200) to (115,205).
		/// </summary>
		private void ScaleRotateOffset(ref double x, ref double y, ref double z)
		{
			// The old x is kept because x is overwritten before y is computed from it.
			double xTemp=x;
			x = x * poSession.oMarkJumpParams.dfMatrix11
				+ y * poSession.oMarkJumpParams.dfMatrix12
				+ poSession.oMarkJumpParams.dOffsetX;
			y= xTemp * poSession.oMarkJumpParams.dfMatrix21
				+ y * poSession.oMarkJumpParams.dfMatrix22
				+ poSession.oMarkJumpParams.dOffsetY;
			x += poSession.oMarkJumpParams.dOriginX;
			y += poSession.oMarkJumpParams.dOriginY;
			z += poSession.oMarkJumpParams.dOriginZ;
		}

		/// <summary>
		/// Rewrites a relative opcode to its absolute form and adds the session's last
		/// untransformed destination; absolute opcodes pass through unchanged. Example: last
		/// (100,50,0) with relative (10,-5,0) becomes absolute (110,45,0).
		/// </summary>
		private void RelativeToAbsolutes(ref LECOpcodes oCmd, ref double x, ref double y, ref double z)
		{
			if(oCmd == LECOpcodes.long_jump_rel || oCmd == LECOpcodes.long_mark_rel)
			{
				if(oCmd == LECOpcodes.long_jump_rel)
					oCmd = LECOpcodes.long_jump_abs;
				else
					oCmd = LECOpcodes.long_mark_abs;
				x=x+poSession.sLastXDest;
				y=y+poSession.sLastYDest;
				z=z+poSession.sLastZDest;
			}
			if(oCmd == LECOpcodes.long_jump_rel3 || oCmd == LECOpcodes.long_mark_rel3)
			{
				if(oCmd == LECOpcodes.long_jump_rel3)
					oCmd = LECOpcodes.long_jump_abs3;
				else
					oCmd = LECOpcodes.long_mark_abs3;
				x+= poSession.sLastXDest;
				y+=poSession.sLastYDest;
				z+=poSession.sLastZDest;
			}
		}

		/// <summary>
		/// Clips a move from (fromX,fromY) to (toX,toY) against the signed 16-bit range by sliding
		/// the out-of-range end along the line. When the start itself is outside, it adds a
		/// long_jump_abs to where the line meets the edge and recurses from that point. It returns
		/// false when the clipped point still falls outside or a conversion throws. A clipped move
		/// that stays in range sets strErrorMsg to a warning and still returns true.
		/// </summary>
		private bool AbsTruncate(double fromX, double fromY, ref double toX, ref double toY, ref AtObject oObject, ref string strErrorMsg)
		{
			try
			{
				double newXdest=toX;
				double newYdest=toY;

				double oldXdest=toX;
				double oldYdest=toY;
				bool   cutX=false;
				bool   cutY=false;
				bool   xpartiallyoutside=false;
				bool   ypartiallyoutside=false;

				// An out-of-range start is clamped to 32767 or -32767; the destination is only
				// examined when the start is in range.
				if(fromX > 32767)
				{
					newXdest=32767;
					xpartiallyoutside=true;
				}
				else if(fromX < -32768)
				{
					newXdest=-32767	;
					xpartiallyoutside=true;
				}
				if(fromY > 32767)
				{
					newYdest=32767	;
					ypartiallyoutside=true;
				}
				else if(fromY < -32768)
				{
					newYdest=-32767	;
					ypartiallyoutside=true;
				}
				if(xpartiallyoutside==false && ypartiallyoutside==false)
				{
					if(toX>32767)
					{
						newXdest=32767;
						cutX=true;
					}
					else if(toX < -32768)
					{
						newXdest=-32767	;
						cutX=true;
					}
					if(toY>32767)
					{
						newYdest=32767	;
						cutY=true;
					}
					else if(toY < -32768)
					{
						newYdest=-32767	;
						cutY=true;
					}
				}
				// Worked example: from (0,0) to (40000,20000), x is cut to 32767 and y becomes
				// 32767*(20000/40000) = 16383.5.
				if(cutX || cutY || xpartiallyoutside || ypartiallyoutside)
				{
					strErrorMsg="WARNING: Image extends out of bounds and has been TRUNCATED. x="+oldXdest.ToString()+"y="+oldYdest.ToString();
					double dx,dy,delta_x,delta_y;
					dx=toX-fromX;
					dy=toY-fromY;
					if(cutX || xpartiallyoutside)
					{
						delta_x=newXdest-fromX;
						if(dx!=0)
							newYdest=delta_x*(dy/dx)+fromY;
					}
					if(cutY || ypartiallyoutside)
					{
						delta_y=newYdest-fromY;
						// The y cut recomputes x from the possibly updated y. When dx is 0 the
						// line is vertical and x is left as it is.
						if(dx!=0)
						{
							if(dy!=0)
								newXdest=delta_y/(dy/dx)+fromX;
						}
					}
					// A point still outside the range after both cuts rejects the move.
					if(newXdest>32767 || newXdest < -32768 || newYdest > 32767 || newYdest < -32768)
					{
						return false;
					}
					if(xpartiallyoutside || ypartiallyoutside)		// recursion needed?
					{
						// The jump puts the head on the boundary point, and the recursive call
						// then clips the rest of the move from there.
						string[] lstParams=null;
						XmlHelper.getElementParams(ref lstParams, "1,1,0", 3);
						// jump to intersect point
						lstParams[0]=Convert.ToInt16(newXdest).ToString();
						lstParams[1]=Convert.ToInt16(newYdest).ToString();
						AtCommand oCommand = new AtCommand(LECOpcodes.long_jump_abs, lstParams);
						oObject.Add(oCommand);
						// CALL ONCE AGAIN
						return	AbsTruncate(newXdest, newYdest, ref toX, ref toY, ref oObject, ref strErrorMsg);
					}
					toX = newXdest;
					toY = newYdest;
				}
			}
			catch(Exception e)
			{
				strErrorMsg=e.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same clipping as AbsTruncate, but against the signed 32-bit range. It adds
		/// long_jump_abs3 jumps and converts them with Convert.ToInt32.
		/// </summary>
		private bool AbsTruncateEx(double fromX, double fromY, ref double toX, ref double toY, ref AtObject oObject, ref string strErrorMsg)
		{
			try
			{
				double newXdest=toX;
				double newYdest=toY;

				double oldXdest=toX;
				double oldYdest=toY;
				bool   cutX=false;
				bool   cutY=false;
				bool   xpartiallyoutside=false;
				bool   ypartiallyoutside=false;

				if(fromX > 2147483647)
				{
					newXdest=2147483647;
					xpartiallyoutside=true;
				}
				else if(fromX < -2147483648)
				{
					newXdest= -2147483647;
					xpartiallyoutside=true;
				}
				if(fromY > 2147483647)
				{
					newYdest=2147483647	;
					ypartiallyoutside=true;
				}
				else if(fromY < -2147483648)
				{
					newYdest= -2147483647	;
					ypartiallyoutside=true;
				}
				if(xpartiallyoutside==false && ypartiallyoutside==false)
				{
					if(toX > 2147483647)
					{
						newXdest= 2147483647;
						cutX=true;
					}
					else if(toX < -2147483648)
					{
						newXdest=-2147483647	;
						cutX=true;
					}
					if(toY>2147483647)
					{
						newYdest=2147483647	;
						cutY=true;
					}
					else if(toY < -2147483648)
					{
						newYdest=-2147483647	;
						cutY=true;
					}
				}
				if(cutX || cutY || xpartiallyoutside || ypartiallyoutside)
				{
					strErrorMsg="WARNING: Image extends out of bounds and has been TRUNCATED. x="+oldXdest.ToString()+"y="+oldYdest.ToString();
					double dx,dy,delta_x,delta_y;
					dx=toX-fromX;
					dy=toY-fromY;
					if(cutX || xpartiallyoutside)
					{
						delta_x=newXdest-fromX;
						if(dx!=0)
							newYdest=delta_x*(dy/dx)+fromY;
					}
					if(cutY || ypartiallyoutside)
					{
						delta_y=newYdest-fromY;
						if(dx!=0 && dy!=0)
						{
							newXdest=delta_y/(dy/dx)+fromX;
						}
					}
					if(newXdest > 2147483647 || newXdest < -2147483648 || newYdest > 2147483647 || newYdest < -32768)
					{
						return false;
					}
					if(xpartiallyoutside || ypartiallyoutside)		// recursion needed?
					{
						string[] lstParams=null;
						XmlHelper.getElementParams(ref lstParams, "1,1,0", 3);
						// jump to intersect point
						lstParams[0]=Convert.ToInt32(newXdest).ToString();
						lstParams[1]=Convert.ToInt32(newYdest).ToString();
						AtCommand oCommand = new AtCommand(LECOpcodes.long_jump_abs3, lstParams);
						oObject.Add(oCommand);
						// CALL ONCE AGAIN
						return	AbsTruncateEx(newXdest, newYdest, ref toX, ref toY, ref oObject, ref strErrorMsg);
					}
					toX = newXdest;
					toY = newYdest;
				}
			}
			catch(Exception e)
			{
				strErrorMsg=e.Message;
				return false;
			}
			return true;
		}
		

#endregion helpers
	}
}
