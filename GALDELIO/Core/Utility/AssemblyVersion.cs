using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility
{
	/// <summary>
	/// GALDELIO specific Version object.
	/// There are currently three kind of Version schemes supported:
	/// <b>GALDELIO</b>: Version information is splitted on compile time as major.minor.maintainance.build 
	/// See .Net AssemblyVersionInformation attribute class for further details.
	/// <b>GALDELIOOld</b>: Version information is splitted on compile time as major.minor.maintainance.build.revision.
	/// <b>MSDN</b>: Version (System.Version) is splitted as major.minor.build.revision
	/// General format of version numbers is as follows: Major.Minor.Maintainance.Build.Revision where:
	/// Major, Minor, Maintainance, Build are non-negative integer value;
	/// .Build and .Revision are optional.
	/// The GALDELIO version schema described is used for all managed compoenents and can be found in the assembly manifest file.
	/// Please see also http://msdn2.microsoft.com/en-us/library/system.version.aspx for the the Microsoft.Net version schema.
	/// </summary>
	public class AssemblyVersion : IComparable<AssemblyVersion>, IComparable, ICloneable, IEquatable<Version>, IComparable<Version>, IEquatable<AssemblyVersion>
	{
		/// <summary>
		/// GALDELIO version schema.
		/// </summary>
		public enum Scheme
		{
			/// <summary>
			/// GALDELIO schema (Major.Minor.Maintainance.build).
			/// </summary>
			GALDELIO,
			/// <summary>
			/// Old GALDELIO schema (Major.Minor.Maintainance.Build. Revision).
			/// </summary>
			GALDELIOOld,
			/// <summary>
			/// Microsoft .Net schema (Major.Minor.Build.Revision).
			/// </summary>
			MSDN
		}

		private static readonly string myGALDELIOPattern;
		private static readonly string myOldPattern;
		private static readonly string myMSDNPattern;

		private Scheme mySchema;
		private int myMajor;
		private int myMinor;
		private short myMaintainance;
		private int myBuild;
		private int myRevision;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyVersion()
			: this( Scheme.GALDELIO, 0, 0, -1, -1, -1 )
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyVersion( Scheme theScheme, int theMajor, int theMinor )
			:this (theScheme,theMajor,theMinor,-1,-1,-1)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyVersion(Scheme theScheme, int theMajor, int theMinor, short theMaintainance )
			: this( theScheme, theMajor, theMinor, theMaintainance, -1, -1 )
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyVersion(Scheme theScheme, int theMajor, int theMinor, short theMaintainance, int theBuild )
			: this( theScheme, theMajor, theMinor, theMaintainance, theBuild, -1 )
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyVersion(Scheme theScheme, int theMajor, int theMinor, short theMaintainance, int theBuild, int theRevision )
		{
			// Values are stored as given without a range check. -1 in an optional part is what
			// marks it as absent elsewhere.
			this.mySchema = theScheme;
			this.myMajor = theMajor;
			this.myMinor = theMinor;
			this.myMaintainance = theMaintainance;
			this.myBuild = theBuild;
			this.myRevision = theRevision;
		}

		/// <summary>
		/// Project version scheme.
		/// </summary>
		public Scheme Schema
		{
			get { return this.mySchema; }
			// Changing the scheme after construction changes which fields ToString(int) prints and
			// which checks it applies.
			set { this.mySchema = value; }
		}

		/// <summary>
		/// Major part of the version number.
		/// </summary>
		public int Major
		{
			get { return this.myMajor; }
		}

		/// <summary>
		/// Minor part of the version number.
		/// </summary>
		public int Minor
		{
			get { return this.myMinor; }
		}

		/// <summary>
		/// Maintainance part of the version number.
		/// </summary>
		public short Maintainance
		{
			get { return this.myMaintainance; }
		}

		/// <summary>
		/// Build part of the version number.
		/// </summary>
		public int Build
		{
			get { return this.myBuild; }
		}

		/// <summary>
		/// Revision part of the version number.
		/// </summary>
		public int Revision
		{
			get { return this.myRevision; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static AssemblyVersion()
		{
			// Named groups are read by name in tryParse, so renaming a group here silently leaves
			// that part at its default.
			myGALDELIOPattern = @"^(?'Major'\d+)(\.(?'Minor'\d+)(\.(?'Maintainance'\d+)(\.(?'Build'\d+)?)?)?)?$";
			myOldPattern = @"^(?'Major'\d+)(\.(?'Minor'\d+)(\.(?'Maintainance'\d+)(\.(?'Build'\d+)(\.(?'Revision'\d+))?)?)?)?$";
			myMSDNPattern = @"^((?'Major'\d+)(\.(?'Minor'\d+)(\.(?'Build'\d+)(\.(?'Revision'\d+))?)?)?)?$";
		}

		/// <summary>
		/// Parses System.Version to construct a new GALDELIOSpecificVersion object.
		/// </summary>
		/// <param name="theVersion"> Version Object </param>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AssemblyVersion Parse( Version theVersion )
		{
			return Parse( theVersion.ToString() );
		}

		/// <summary>
		/// Parses a string to construct a new GALDELIOSpecificVersion object.
		/// </summary>
		/// <exception cref="ArgumentException">If parameter theVersionString does not match the required format.</exception>
		/// <param name="theVersionString"> Input String </param>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AssemblyVersion Parse( string theVersionString )
		{
			AssemblyVersion aResult=new AssemblyVersion();
			if(!TryParse(theVersionString, ref aResult))
				throw new ArgumentException(string.Format("The version string '{0}' does not match the required format.", theVersionString));
			return aResult;
		}

		/// <summary>
		/// Tries to parse System.Version a new GALDELIOSpecificVersion object.
		/// </summary>
		/// <param name="theVersion"> Version Object </param>
		/// <param name="theVersionObject"> </param>
		/// <returns> TRUE on success, FALSE else. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryParse( Version theVersion, ref AssemblyVersion theVersionObject )
		{
			return TryParse( theVersion.ToString(), ref theVersionObject );
		}

		/// <summary>
		/// Tries to parse a string to construct a new GALDELIOSpecificVersion object.
		/// </summary>
		/// <param name="theVersionString"> Input String </param>
		/// <param name="theVersionObject"> Outputs the Resultant AssemblyVersion</param>
		/// <returns> TRUE on success, FALSE else. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryParse( string theVersionString, ref AssemblyVersion theVersionObject )
		{
			// The caller's reference is always replaced, even when parsing fails. On failure the
			// new object keeps the scheme of the last attempt.
			theVersionObject = new AssemblyVersion();

			theVersionObject.Schema = Scheme.GALDELIO;
			// GALDELIO is tried first and accepts one to four parts, so any string of up to four
			// parts gets that scheme. Only a five-part string falls through to GALDELIOOld.
			if( tryParse( theVersionObject.Schema, theVersionString, ref theVersionObject.myMajor, ref theVersionObject.myMinor, ref theVersionObject.myMaintainance, ref theVersionObject.myBuild, ref theVersionObject.myRevision ) )
				return true;

			theVersionObject.Schema = Scheme.GALDELIOOld;
			if( tryParse( theVersionObject.Schema, theVersionString, ref theVersionObject.myMajor, ref theVersionObject.myMinor, ref theVersionObject.myMaintainance, ref theVersionObject.myBuild, ref theVersionObject.myRevision ) )
				return true;

			theVersionObject.Schema = Scheme.MSDN;
			if( tryParse( theVersionObject.Schema, theVersionString, ref theVersionObject.myMajor, ref theVersionObject.myMinor, ref theVersionObject.myMaintainance, ref theVersionObject.myBuild, ref theVersionObject.myRevision ) )
				return true;

			return false;
		}

		/// <summary>
		/// Removes trailing zero blocks from a version string.
		/// i.g.: 2.1.0.0 turns to 2.1.
		/// </summary>
		/// <param name="theVersionString"> Input String </param>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TrimTrailingZeroBlock( string theVersionString )
		{
			Regex aPattern = new Regex(@"((?'Trailing0'\.0)+)$", RegexOptions.IgnorePatternWhitespace);
			Match aCurrentMatch = aPattern.Match(theVersionString);
			if(aCurrentMatch.Success)
				return theVersionString.Substring(0, aCurrentMatch.Index);
			return theVersionString;
		}

		/// <summary>
		/// Constructs a string that reflects the contents of the version object.
		/// </summary>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The count of fields printed follows the first part that is -1. With major 2, minor
			// 50, maintenance 5 and no build, this gives "2.50.5".
			if(myMaintainance <= -1)
				return ToString(2);
			if(myBuild <= -1)
				return ToString(3);
			if(myRevision <= -1)
				return ToString(4);
			return ToString(5);
		}

		/// <summary>
		/// Creates a string with a limited field count.
		/// </summary>
		/// <param name="theFieldCount"> </param>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToString(int theFieldCount)
		{
			string aFormatString;
			switch( theFieldCount )
			{
				case 0:
					aFormatString = "";
					break;
				case 1:
					aFormatString = "{0}";
					break;
				case 2:
					aFormatString = "{0}.{1}";
					break;
				case 3:
					// MSDN versions have no Maintainance part, so the third field checked and
					// printed is Build ({3}). For example, MSDN 1.2 with build 7 gives "1.2.7".
					if( mySchema == Scheme.MSDN )
					{
						if( myBuild <= -1 )
							throw new ArgumentException( "The version does not contain three fields." );
					}
					else if( myMaintainance <= -1 )
						throw new ArgumentException( "The version does not contain three fields." );
					switch( mySchema )
					{
						case Scheme.GALDELIO:
							aFormatString = "{0}.{1}.{2}";
							break;
						case Scheme.GALDELIOOld:
							aFormatString = "{0}.{1}.{2}";
							break;
						default:
							aFormatString = "{0}.{1}.{3}";
							break;
					}
					break;
				case 4:
					// Four MSDN fields mean Major.Minor.Build.Revision, so Revision must also be
					// present.
					if( mySchema == Scheme.MSDN && myRevision <= -1 )
						throw new ArgumentException( "The version does not contain four fields." );
					if( myBuild <= -1 )
						throw new ArgumentException( "The version does not contain four fields." );
					switch( mySchema )
					{
						case Scheme.GALDELIO:
							aFormatString = "{0}.{1}.{2}.{3}";
							break;
						case Scheme.GALDELIOOld:
							aFormatString = "{0}.{1}.{2}.{3}";
							break;
						default:
							aFormatString = "{0}.{1}.{3}.{4}";
							break;
					}
					break;
				case 5:
					if( myRevision <= -1 )
						throw new ArgumentException( "The version does not contain five fields." );
					switch( mySchema )
					{
						case Scheme.GALDELIO:
							aFormatString = "{0}.{1}.{2}.{3}.{4}";
							break;
						case Scheme.GALDELIOOld:
							aFormatString = "{0}.{1}.{2}.{3}.{4}";
							break;
						default:
							aFormatString = "{0}.{1}.{3}.{4}";
							break;
					}
					break;
				default:
					throw new ArgumentException( "The field count must be between 0 and 5." );
			}
			// All five parts are always passed, and each format string picks its fields by index.
			return string.Format( aFormatString, Major, Minor, Maintainance, Build, Revision);
		}

		/// <summary>
		/// Creates a version string similiar to ToString() method
		/// but puts leading zeros before the version parts to ensure that a sorting alghorithem will work.
		/// </summary>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToStringWithLeadingZeros()
		{
			// Zero padding applies only to the GALDELIO scheme. Other schemes get the plain
			// ToString() result.
			if( mySchema != Scheme.GALDELIO )
				return ToString();
			StringBuilder aStringBuilder = new StringBuilder();
			// "0000" pads to at least four digits, e.g. 2.50.5 with no build gives
			// "0002.0050.0005.0000". Parts above 9999 print wider, and then text order no longer
			// matches numeric order.
			aStringBuilder.Append( string.Format( "{0}.{1}", Major.ToString( "0000" ), Minor.ToString( "0000" ) ) );
			if( myMaintainance != -1 )
				aStringBuilder.Append( string.Format( ".{0}", Maintainance.ToString( "0000" ) ) );
			// A missing build is printed as zero, so every string keeps the same field count and
			// stays comparable as text.
			if( myBuild == -1 )
				aStringBuilder.Append( ".0000" );
			else
				aStringBuilder.Append( string.Format( ".{0}", Build.ToString( "0000" ) ) );
			return aStringBuilder.ToString();
		}

		/// <summary>
		/// Tries to parse a string to construct a new AssemblyVersion object.
		/// </summary>
		/// <param name="theScheme"> Version scheme whose pattern is applied to the string. </param>
		/// <param name="theVersionString"> </param>
		/// <param name="theMajor"> </param>
		/// <param name="theMinor"> </param>
		/// <param name="theMaintainance"> </param>
		/// <param name="theBuild"> </param>
		/// <param name="theRevision"> </param>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool tryParse(Scheme theScheme, object theVersionString, ref int theMajor, ref int theMinor, ref short theMaintainance, ref int theBuild, ref int theRevision)
		{
			Regex aPattern;
			Match aMatch;
			// Null and empty strings are rejected here, before any pattern is built. This also
			// keeps the MSDN pattern, which matches an empty string, from accepting one.
			if(string.IsNullOrEmpty((string)theVersionString))
				return false;
			switch(theScheme)
			{
				case Scheme.GALDELIOOld:
					aPattern = new Regex(myOldPattern, RegexOptions.IgnorePatternWhitespace);
					break;
				case Scheme.MSDN:
					aPattern = new Regex(myMSDNPattern, RegexOptions.IgnorePatternWhitespace);
					break;
				default:
					aPattern = new Regex(myGALDELIOPattern, RegexOptions.IgnorePatternWhitespace);
					break;
			}
			aMatch = aPattern.Match((string)theVersionString);
			if(!aMatch.Success)
				return false;
			// Fields are written only after a pattern matches, so a failed scheme attempt leaves
			// the target untouched for the next one.
			theMajor = Convert.ToInt32(aMatch.Groups["Major"].Value);
			if(!string.IsNullOrEmpty(aMatch.Groups["Minor"].Value))
				theMinor = Convert.ToInt32(aMatch.Groups["Minor"].Value);
			else
				theMinor = 0;
			if(!string.IsNullOrEmpty(aMatch.Groups["Maintainance"].Value))
				theMaintainance = Convert.ToInt16(aMatch.Groups["Maintainance"].Value);
			else
				theMaintainance = 0;
			if(!string.IsNullOrEmpty(aMatch.Groups["Build"].Value))
				theBuild = Convert.ToInt32(aMatch.Groups["Build"].Value);
			else
				theBuild = -1;
			if(!string.IsNullOrEmpty(aMatch.Groups["Revision"].Value))
				theRevision = Convert.ToInt32(aMatch.Groups["Revision"].Value);
			else
				theRevision = -1;
			return true;
		}

		#region ICloneable Members

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <returns> </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// The clone gets all six parts, including the scheme, so it formats the same as the
			// original.
			return new AssemblyVersion(Schema, Major, Minor, Maintainance, Build, Revision);
		}

		#endregion

		#region IComparable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo( object obj )
		{
			// A null obj also fails the type test, so null throws here rather than sorting first.
			if(!(obj is AssemblyVersion))
				throw new ArgumentException( "Version object is not type of AssemblyVersion." );
			AssemblyVersion aRhs = (AssemblyVersion)obj;
			return CompareTo( aRhs );
		}

		#endregion

		#region IComparable<AssemblyVersion> Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo( AssemblyVersion other )
		{
			// Revision and Schema take no part in ordering or equality, so 1.2.3.4.5 and 1.2.3.4.9
			// compare equal. System.Version rejects negative parts, so a version whose
			// Maintainance or Build is -1 makes this throw.
			return CompareTo( new Version( other.Major, other.Minor, (int)other.Maintainance, other.Build ) );
		}

		#endregion

		#region IEquatable<AssemblyVersion> Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals( AssemblyVersion other )
		{
			return Equals( new Version( other.Major, other.Minor, (int)other.Maintainance, other.Build ) );
		}

		#endregion

		#region IComparable<Version> Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo( Version other )
		{
			// Maintainance fills System.Version's Build slot and Build fills its Revision slot.
			// Other must therefore be laid out the same way for the comparison to mean anything.
			Version aThisVersion = new Version( Major, Minor, (int)Maintainance, Build );
			return aThisVersion.CompareTo( other );
		}

		#endregion

		#region IEquatable<Version> Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals( Version other )
		{
			Version aThisVersion = new Version( Major, Minor, (int)Maintainance, Build );
			return aThisVersion.Equals( other );
		}
		#endregion
	}
}
