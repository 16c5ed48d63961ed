namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;

	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Machines.Pritalio.Common;

	#endregion // Using Directives


	/// <summary>
	/// Internal Class.<br />
	/// Class representing the tool holder magazine.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ToolHolderMagazine
	{
		#region Fields

		/// <summary>
		/// The maximum supported tool positions of the machine.
		/// </summary>
		private int m_MaxToolPositions;

		/// <summary>
		/// The physical magazine.
		/// </summary>
		private List< ToolHolderMagazineSpot > m_Magazine;

		/// <summary>
		/// The number format used for reading and writing the TLS file.
		/// </summary>
		private static NumberFormatInfo FormatProvider;

		#endregion // Fields


		#region Properties

		/// <summary>
		/// Gets and sets the maximum supported tool positions of machine.
		/// </summary>
		public int MaxToolPositions 
		{ 
			get { return this.m_MaxToolPositions; }
			set { this.m_MaxToolPositions = value; }
		} // MaxToolPositions { get; set; }

		/// <summary>
		/// Get/set the underlying collection.<br />
		/// Provided for serialization purpose only.
		/// </summary>
		[XmlElement(
			ElementName = "ToolHolderContent"
		)]
		public List<ToolHolderMagazineSpot> UnderlyingSpots
		{
			get { return this.m_Magazine; }
			set { this.m_Magazine = value; }
		} // UnderlyingSpots { get; set; }

		/// <summary>
		/// For serialisation determines wether the UnderlyingSpots
		/// property should be serialized or not.
		/// </summary>
		/// <returns>False if no tool holder magazine defined
		/// True  Otherwise</returns>
		public bool ShouldSerializeUnderlyingSpots() 
		{
			// Following the XmlSerializer ShouldSerialize convention, the ToolHolderContent
			// element is left out when the magazine is null.
			return (this.m_Magazine != null);
		} // ShouldSerializeUnderlyingSpots()

		#endregion // Properties


		#region Constructors

		/// <summary>
		/// Initializes an empty ToolHolderMagazine of the default size.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		public ToolHolderMagazine( )
		{
			this.m_MaxToolPositions	= 32;

			// Call to initialization.
			this.init( );
			return;
		} // ToolHolderMagazine


		/// <summary>
		/// Constructor.<br />
		/// Initializes a new instance of the ToolHolderMagazine class.
		/// </summary>
		/// <param name="theMaxPositions">The max tool positions.</param>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		public ToolHolderMagazine(
			int theMaxPositions
		)
		{
			// A negative size falls back to 32. Zero is accepted as given.
			if ( theMaxPositions < 0 )
			{
				this.m_MaxToolPositions = 32;
			} // if ( theMaxPositions < 0 )
			else
			{
				this.m_MaxToolPositions = theMaxPositions;
			} // if ( theMaxPositions < 0 )

			// Call to initialization.
			this.init( );
			return;
		} // ToolHolderMagazine( int )

		#endregion // Constructors


		#region Standard Methods.


		/// <summary>
		/// Initializes the this instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		private void init( )
		{
			// Create the physical magazine.
			this.m_Magazine = new List< ToolHolderMagazineSpot >( this.MaxToolPositions );

			// FormatProvider is static and built once, then shared by every instance for reading
			// and writing. Example: 1234.5 is written as "1234.5" under any culture.
			if ( ToolHolderMagazine.FormatProvider == null )
			{
				// Initialize the Format Provider.
				ToolHolderMagazine.FormatProvider = new NumberFormatInfo( );
				ToolHolderMagazine.FormatProvider.NumberDecimalSeparator	= ".";
				ToolHolderMagazine.FormatProvider.NumberGroupSeparator		= ",";
				ToolHolderMagazine.FormatProvider.NumberGroupSizes			= new int[ ] { 3 };
			} // if ( ToolHolderMagazine.FormatProvider == null )

			return;
		} // init()


		/// <summary>
		/// Gets/sets the magazine spot at the specified position.
		/// </summary>
		/// <value>
		/// The <see cref="GALDELIO.Machines.Pritalio.ToolControlling.ToolHolderMagazineSpot"/> 
		/// for the tool that is stored at the specified position.
		/// </value>
		[XmlIgnore]
		public ToolHolderMagazineSpot this[ int theToolHolderId ]
		{
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
			get 
			{ 
				// Ids are one-based: id 1 maps to list index 0 and the highest valid id is Count.
				// Ids beyond MaxToolPositions are fine as long as the list is that long.
				if ( theToolHolderId <= 0 )
				{
					throw new IndexOutOfRangeException( "Tool Holder Id starts from 1" );
				} // if ( theToolHolderId <= 0 )

				if ( this.m_Magazine == null || 
					theToolHolderId > this.m_Magazine.Count )
				{
					throw new IndexOutOfRangeException( "Index bigger than number of tools." );
				} // if ( this.m_Magazine == null )

				return this.m_Magazine[ theToolHolderId - 1 ]; 
			} // get
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
			set 
			{ 
				if ( theToolHolderId <= 0 )
				{
					throw new IndexOutOfRangeException( "Tool Holder Id starts from 1" );
				} // if ( theToolHolderId <= 0 )

				if ( this.m_Magazine == null || 
					theToolHolderId > this.m_Magazine.Count )
				{
					throw new IndexOutOfRangeException( "Index bigger than number of tools." );
				} // if ( this.m_Magazine == null )

				this.m_Magazine[ theToolHolderId - 1 ] = value; 
				return;
			} // set
		} // this


		/// <summary>
		/// Gets the number of magazine spots.
		/// </summary>
		/// <value>The count.</value>
		[XmlIgnore]
		public int Count
		{
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
			get 
			{ 
				if ( this.m_Magazine != null )
				{
					return this.m_Magazine.Count;
				} // if ( this.m_Magazine != null )

				return 0;
			} // get
		} // Count


		/// <summary>
		/// Gets a value indicating whether this instance is magazine defined.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is magazine defined; otherwise, <c>false</c>.
		/// </value>
		public bool IsMagazineDefined
		{
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
			get { return ( this.m_Magazine != null ); }
		} // IsMagazineDefined


		/// <summary>
		/// Reads the TLS file.
		/// </summary>
		/// <param name="theTlsFile">The TLS file (including full path).</param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		internal Result ReadTlsFile(
			string theTlsFile
		)
		{
			bool bResult = false;
			TextReader theFileReader = null;

			try
			{
				if ( File.Exists( theTlsFile ) == false )
				{
					// A missing file returns before m_Magazine is replaced, so the magazine
					// already in memory is kept.
					return Result.NoToolHolderTableFileExisting;
				} // if ( File.Exists( theTlsFile ) == false )

				// m_Magazine is only replaced after the file has opened, so an open failure also
				// lands in the catch and empties the magazine.
				theFileReader = new StreamReader( theTlsFile );

				this.m_Magazine = new List< ToolHolderMagazineSpot >( this.MaxToolPositions );

				string theLine = theFileReader.ReadLine( );
				// One spot is added before any line is read, so the first block has somewhere to
				// go. This happens even when MaxToolPositions is 0, which leaves the magazine with
				// one spot.
				this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );

				bool bSaveMagazine = false;

				// Each spot is a block of key lines. A "yposition" line closes the current spot by
				// setting bSaveMagazine. The next recognised key line then appends a new spot
				// before it is stored. So a spot with no yposition line absorbs the values of the
				// following block.
				while ( theLine != null )
				{
					// This match is case-sensitive and is checked before the other keys, so a line
					// containing "toolname" is never treated as any other key.
					if ( theLine.Contains( "toolname" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								// This stops reading entirely instead of skipping a block.
								// Example: with MaxToolPositions 4, the fifth block's first key
								// line hits this break and nothing after it is read.
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						// Index 1 is the text between the first and second '='. Anything after a
						// second '=' is lost.
						string [ ] theTextStrings = theLine.Split( '=' );
						this.m_Magazine[ this.m_Magazine.Count - 1 ].Tool = theTextStrings[ 1 ];

						// When the block gives a tool but its class id is still empty or marked
						// empty, a class id is derived from the tool name. A ToolType_ClassID line
						// later in the same block overwrites it, because WriteTlsFile writes that
						// key after toolname.
						if ( ( string.IsNullOrEmpty( this.m_Magazine[ this.m_Magazine.Count - 1 ].Tool ) == false ) &&
							( string.IsNullOrEmpty( this.m_Magazine[ this.m_Magazine.Count - 1 ].ToolType_ClassId ) ||
							( this.m_Magazine[ this.m_Magazine.Count - 1 ].ToolType_ClassId == ToolController.EmptyToolHolder ) ) )
						{
							// Update the ToolType_ClassId
							if ( this.m_Magazine[ this.m_Magazine.Count - 1 ].Tool == ToolController.EmptyToolHolder )
							{
								// Update to the result of the empty tool holder.
								this.m_Magazine[ this.m_Magazine.Count - 1 ].ToolType_ClassId =
									ToolController.EmptyToolHolder;
							} // if ( this.m_Magazine[ this.m_Magazine.Count - 1 ].Tool == ToolController.EmptyToolHolder )
							else
							{
								// Update to the result of the unknown tool holder.
								this.m_Magazine[ this.m_Magazine.Count - 1 ].ToolType_ClassId =
									ToolController.UnknownToolInToolHolder;
							} // if ( this.m_Magazine[ this.m_Magazine.Count - 1 ].Tool == ToolController.EmptyToolHolder )
						} // if ( if ( ( string.IsNullOrEmpty( this.m_Magazine[ ... ].Tool ) == false ) &&...
					} // if ( theLine.Contains( "toolname" ) == true )

					else if ( theLine.ToLowerInvariant( ).Contains( "tooltype_classid" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						string [ ] theTextStrings = theLine.Split( '=' );
						this.m_Magazine[ this.m_Magazine.Count - 1 ].ToolType_ClassId = theTextStrings[ 1 ];
					} // if ( theLine.Contains( "tooltype_classid" ) == true )

					else if ( theLine.Contains( "present_cycle" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						string [ ] theTextStrings = theLine.Split( '=' );
						StringBuilder theValueString = new StringBuilder( theTextStrings[ 1 ] );
						// FormatProvider fixes '.' as the decimal separator, so files read the
						// same whatever the Windows culture is.
						this.m_Magazine[ this.m_Magazine.Count - 1 ].PresentCycle   = 
							Convert.ToDouble( theValueString.ToString( ), FormatProvider );
					} // if ( theLine.Contains( "present_cycle" ) == true )

					else if ( theLine.Contains( "opt_z_position" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						string [ ] theTextStrings = theLine.Split( '=' );
						StringBuilder theValueString = new StringBuilder( theTextStrings[ 1 ] );
						this.m_Magazine[ this.m_Magazine.Count - 1 ].Opt_ZPosition	= 
							Convert.ToDouble( theValueString.ToString( ), FormatProvider );
					} // if ( theLine.Contains( "opt_z_position" ) == true )

					else if ( theLine.Contains( "xposition" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						string [ ] theTextStrings = theLine.Split( '=' );
						StringBuilder theValueString = new StringBuilder( theTextStrings[ 1 ] );
						this.m_Magazine[ this.m_Magazine.Count - 1 ].Position.X		= 
							Convert.ToDouble( theValueString.ToString( ), FormatProvider );
					} // if ( theLine.Contains( "xposition" ) == true )

					else if ( theLine.Contains( "yposition" ) == true )
					{
						if ( bSaveMagazine == true )
						{
							// should not exceed default size.
							if ( this.m_Magazine.Count >= this.MaxToolPositions )
							{
								break;
							} // if ( this.m_Magazine.Count >= this.MaxToolPositions )

							this.m_Magazine.Add( new ToolHolderMagazineSpot( ) );
							bSaveMagazine = false;
						} // if ( bSaveMagazine == true )

						string [ ] theTextStrings = theLine.Split( '=' );
						StringBuilder theValueString = new StringBuilder( theTextStrings[ 1 ] );

						this.m_Magazine[ this.m_Magazine.Count - 1 ].Position.Y		= 
							Convert.ToDouble( theValueString.ToString( ), FormatProvider );

						// Last results of the magazine spot were read.
						bSaveMagazine = true;
					} // if ( theLine.Contains( "yposition" ) == true )

					theLine = theFileReader.ReadLine( );
				} // while ( sTheLine != null )

				bResult = true;
			} // try
			catch ( System.Exception )
			{
				// On any failure, such as a line with no '=', where Split yields one element and
				// index 1 throws, or an unparsable number, the partly read spots are discarded.
				// The magazine is left empty but defined.
				this.m_Magazine = new List< ToolHolderMagazineSpot >( this.MaxToolPositions );
				bResult = false;
			} // catch ( System.Exception )
			finally
			{
				if ( theFileReader != null )
				{
					theFileReader.Close( );
					theFileReader = null;
				} // if ( theFileReader != null )
			} // try, catch, finally

			// A file that ends early or holds fewer spots than MaxToolPositions still returns
			// RESULT_OK. Reaching the size limit is not an error either: later spots are dropped
			// and the result is still RESULT_OK.
			return ( bResult == true ) ? 
				Result.RESULT_OK : Result.ErrorReadingToolHolderTableFile;
		} // ReadTlsFile( string )


		/// <summary>
		/// Writes the TLS file.
		/// </summary>
		/// <param name="theTlsFile">The TLS file (including full path).</param>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		internal Result WriteTlsFile(
			string theTlsFile
		)
		{
			Result theResult = Result.ErrorReadingToolHolderTableFile;
			TextWriter theFileWriter = null;

			try
			{
				// StreamWriter replaces any existing file. If a failure happens partway, the file
				// is left holding only the blocks written so far.
				theFileWriter = new StreamWriter( theTlsFile );

				// Blocks are written in the key order ReadTlsFile expects, and yposition must come
				// last in each block. A null magazine throws here and is reported as a write
				// error.
				for ( int i = 0; i < this.m_Magazine.Count; i++ )
				{
					// The index written into toolname is zero-based, while the indexer is
					// one-based. The reader ignores this index and goes by block order.
					string theLine = string.Format(
						"toolpos[{0}].toolname={1}", 
						i.ToString( ), 
						this.m_Magazine[ i ].Tool
					);
					theFileWriter.WriteLine( theLine );

					theLine = string.Format(
						"ToolType_ClassID={0}",
						this.m_Magazine[ i ].ToolType_ClassId
					);
					theFileWriter.WriteLine( theLine );

					theLine = string.Format( 
						"toolpresent_cycle={0}", 
						this.m_Magazine[ i ].PresentCycle.ToString( FormatProvider )
					);
					theFileWriter.WriteLine( theLine );

					theLine = string.Format( 
						"opt_z_position={0}", 
						this.m_Magazine[ i ].Opt_ZPosition.ToString( FormatProvider )
					);
					theFileWriter.WriteLine( theLine );

					// A non-finite coordinate is replaced by 0 in memory as well as in the file,
					// so this write changes the spot.
					if ( PritalioUtility.IsFinite( this.m_Magazine[ i ].Position.X ) == false )
					{
						this.m_Magazine[ i ].Position.X = 0.0d;
					} // if ( PritalioUtility.IsFinite( this.m_Magazine[ i ].Position.X ) == false )

					theLine = string.Format( 
						"xposition={0}", 
						this.m_Magazine[ i ].Position.X.ToString( FormatProvider ) 
					);
					theFileWriter.WriteLine( theLine );

					if ( PritalioUtility.IsFinite( this.m_Magazine[ i ].Position.Y ) == false )
					{
						this.m_Magazine[ i ].Position.Y = 0.0d;
					} // if ( PritalioUtility.IsFinite( this.m_Magazine[ i ].Position.Y ) == false )

					theLine = string.Format( 
						"yposition={0}",
						this.m_Magazine[ i ].Position.Y.ToString( FormatProvider )
					);
					theFileWriter.WriteLine( theLine );

					// The blank line only separates blocks. The reader skips it because it matches
					// no key.
					theLine = string.Empty;
					theFileWriter.WriteLine( theLine );
				} // for ( int i = 0; i < this.m_Magazine.Count; i++ )

				theResult = Result.RESULT_OK;
			} // try
			catch ( System.Exception )
			{
				theResult = Result.ErrorWritingToolHolderTableFile;
			} // catch ( System.Exception )
			finally
			{
				if ( theFileWriter != null )
				{
					theFileWriter.Close( );
				} // if ( theFileWriter != null )
			} // try, catch, finally

			return theResult;
		} // WriteTlsFile()


		/// <summary>
		/// Gets the last defined position of a tool in the magazine.
		/// </summary>
		/// <value>The last defined position.</value>
		public int LastDefinedPos
		{
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
			get 
			{
				// The result is the number of leading spots that have a positive X or Y. It is -1
				// when there are none or when the magazine is undefined. Example: spots (10,0),
				// (5,3), (0,0), (7,7) give 2, because the scan stops at the first spot with both
				// coordinates at 0 or below.
				int lastDefinedPos = -1;

				if ( this.IsMagazineDefined == true )
				{
					// Only the run from the first spot counts. Defined spots after a gap are not
					// included.
					while ( lastDefinedPos < ( this.m_Magazine.Count - 1 ) && 
						( this.m_Magazine[ lastDefinedPos + 1 ].Position.X > 0.0 || 
						this.m_Magazine[ lastDefinedPos + 1 ].Position.Y > 0.0 ) )
					{
						lastDefinedPos++;
					} // while ( lastDefinedPos < ( this.m_Magazine.Count - 1 ) && ...

					if ( lastDefinedPos > -1 )
					{
						lastDefinedPos++;
					} // if ( lastDefinedPos > -1 )
				} // if ( this.IsMagazineDefined == true )

				return lastDefinedPos;
			} // get
		} // LastDefinedPos


		/// <summary>
		/// Adds the magazine spot.
		/// </summary>
		/// <param name="theToolHolderMagazineSpot">The tool holder magazine spot.</param>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		internal void AddMagazineSpot(
			ToolHolderMagazineSpot theToolHolderMagazineSpot
		)
		{
			// Check if the magazine is initialized correctly.
			if ( this.m_Magazine == null )
			{
				// Spots added here are not limited to MaxToolPositions. Only CheckValidity trims
				// the list.
				this.m_Magazine = new List< ToolHolderMagazineSpot >( );
			} // if ( this.m_Magazine == null )

			this.m_Magazine.Add( theToolHolderMagazineSpot );
			return;
		} // AddMagazineSpot( ToolHolderMagazineSpot )


		/// <summary>
		/// Deep copy of the tool holder magazine.
		/// </summary>
		/// <param name="theInput">The input.</param>
		/// <param name="theOutput">The output.</param>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		public static void DeepCopy(
			ToolHolderMagazine theInput, 
			out ToolHolderMagazine theOutput 
		)
		{
			if ( theInput == null )
			{
				// Dispose the output variable.
				theOutput = null;
				return;
			} // if ( theInput == null )

			// The constructor may turn a negative size into 32, but the final assignment restores
			// the input's exact value.
			theOutput = new ToolHolderMagazine( theInput.MaxToolPositions );

			// A null list stays null in the copy, so IsMagazineDefined keeps the same value.
			if ( theInput.m_Magazine == null )
			{
				theOutput.m_Magazine = null;
			} // if ( theInput.m_Magazine == null )
			else
			{
				theOutput.m_Magazine = new List< ToolHolderMagazineSpot >( );

				for ( int i = 0; i < theInput.m_Magazine.Count; i++ )
				{
					ToolHolderMagazineSpot theMagazineSpot;
					ToolHolderMagazineSpot.DeepCopy( theInput.m_Magazine[ i ], out theMagazineSpot );

					theOutput.m_Magazine.Add( theMagazineSpot );
				} // for ( int theMagazinePosition = 0; ...
			} // if ( theInput.m_Magazine == null )

			// Copy member field variables.
			theOutput.m_MaxToolPositions = theInput.m_MaxToolPositions;
		} // DeepCopy( ToolHolderMagazine, out ToolHolderMagazine )


		/// <summary>
		/// Executes a check on the tool holder magazine<br />
		/// to check whether it fits the values of the pritalio type.
		/// </summary>
		/// <param name="thePritalio">The pritalio machine.</param>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		internal void CheckValidity(
			GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio
		)
		{
			if ( thePritalio != null )
			{
				// A negative machine value is ignored. The limit can only shrink here, never grow.
				// Example: 32 and a machine value of 15 give 15.
				if ( thePritalio.MaxToolPositions >= 0 )
				{
					this.m_MaxToolPositions	= Math.Min(
						this.m_MaxToolPositions, thePritalio.MaxToolPositions );
				} // if ( thePritalio.MaxToolPositions >= 0 )

				// Excess spots are removed from the end, so the lowest ids survive.
				while ( this.m_Magazine != null && 
					( this.m_Magazine.Count > this.m_MaxToolPositions ) )
				{
					this.m_Magazine.RemoveAt( this.m_Magazine.Count - 1 );
				} // while ( this.m_Magazine != null && ( this.m_Magazine.Count > ...
			} // if ( thePritalio != null )
		} // CheckValidity( PritalioController )


		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining
		)]
		public override string ToString( )
		{
			if ( this.IsMagazineDefined == false )
			{
				return "Tool Holder Magazine (undefined)";
			} // if ( this.IsMagazineDefined == false )

			return string.Format(
				"Tool Holder Magazine ( {0} spots )",
				this.m_Magazine.Count
			);
		} // ToString

		#endregion // Standard Methods.
	} // public class ToolHolderMagazine
} // GALDELIO.Machines.Pritalio.ToolControlling.ToolHolderMagazine
