/*
 * Saves the active tool's restore configuration into a set of flash-memory counters on the machine
 * and rebuilds it at startup. When the counters are missing or do not match, it falls back to the
 * machine's stored restore information and the restore file. WriteInfo takes the tool exchange's
 * current configuration and encodes tool holder, type, exchange state, depth limiter state,
 * adjustment values and adjusted height as unsigned counters, where 0 means "not set" and stored
 * values are shifted up by one. ReadInfo reverses this after checking the checksum counter, and
 * GetToolInfo chooses which source to trust by that checksum, resets doubtful values and then
 * brings the clamp into a safe state. Everything goes through the PritalioController given at
 * construction, and errors are returned as Result codes.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage {
	
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.Client.IContracts.Enumerations.State;
	using GALDELIO.Core.MotionIO.Enumerations;
	using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
	using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
	using GALDELIO.CPro2DBase.Machines.Controller;
	using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
	using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
	using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
	using GALDELIO.Pritalio.Machines.Machine;
	using GALDELIO.Pritalio.Machines.SettingsManagement;
	using GALDELIO.Pritalio.Machines.ToolControlling;
	using System;
	using System.IO;
	using SystemType = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType;
	
	//Zugriffsrechte: assembly (nur im GALDELIO.Pritalio.Machines-Modul)
	internal class ToolInfoIO_SMCU4 {
		
		//Costants
		protected const uint OffsetStoringToolHolder = 16777216u;
		protected const uint OffsetStoringToolType = 65536u;
		protected const uint OffsetStoringAdjustedWidth = 65536u;
		/// <summary>
		/// Shift added to the adjusted height before it is scaled by 1000, so heights above -100
		/// become non-negative counter values; readAdjustedHeightInfo subtracts it again.
		/// </summary>
		protected const double OffsetConvertingAdjustedHeightPositive = 100;
		
		//Controll variables
		private PritalioController m_Pritalio;
		
		/// <summary>
		/// Controller through which every flash counter, tool controller, pen, clamp and Z axis
		/// access in this class is made; it can be replaced after construction.
		/// </summary>
		internal PritalioController Pritalio {
			get {
				return m_Pritalio;
			}
			set {
				m_Pritalio = value;
			}
		}
		
		#region Constructor
		
		//Zugriffsrechte: assembly (nur im GALDELIO.Pritalio.Machines-Modul)
		internal ToolInfoIO_SMCU4(PritalioController thePritalio) {
			m_Pritalio = thePritalio;
		}
		
		//Zugriffsrechte: assembly (nur im GALDELIO.Pritalio.Machines-Modul)
		internal Result ReadInfo(out RestoreConfiguration theConfiguration, out Boolean isDataFound) {
			UInt32 aChecksum;
			Result aReadResult;
			// The checksum counter is read first; if that read fails, its result is returned with
			// no configuration and isDataFound false.
			aReadResult = m_Pritalio.FlashMemory.GetCounter(Counters.Checksum, out aChecksum);
			if (aReadResult != Result.SUCCESS) {
				isDataFound = false;
				theConfiguration = null;
				return aReadResult;
			}
			// A checksum of 0 means no tool info was stored. This counts as success without data,
			// and GetToolInfo then falls back to machine memory and the file.
			if (aChecksum == 0u) {
				isDataFound = false;
				theConfiguration = null;
				return Result.SUCCESS;
			}
			aReadResult = readToolInfoFromCounter(out theConfiguration, out isDataFound);
			// The checksum is copied into the configuration so GetToolInfo can compare it with the
			// LifeTimeCounter_SMCU4 constants and with the restore file's checksum.
			if (theConfiguration != null) {
				theConfiguration.Checksum = aChecksum;
			}
			return aReadResult;
		}
		#endregion
		
		//Zugriffsrechte: assembly (nur im GALDELIO.Pritalio.Machines-Modul)
		internal Result GetToolInfo(ref RestoreConfiguration theConfiguration) {
			bool aDataFound = false;
			Result aResult;
			try {
				string aRestoreFileName = m_Pritalio.ToolController.RestoreFileName;
				// Turns the restore file name into a full path before it is used for File.Exists
				// and readRestoreFile.
				m_Pritalio.AddPathInformation(ref aRestoreFileName);
				Result aReadResult = ReadInfo(out theConfiguration, out aDataFound);
				
				// If the counters could not be read, the configuration comes from machine memory
				// or the file and is marked unsafe. The machine restore information is then
				// cleared with an empty string, and the exchange state is applied and saved. This
				// happens even when the fallback returns an error, as long as a configuration
				// exists.
				if (aReadResult != Result.SUCCESS) {
					Result aResultNoFileOrOldFile = getToolInfoFromXmlInMachine(ref theConfiguration, aRestoreFileName, ref aDataFound);
					if (theConfiguration != null) {
						markAsUnsafe(ref theConfiguration);
						m_Pritalio.FlashMemory.WriteRestoreInformationToMachineMemory("");
						m_Pritalio.ToolController.ToolExchangeState = theConfiguration.ToolExchangeState;
						m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
					}
					if (aResultNoFileOrOldFile != Result.SUCCESS) {
						return aResultNoFileOrOldFile;
					}
				} else if (!aDataFound || theConfiguration == null || theConfiguration.Checksum == 0u) {
					Result aResultNoFileOrOldFile = getToolInfoFromXmlInMachine(ref theConfiguration, aRestoreFileName, ref aDataFound);
					if (aResultNoFileOrOldFile != Result.SUCCESS) {
						return aResultNoFileOrOldFile;
					}
					m_Pritalio.FlashMemory.WriteRestoreInformationToMachineMemory("");
					m_Pritalio.ToolController.ToolExchangeState = theConfiguration.ToolExchangeState;
					m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
				} else if (theConfiguration.Checksum == LifeTimeCounter_SMCU4.ChecksumAllOk || theConfiguration.Checksum == LifeTimeCounter_SMCU4.ChecksumToolInfoOnly) {
					theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Counter;
				} else {
					RestoreConfiguration aFileConfig;
					bool aFileExists = RestoreConfiguration.readRestoreFile(aRestoreFileName, m_Pritalio, out aFileConfig);
					if (aFileExists && aFileConfig != null && aFileConfig.Checksum == theConfiguration.Checksum) {
						theConfiguration = aFileConfig;
						theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.FileWithCorrectChecksum;
					} else {
						markAsUnsafe(ref theConfiguration);
						if (m_Pritalio.HasAutoToolExchange && m_Pritalio.SupportsWritingToMachineMemory) {
							theConfiguration.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
						}
						theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.CounterWithIncorrectChecksum;
					}
					// Runs for both outcomes of an unexpected checksum, whether the file matched
					// or not.
					makeSureSpindleWarmupRuns();
				}
				
				// Every branch that gets this far ends with the clamp check, whose result becomes
				// the method's result.
				aResult = checkClampState(theConfiguration);
				
			} catch (Exception Ex) {
				// Any exception is shown to the user and reported as COMMUNICATION_COMPONENTS;
				// theConfiguration keeps whatever was assigned before the throw.
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, Ex, "", new object[0]);
				aResult = Result.COMMUNICATION_COMPONENTS;
			}
			return aResult;
		}
		
		/// <summary>
		/// Does nothing unless a warm-up is needed and its needed time is at least 0.001 h.
		/// Otherwise it sets the warm-up info as if the machine had been off for longer than the
		/// needed time, e.g. needed 2 h with 0.5 h recorded gives 2.001 h; a recorded time already
		/// at or above 2 h is left alone.
		/// </summary>
		private void makeSureSpindleWarmupRuns() {
			if (m_Pritalio.NeedsSpindleWarmUp == false) {
				return;
			}
			else if (m_Pritalio.WarmUpNeededTime_h < 0.001) {
				return;
			}
			m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s = 9999;
			if (m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h < m_Pritalio.WarmUpNeededTime_h) {
				m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h = m_Pritalio.WarmUpNeededTime_h + 0.001;
			}
		} //end of method makeSureSpindleWarmupRuns
		
		private Result checkClampState(RestoreConfiguration theConfiguration) {
			Result aResult;
			Result aResultClampState;
			// Null is possible when a fallback left no configuration.
			if (theConfiguration == null) {
				return Result.INVALID_PARAMETER;
			}
			// Clamp handling is done only for machines with auto tool exchange of system type
			// SMCU4; all others succeed without changes.
			if (!m_Pritalio.HasAutoToolExchange) {
				return Result.SUCCESS;
			} else if (m_Pritalio.SystemType == SystemType.SMCU4) {
				if (theConfiguration.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed) {
					// A failure of the clamp is reported as INVALID_PARAMETER, not with the
					// clamp's own result.
					aResultClampState = m_Pritalio.Clamp.CreateSafeStateForClamp();
					if (aResultClampState != Result.SUCCESS) {
						return Result.INVALID_PARAMETER;
					}
					// Once the clamp is safe, no tool is considered mounted: id 0, type UNKNOWN
					// and no adjusted height, and this is saved at once.
					theConfiguration.ToolExchangeState = ToolExchangeState.SAFE;
					theConfiguration.ActiveToolAdjustedHeight = 0;
					theConfiguration.ActiveToolAdjustedHeightSpecified = false;
					theConfiguration.ActiveToolId = 0;
					theConfiguration.ToolType = PritalioToolType.UNKNOWN;
					m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
					return Result.SUCCESS;
				} else if (theConfiguration.ToolExchangeState == ToolExchangeState.InMagazineWithClampOpen) {
					// With the clamp open in the magazine, only the Z axis moves to its reference;
					// the tool data is kept and only the exchange state becomes SAFE.
					aResult = m_Pritalio.ZAxis.MoveToReference();
					if (aResult != Result.SUCCESS) {
						return aResult;
					}
					theConfiguration.ToolExchangeState = ToolExchangeState.SAFE;
					m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
					return aResult;
				} else {
					return Result.SUCCESS;
				}
			} else {
				return Result.SUCCESS;
			}
		} //end of method checkClampState
		
		/// <summary>
		/// Sets the adjustment values to the same sentinels that readAdjustInfo produces for a zero
		/// counter (-1 and -9999), so they read as "not set". Throws if given null, so callers
		/// check for null first.
		/// </summary>
		private void markAsUnsafe(ref RestoreConfiguration theConfiguration) {
			theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
			theConfiguration.ActiveToolAdjustedHeightSpecified = false;
			theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = -1D;
			theConfiguration.CurrentAdjustedWidth_mm = -1D;
			theConfiguration.CurrentAdjustedDepth_mm = -1D;
			theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = -9999D;
		}
		
		internal Result WriteInfo() {
			// Without a controller, nothing can be read or written.
			if (m_Pritalio == null) {
				return Result.NOT_INITIALIZED;
			}
			
			RestoreConfiguration aRestoreConfig;
			Result aResult;
			aResult = m_Pritalio.ToolController.ToolExchange.GetRestoreConfig(out aRestoreConfig);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			// The checksum counter is not written here; only the tool info counters are.
			Result theLastResult = writeToolInfoToCounter(aRestoreConfig);
			if (theLastResult != Result.SUCCESS) {
				return theLastResult;
			}
			
			// The restore config is saved only after every counter write has succeeded.
			m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
			return theLastResult;
		} //end of method WriteInfo
		
		//Zugriffsrechte: java:package; .net:private
		private Result writeToolInfoToCounter(RestoreConfiguration theConfiguration) {
			// Writes holder, type, exchange state and depth limiter, then adjustment values, then
			// height. It stops at the first failure, and counters already written stay as they
			// are.
			Result aResult = writeToolHolderTypeInfo(theConfiguration);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			Result aResultInfo = writeAdjustInfo(theConfiguration);
			if (aResultInfo != Result.SUCCESS) {
				return aResultInfo;
			}
			
			Result aResultAdjstedHeight = writeAdjustedHeight(theConfiguration);
			if (aResultAdjstedHeight != Result.SUCCESS) {
				return aResultAdjstedHeight;
			}
			
			return Result.SUCCESS;
		} //end of method writeToolInfoToCounter
		
		//Zugriffsrechte: java:package; .net:private
		private Result readToolInfoFromCounter(out RestoreConfiguration theConfiguration, out bool isDataFound) {
			// A fresh configuration is filled in step by step. Any failing step discards it (null)
			// with isDataFound false, and only a full read sets isDataFound true.
			theConfiguration = new RestoreConfiguration();
			isDataFound = false;
			Result aResult = readToolHolderType(ref theConfiguration);
			if (aResult != Result.SUCCESS) {
				
				theConfiguration = null;
				if (aResult != Result.SUCCESS) {
					isDataFound = false;
				}
				return aResult;
			}
			Result aResultInfo = readAdjustInfo(ref theConfiguration);
			if (aResultInfo != Result.SUCCESS) {
				
				theConfiguration = null;
				if (aResultInfo != Result.SUCCESS) {
					isDataFound = false;
				}
				return aResultInfo;
			}
			
			Result aResultAdjstedHeight = readAdjustedHeightInfo(ref theConfiguration);
			if (aResultAdjstedHeight != Result.SUCCESS) {
				
				theConfiguration = null;
				if (aResultAdjstedHeight != Result.SUCCESS) {
					isDataFound = false;
				}
				return aResultAdjstedHeight;
			}
			
			isDataFound = true;
			
			return Result.SUCCESS;
		} //end of method readToolInfoFromCounter
		
		//Zugriffsrechte: java:package; .net:private
		private Result writeAdjustedHeight(RestoreConfiguration theConfiguration) {
			uint aValueToWrite = 0;		//value, which will be stored in the counter list
			Result aResult;
			if (theConfiguration != null) {
				// Encoding: 0 means no height; otherwise 1 + truncate((100 + height) * 1000).
				// Example: height 2.5 gives 102500 and is stored as 102501.
				if (theConfiguration.ActiveToolAdjustedHeightSpecified) {
					double aTmpDouble;
					aTmpDouble = (OffsetConvertingAdjustedHeightPositive + theConfiguration.ActiveToolAdjustedHeight) * 1000;
					aValueToWrite = 1 + (uint) aTmpDouble;
				} else {
					aValueToWrite = 0;
				}
			} else {
				aValueToWrite = 0;
			}
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.AdjustedHeight, aValueToWrite);
			// When the counter already holds the same value, the stored height is kept and the
			// write counts as successful.
			if (aResult == Result.VALUE_NOT_CHANGED) {
				aResult = Result.SUCCESS;
			}
			return aResult;
		} //end of method writeAdjustedHeight
		
		//Zugriffsrechte: java:package; .net:private
		private Result readAdjustedHeightInfo(ref RestoreConfiguration theConfiguration) {
			uint aValueFromCounter;				//value, which comes from the counter list
			Result aResult = m_Pritalio.FlashMemory.GetCounter(Counters.AdjustedHeight, out aValueFromCounter);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			if (aValueFromCounter != 0) {
				// Reverses writeAdjustedHeight: counter 102501 gives 0.001 * 102500 - 100 = 2.5.
				// The subtraction is safe because the counter is nonzero here.
				theConfiguration.ActiveToolAdjustedHeight = 0.001 * (aValueFromCounter - 1) - OffsetConvertingAdjustedHeightPositive;
				theConfiguration.ActiveToolAdjustedHeightSpecified = true;
			} else {
				theConfiguration.ActiveToolAdjustedHeight = 0;
				theConfiguration.ActiveToolAdjustedHeightSpecified = false;
			}
			return Result.SUCCESS;
		} //end of method readAdjustedHeightInfo
		
		//Zugriffsrechte: java:package; .net:private
		private Result writeAdjustInfo(RestoreConfiguration theConfiguration) {
			uint aValueUsedDistance = 0;		//value, which will be stored in the counter list
			uint aValueAdjustedWidth = 0;		//value, which will be stored in the counter list
			uint aValueUsedOffset = 0;		//value, which will be stored in the counter list
			uint aValueAdjustedDepth = 0;		//value, which will be stored in the counter list
			Result aResult;
			if (theConfiguration != null) {
				// Each value is stored only when its ShouldSerialize method returns true;
				// otherwise its counter stays 0, meaning not set. A null configuration writes all
				// four counters as 0.
				if (theConfiguration.ShouldSerializeLastDistanceUsedForMillingDepthAdjustment_mm()) {
					// Distance has a resolution of 0.1: e.g. 5.0 gives 50 and is stored as 51.
					aValueUsedDistance = 1 + (uint) (10.0 * theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm);
				}
				//Is it needed to save adjusted width?
				if (theConfiguration.ShouldSerializeCurrentAdjustedWidth_mm()) {
					aValueAdjustedWidth = 1 + (uint) (10000.0 * theConfiguration.CurrentAdjustedWidth_mm);
				}
				//Is it needed to save adjusted depth?
				if (theConfiguration.ShouldSerializeCurrentAdjustedDepth_mm()) {
					aValueAdjustedDepth = 1 + (uint) (1000.0 * theConfiguration.CurrentAdjustedDepth_mm);
				}
				//Is it needed to save offset?
				if (theConfiguration.ShouldSerializeLastOffsetUsedForMillingDepthAdjustment_mm()) {
					// The offset is shifted by 250 before scaling so negative offsets fit: e.g.
					// -1.2345 gives 248.7655 * 10000 = 2487655 and is stored as 2487656.
					aValueUsedOffset = 1 + (uint) (10000.0 * (theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm + 250));
				}
			} else {
				//make nothing, there is no device active and therefore all values will be set to 0 
			}
			
			// Written in the order width, offset, depth, distance; the first failing write ends
			// the method, and the later counters are left as they were.
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastAdjustedWidth, aValueAdjustedWidth);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.UsedOffsetOnRamp, aValueUsedOffset);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastAdjustedDepth, aValueAdjustedDepth);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.LastUsedDistance, aValueUsedDistance);
			return aResult;
		} //end of method writeAdjustInfo
		
		//Zugriffsrechte: java:package; .net:private
		private Result readAdjustInfo(ref RestoreConfiguration theConfiguration) {
			uint aValueUsedDistance;		//value, which comes from the counter list
			uint aValueAdjustedWidth;		//value, which comes from the counter list
			uint aValueAdjustedDepth;		//value, which comes from the counter list
			uint aValueUsedOffset;		//value, which comes from the counter list
			Result aResult;
			// All four counters are read before any field is changed, so a failed read leaves the
			// configuration untouched.
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastUsedDistance, out aValueUsedDistance);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastAdjustedWidth, out aValueAdjustedWidth);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.LastAdjustedDepth, out aValueAdjustedDepth);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.UsedOffsetOnRamp, out aValueUsedOffset);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			// Each nonzero counter is decoded by removing the +1 and undoing writeAdjustInfo's
			// scale; zero gives the sentinels -1 and -9999, which markAsUnsafe also uses.
			if (aValueUsedDistance != 0) {
				//needed to restore the normal value of distance
				theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = 0.1 * (aValueUsedDistance - 1);
			} else {
				theConfiguration.LastDistanceUsedForMillingDepthAdjustment_mm = -1D;
			}
			
			if (aValueAdjustedWidth != 0) {
				//needed to restore the normal value of width
				theConfiguration.CurrentAdjustedWidth_mm = 0.0001 * (aValueAdjustedWidth - 1);
			} else {
				theConfiguration.CurrentAdjustedWidth_mm = -1D;
			}
			
			if (aValueAdjustedDepth != 0) {
				//needed to restore the normal value of depth
				theConfiguration.CurrentAdjustedDepth_mm = 0.001 * (aValueAdjustedDepth - 1);
			} else {
				theConfiguration.CurrentAdjustedDepth_mm = -1D;
			}
			
			if (aValueUsedOffset != 0) {
				//needed to restore the normal value of the offset
				theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = 0.0001 * (aValueUsedOffset - 1) - 250;
			} else {
				theConfiguration.LastOffsetUsedForMillingDepthAdjustment_mm = -9999D;
			}
			
			return Result.SUCCESS;
		} //end of method readAdjustInfo
		
		//Zugriffsrechte: java:package; .net:private
		private Result writeToolHolderTypeInfo(RestoreConfiguration theConfiguration) {
			uint aValueToolHolder;		//value, which will be stored in the counter list
			uint aValueToolType;		//value, which will be stored in the counter list
			uint aValueExchangeState;		//value, which will be stored in the counter list
			uint aValueDepthLimiter;		//value, which will be stored in the counter list
			Result aResult;
			if (theConfiguration != null) {
				// The holder id is stored plus one and floored at 0, so id -1 or any lower id is
				// stored as 0 and read back as -1.
				aValueToolHolder = (uint) Math.Max(0, theConfiguration.ActiveToolId + 1);
				// The tool type is stored plus 10; a null configuration writes 10, which reads
				// back as enum value 0.
				aValueToolType = 10 + (uint) (int) theConfiguration.ToolType;
				aValueExchangeState = (uint) (int) theConfiguration.ToolExchangeState;
			} else {
				aValueToolHolder = 0;
				aValueToolType = 10;
				aValueExchangeState = 0;
			}
			
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolHolder, aValueToolHolder);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolType, aValueToolType);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.ToolExchangeState, aValueExchangeState);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			//here the counter for the depth limiter state will be saved
			if (m_Pritalio.Pen.IsDepthLimiterMounted == TripleState.ON) {
				aValueDepthLimiter = 2;
			}
			else if (m_Pritalio.Pen.IsDepthLimiterMounted == TripleState.OFF) {
				aValueDepthLimiter = 1;
			}
			else {
				aValueDepthLimiter = 0;
			}
			aResult = m_Pritalio.FlashMemory.SetCounter(Counters.DepthLimiterState, aValueDepthLimiter);
			return aResult;
		} //end of method writeToolHolderTypeInfo
		
		//Zugriffsrechte: java:package; .net:private
		private Result readToolHolderType(ref RestoreConfiguration theConfiguration) {
			uint aValueExchangeState;		//value, which comes from the counter list
			uint aValueToolHolder;		//value, which comes from the counter list
			uint aValueToolType;		//value, which comes from the counter list
			uint aValueDepthLimiter;		//DepthLimiter state
			
			Result aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolExchangeState, out aValueExchangeState);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolHolder, out aValueToolHolder);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.ToolType, out aValueToolType);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			aResult = m_Pritalio.FlashMemory.GetCounter(Counters.DepthLimiterState, out aValueDepthLimiter);
			if (aResult != Result.SUCCESS) {
				return aResult;
			}
			
			// Pens that cannot remove the depth limiter are always restored as OFF, whatever the
			// counter holds.
			if (!m_Pritalio.Pen.SupportsRemovingDepthLimiter) {
				aValueDepthLimiter = 1;
			}
			// This sets the pen's state directly, as a side effect, before any configuration field
			// is filled in.
			switch (aValueDepthLimiter) {
				case 2:
					m_Pritalio.Pen.IsDepthLimiterMounted = TripleState.ON;
					break;
				case 1:
					m_Pritalio.Pen.IsDepthLimiterMounted = TripleState.OFF;
					break;
				default:
					m_Pritalio.Pen.IsDepthLimiterMounted = TripleState.UNKNOWN;
					break;
			}
			
			// Reverses writeToolHolderTypeInfo: holder counter 0 gives id -1, and type counter 10
			// gives enum value 0.
			theConfiguration.ActiveToolId = (int) aValueToolHolder - 1;
			theConfiguration.ToolType = (PritalioToolType) (int) (aValueToolType - 10);
			// And now the report of the tool exchange state
			theConfiguration.ToolExchangeState = (ToolExchangeState) (int) aValueExchangeState;
			return Result.SUCCESS;
		} //end of method readToolHolderType
		
		private Result getToolInfoFromXmlInMachine(ref RestoreConfiguration theConfiguration, string aRestoreFileName, ref bool isDataFound) {
			RestoreConfiguration aFileConfig;
			bool aFileExists;
			try {
				// Machine-memory information is read first, and its result and data decide the
				// outcome in every branch that follows.
				Result aReadResult = m_Pritalio.FlashMemory.ReadRestoreInformationFromMachine(out theConfiguration, out isDataFound);
				// With no file, the machine-memory result is returned as it is. When no
				// configuration was read, a fresh one that assumes the clamp is closed is built.
				if (!File.Exists(aRestoreFileName)) {
					//no file found
					if (theConfiguration == null) {
						theConfiguration = new RestoreConfiguration();
						theConfiguration.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
					}
					// If machine memory failed or had no data, the height is not trusted and the
					// source is Unknown.
					if (aReadResult != Result.SUCCESS || !isDataFound) {
						theConfiguration.ActiveToolAdjustedHeightSpecified = false;
						theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
					}
					return Result.SUCCESS;
				}
				
				aFileExists = RestoreConfiguration.readRestoreFile(aRestoreFileName, m_Pritalio, out aFileConfig);
				// Starting with the clamp closed in the magazine lets checkClampState, where it
				// applies, move the clamp into a safe state.
				if (!aFileExists && theConfiguration == null) {
					//file is unreadable and machine info is missing
					theConfiguration = new RestoreConfiguration();
					theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
					theConfiguration.ActiveToolAdjustedHeightSpecified = false;
					theConfiguration.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
					return Result.SUCCESS;
				}
				
				// With no usable file configuration, the machine data is kept. Here
				// theConfiguration can still be null, in which case the next access throws and is
				// caught below.
				if (aFileConfig == null) {
					if (aReadResult != Result.SUCCESS || !isDataFound) {
						theConfiguration.ActiveToolAdjustedHeightSpecified = false;
						theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Unknown;
					}
					return Result.SUCCESS;
				}
				
				// When this setting equals -2, the file configuration replaces the machine data
				// without further checks.
				if (m_Pritalio.PritalioSettings.MemoryAddressForToolState == -2) {
					theConfiguration = aFileConfig;
					theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.File;
					return Result.SUCCESS;
				}
				
				// With valid machine data, that data is kept. Only a closed-clamp state in the
				// file is taken over, and only then is the source set to Flash.
				if (aReadResult == Result.SUCCESS && isDataFound) {
					if (aFileConfig.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed) {
						theConfiguration.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
						theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.Flash;
					}
					return Result.SUCCESS;
				}
				
				// We are restoring from file
				theConfiguration = aFileConfig;
				// The adjusted height from the file is not trusted, so it is marked as not
				// specified.
				theConfiguration.ActiveToolAdjustedHeightSpecified = false;
				theConfiguration.TypeOfRestoring = RestoreConfiguration.RestoredFrom.File;
				return Result.SUCCESS;
			} catch (Exception Ex) {
				// Exceptions are shown and reported as COMMUNICATION_COMPONENTS; GetToolInfo
				// treats that like any other failed fallback.
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, Ex, "", new object[0]);
				return Result.COMMUNICATION_COMPONENTS;
			}
		} //end of method getToolInfoFromXmlInMachine
	} //end of class ToolInfoIO_SMCU4
}
