using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Machines.Pritalio.Common;
using System.Text;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
{
	/// <summary>
	/// Reads, changes and writes the counter block stored in the flash memory of the machine
	/// </summary>
	internal class Counter_SMCU4
	{
		/// <summary>
		/// Total length in characters of the hex counter string kept in flash. Reads and writes
		/// move it in blocks of 50, at offsets 0, 50, …, 350.
		/// </summary>
		protected const int MaxCounterSize = 384;
		/// <summary>
		/// Number of Counter Files in OldCounter Folder
		/// </summary>
		internal const int NumberCounterFilesToKeep = 5;
		/// <summary>
		/// Counter version, should be counted, if counters are changed --- should match the counterVersion from libmill
		/// </summary>
		protected const byte	CounterVersion	= 0;
		/// <summary>
		/// CommandId for write Command
		/// </summary>
		protected const int		CommandId_Write = 12;
		/// <summary>
		/// CommandId for read Command
		/// </summary>
		protected const int		CommandId_Read	= 11;

		/// <summary>
		/// Lays the counters out back to back in ascending enum value order, not in the order their
		/// lengths are assigned. Changing an enum value or a length therefore moves every following
		/// counter in flash.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private static void initCounterAddresses()
		{
			// Rebuilds the lengths if any enum member lacks an entry, so the layout below always
			// covers the whole enum.
			if ( m_CounterLength is null || m_CounterLength.Count < Enum.GetValues( typeof( Counters ) ).Length )
			{
				initCounterLength();
			}
			var counters = new List<Counters>();
			
			// Insertion sort by enum value. A counter added to the enum without a length makes the
			// whole layout fail with the exception below.
			foreach ( Counters i in Enum.GetValues( typeof( Counters ) ) )
			{
				if ( m_CounterLength.ContainsKey( i ) )
				{
					var j = 0;
					while ( j < counters.Count && counters[j] < i )
					{
						j++;
					}
					counters.Insert( j, i );
				}
				else
				{
					throw new KeyNotFoundException( i.ToString()+" not found in CounterLength " );
				}
			}

			// Each address is the previous address plus the previous length. For example, if
			// SetUpSteps has the lowest value it starts at 0, and the next counter starts at 8.
			m_CounterAddresses = new Dictionary<Counters, int>();
			// first item needs special handling
			m_CounterAddresses[counters[0]] = 0;
			for ( var i = 1; i < counters.Count; i++ )
			{
				m_CounterAddresses[counters[i]] = m_CounterAddresses[counters[i - 1]] + m_CounterLength[counters[i - 1]];
			}
		}

		/// <summary>
		/// Field widths in hex characters. A width of 8 holds a full uint, 6 holds up to 0xFFFFFF,
		/// and 1 holds up to 0xF.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private static void initCounterLength()
		{
			m_CounterLength = new Dictionary<Counters, int>();
			
			m_CounterLength[Counters.SetUpSteps] = 8;
			m_CounterLength[Counters.Checksum] = 8;
			m_CounterLength[Counters.ToolHolder] = 2;
			m_CounterLength[Counters.ToolType] = 2;
			m_CounterLength[Counters.ToolExchangeState] = 2;
			m_CounterLength[Counters.LastUsedDistance] = 4; // now not 16-it space for lastDistance.length == 4
			m_CounterLength[Counters.LastAdjustedWidth] = 4;
			m_CounterLength[Counters.AdjustedHeight] = 6;
			m_CounterLength[Counters.UsedOffsetOnRamp] = 6;

			m_CounterLength[Counters.CounterVersion] = 2;
			m_CounterLength[Counters.TotalMotorRunningTime] = 8;
			m_CounterLength[Counters.TotalVacuumTime] = 6;
			m_CounterLength[Counters.ClampCycles] = 6;
			m_CounterLength[Counters.ToolAdjustmentsOnRamp] = 6;
			m_CounterLength[Counters.TotalDistanceX] = 6;
			m_CounterLength[Counters.TotalDistanceY] = 6;
			m_CounterLength[Counters.TotalDistanceZ] = 6;
			m_CounterLength[Counters.ToolExchangesHolder01] = 6;
			m_CounterLength[Counters.ToolExchangesHolder02] = 6;
			m_CounterLength[Counters.ToolExchangesHolder03] = 6;
			m_CounterLength[Counters.ToolExchangesHolder04] = 6;
			m_CounterLength[Counters.ToolExchangesHolder05] = 6;
			m_CounterLength[Counters.ToolExchangesHolder06] = 6;
			m_CounterLength[Counters.ToolExchangesHolder07] = 6;
			m_CounterLength[Counters.ToolExchangesHolder08] = 6;
			m_CounterLength[Counters.ToolExchangesHolder09] = 6;
			m_CounterLength[Counters.ToolExchangesHolder10] = 6;
			m_CounterLength[Counters.ToolExchangesHolder11] = 6;
			m_CounterLength[Counters.ToolExchangesHolder12] = 6;
			m_CounterLength[Counters.ToolExchangesHolder13] = 6;
			m_CounterLength[Counters.ToolExchangesHolder14] = 6;
			m_CounterLength[Counters.ToolExchangesHolder15] = 6;
			m_CounterLength[Counters.TotalDeviceRunningTime] = 8;
			m_CounterLength[Counters.LastAdjustedDepth] = 4;
			m_CounterLength[Counters.LastMotorSwitchOffTime] = 7;
			// Every temperature counter gets 3 characters. Their positions still follow from their
			// enum values.
			foreach ( Counters t in LifeTimeCounter_SMCU4.TemperatureCounters.Values )
			{
				m_CounterLength[t] = 3;
			}
			m_CounterLength[Counters.ReferenceHole1] = 8;
			m_CounterLength[Counters.ReferenceHole2] = 8;
			m_CounterLength[Counters.DepthLimiterState] = 1;
		}
		
		/// <summary>
		/// Returns a dictionary which describes, at which position of the counter string a value can be found
		/// </summary>
		internal static Dictionary<Counters, int> CounterAddresses
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				 // Lazily rebuilt when missing or incomplete. The dictionaries are static, so all
				 // instances share one layout.
				 if ( m_CounterAddresses is null || m_CounterAddresses.Count < Enum.GetValues( typeof( Counters ) ).Length )
				 {
					 initCounterAddresses();
				 }
				return m_CounterAddresses;
			}
		}

		/// <summary>
		/// Returns a dictionary which describes, how many characters of the counter string a value occupies
		/// </summary>
		internal static Dictionary<Counters, int> CounterLength
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				if ( m_CounterLength is null || m_CounterLength.Count < Enum.GetValues( typeof( Counters ) ).Length )
				{
					initCounterLength();
				}
				return m_CounterLength;
			}
		}

		/// <summary>
		/// Returns true if the counters already have been read. Then reading is not necessary again in functions that use counters
		/// </summary>
		public bool HaveCountersBeenRead
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return m_HaveCountersBeenRead;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				m_HaveCountersBeenRead = value;
			}
		}

		/// <summary>
		/// property to access the Parent object
		/// </summary>
		public FlashMemory_SMCU4 FlashMemory
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return m_FlashMemory;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				m_FlashMemory = value;
			}
		}

		/// <summary>
		/// property to access the current state of the Counter
		/// </summary>
		public string CurrentCounterState
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return m_CurrentCounterState;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				m_CurrentCounterState = value;
			}
		}


		/// <summary>
		/// We need some Counters to check if a backup was made to a different machine....
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal Result WriteConnectionChecksum( bool theIsCheckValidity, ref ulong theValueToWrite )
		{
			if (theValueToWrite == 0)
			{
				theValueToWrite = FlashMemory.Pritalio.ConnectionChecksum;
			}
			bool useSerial = true;
			bool isValidChecksum = false;
			while ( !isValidChecksum )
			{
				// Reduces values that do not fit into the 8 hex characters. For example,
				// 0x100000005 % 0xFFFFFFFF = 6.
				if ( theValueToWrite >= 0xFFFFFFFF )
				{
					// cut of anything that won't fit into the 4 bytes
					theValueToWrite = theValueToWrite % 0xFFFFFFFF;
					useSerial = true;
				}
				else
				{
					// With checking on, 0 and the two reserved checksum values are rejected.
					// Rejected values are replaced alternately by a date-time checksum and a
					// random number until one passes.
					isValidChecksum = !theIsCheckValidity || theValueToWrite != 0 && (long)theValueToWrite != LifeTimeCounter_SMCU4.ChecksumToolInfoOnly && (long)theValueToWrite != LifeTimeCounter_SMCU4.ChecksumAllOk;
					if ( !isValidChecksum )
					{
						if ( useSerial )
						{
							theValueToWrite = PritalioUtility.GetChecksumFromDateTime();
						}
						else
						{
							var random = new Random();
							// Random.Next is never negative, so the cast to ulong keeps the value.
							theValueToWrite = (ulong)Math.Abs( random.Next() );
						}
						useSerial = !useSerial;
					}
				}
			}

			// The loop guarantees a value below 0xFFFFFFFF, so this cast loses nothing. The value
			// only changes the in-memory state until WriteCounters runs.
			var value = (uint)theValueToWrite;
			return SetCounter( Counters.Checksum, value );
		}

		/// <summary>
		/// First it is checked, whether the counters have been read. If not the counters are read. Then the specified counter is found and returned  
		/// </summary>
		/// <param name="theCounter"></param>
		/// <param name="theValue"></param>
		/// <returns></returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal Result GetCounter( Counters theCounter, out uint theValue )
		{
			if ( !m_HaveCountersBeenRead || String.IsNullOrEmpty( m_CurrentCounterState ) )
			{
				Result result = ReadCounters();
				if ( result != Result.NO_ERROR )
				{
					theValue = 0;
					return result;
				}
			}

			if ( !CounterAddresses.ContainsKey( theCounter ) || !CounterLength.ContainsKey( theCounter ) )
			{
				theValue = 0;
				return Result.APPLY_UNKNOWN_COUNTER;
			}

			var counterAddress = CounterAddresses[theCounter];
			var counterLength = CounterLength[theCounter];

			// The state must extend beyond the end of the field, otherwise the call returns
			// PARAMETER_OUT_OF_RANGE.
			if ( m_CurrentCounterState.Length <= counterAddress + counterLength )
			{
				theValue = 0;
				return Result.PARAMETER_OUT_OF_RANGE;
			}

			var testState = m_CurrentCounterState.Substring( counterAddress, counterLength );

			var isConversionSucces = false;
			var value = 0u;
			try
			{
				System.IFormatProvider isFormatProvider = new System.Globalization.NumberFormatInfo();
				// The field is parsed as hex. For example, "00FF" gives 255.
				isConversionSucces = uint.TryParse( testState, System.Globalization.NumberStyles.HexNumber, isFormatProvider, out value );
			}
			catch ( Exception )
			{
				isConversionSucces = false;
			}
			if ( !isConversionSucces || value < 0 )
			{
				theValue = 0;
				return Result.TYPE_MISMATCH;
			}
			theValue = value;
			return Result.NO_ERROR;
		}

		/// <summary>
		///	First all counter informations are read from the machine.
		///	Then they are organized as a String of Hex values.
		///	The HaveCountersBeenRead property is set to true.
		///
		/// </summary>
		/// <returns></returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal Result ReadCounters()
		{
			var counter = new StringBuilder( string.Empty );

			//Read the current counter state
			for ( var i = 0; i < MaxCounterSize; i += 50 )
			{
				string theLine;
				Result resultLine = FlashMemory.ReadLineFromMachine( i, CommandId_Read, out theLine );
				if ( resultLine != Result.NO_ERROR )
				{
					return resultLine;
				}
				counter = counter.Append( theLine );
			}

			if ( counter is null )
			{
				return Result.UNKNOWN_ERROR;
			}

			//Fill the String up to MaxCounterSize with "0" (should not happen though...)
			while ( counter.Length < MaxCounterSize )
			{
				counter = counter.Append( "0" );
			}

			// After a successful read, a dated copy of the raw state is also saved to disk.
			m_CurrentCounterState = counter.ToString();
			m_HaveCountersBeenRead = true;
			this.writeStateToDisc();
			return Result.NO_ERROR;
		}

		/// <summary>
		/// Writes the state into a folder SettingsFromMachine\Counter_{short name}_{serial}, in a
		/// file named with the current date and time. Only the newest files are kept, and write
		/// errors are ignored so a disk problem never fails a read.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		private void writeStateToDisc()
		{
			// save counters in Counter_{ShortMachineName}_{SerialNumber} file 
			var filepath = string.Format( @"{0}\{1}_{2}_{3}","SettingsFromMachine","Counter",this.m_FlashMemory.Pritalio.ShortMachineName , this.m_FlashMemory.Pritalio.PritalioSettings.SerialNumber );
			this.m_FlashMemory.Pritalio.AddPathInformation(ref filepath);
			var filepath2 = string.Format( @"{0}\Counters_{1}", filepath , PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));

			PritalioUtility.CreateDirectoryForFile(filepath2 );
			PritalioUtility.DeleteOldestFiles( filepath, NumberCounterFilesToKeep );

			StreamWriter outputStream = null;
			try
			{
				outputStream = new StreamWriter( filepath2 );
				outputStream.Write( this.m_CurrentCounterState );
				outputStream.Flush(); 
			}
			catch 
			{
			}
			finally
			{
				if ( outputStream != null )
				{
					outputStream.Close();
				}
			}

		}


		/// <summary>
		/// If the HaveCounters property == false, then all count statistics are read from the machine first. Then the counter is searched if there.
		///	If found, it gets the specified value 
		/// </summary>
		/// <param name="theCounter"></param>
		/// <param name="theValue"></param>
		/// <returns></returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal Result SetCounter( Counters theCounter, uint theValue )
		{
			if ( !m_HaveCountersBeenRead || String.IsNullOrEmpty( m_CurrentCounterState ) )
			{
				Result result = ReadCounters();
				if ( result != Result.NO_ERROR )
				{
					return result;
				}
			}

			if ( !CounterAddresses.ContainsKey( theCounter ) || !CounterLength.ContainsKey( theCounter ) )
			{
				theValue = 0;
				return Result.APPLY_UNKNOWN_COUNTER;
			}
			var theCounterAddress = CounterAddresses[theCounter];
			var theCounterLength = CounterLength[theCounter];

			if ( m_CurrentCounterState.Length <= theCounterAddress + theCounterLength )
			{
				theValue = 0;
				return Result.PARAMETER_OUT_OF_RANGE;
			}

			// Uppercase hex, left-padded with zeros to the field width. For example, 255 in a
			// 4-character field becomes "00FF".
			var theValueString = new StringBuilder( string.Format( "{0:X}", theValue) );

			//prevent an arithmetic overflow
			if ( theValueString.Length > theCounterLength )
			{
				// A value wider than its field is refused, not truncated, so neighbouring counters
				// are never overwritten.
				return Result.COUNTER_TO_SMALL;
			}
			while ( theValueString.Length < theCounterLength )
			{
				theValueString = theValueString.Insert( 0, "0" );
			}
			var finalString = new StringBuilder();
			if ( theCounterAddress > 0 )
			{
				finalString = finalString.Append( m_CurrentCounterState.Substring( 0, theCounterAddress ) );
			}
			finalString = finalString.Append( theValueString );
			if ( m_CurrentCounterState.Length >= theCounterAddress + theCounterLength )
			{
				finalString = finalString.Append( m_CurrentCounterState.Substring( theCounterAddress + theCounterLength ) ); 
			}
			m_CurrentCounterState = finalString.ToString();
			return Result.NO_ERROR;
		}
		
		/// <summary>
		/// Writes the current Counter state to the machine
		/// </summary>
		/// <returns></returns>
		[MethodImpl( MethodImplOptions.NoInlining )]
		internal Result WriteCounters()
		{
			// dont write to the machine, if not read
			if ( String.IsNullOrEmpty( m_CurrentCounterState ) )
			{
				return Result.PARAMETER_OUT_OF_RANGE;
			}

			// The Version of the counters should be updated on every write
			SetCounter( Counters.CounterVersion, CounterVersion );

			//Fill the String up to MaxCounterSize with "0" (should not happen though...)
			while ( m_CurrentCounterState.Length < MaxCounterSize )
			{
				m_CurrentCounterState += "0";
			}

			// now transmit the counter state to the machine
			for ( var i = 0; i < MaxCounterSize; i += 50 )
			{
				// The length is min(50, 384 - i - 1). For i = 350 that gives 33 characters,
				// covering positions 350 to 382.
				var writeText = m_CurrentCounterState.Substring( i, Math.Min( 50, MaxCounterSize - i - 1 ) );
				var result = FlashMemory.WriteLineToMachine( i, CommandId_Write, writeText );
				if ( result != Result.NO_ERROR )
				{
					return result;
				}
			}

			// The machine's flash is flushed only after all blocks were sent. A failed block
			// returns before the flush.
			bool flushResult = FlashMemory.flushMachineMemory();
			if ( !flushResult )
			{
				return Result.FLUSH_OPERATION_FAILED;
			}
			return Result.NO_ERROR;
			
		}

		//state variables
		private static Dictionary<Counters, int> m_CounterAddresses;
		private static Dictionary<Counters, int> m_CounterLength;
		private bool m_HaveCountersBeenRead;
		private FlashMemory_SMCU4 m_FlashMemory;
		private string m_CurrentCounterState;

		/// <summary>
		///	Constructor 
		/// </summary>
		/// <param name="theParent"></param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public Counter_SMCU4( FlashMemory_SMCU4 theParent )
		{
			m_FlashMemory = theParent;
			m_CurrentCounterState = String.Empty;
			m_HaveCountersBeenRead = false;
		}
	
	}
}
