using System;
using System.Text;

namespace GALDELIO.Core.Utility{
    ///<summary>
    ///Class to display general information about the running application.
    ///</summary>
    public class ApplicationInfo{
        private static readonly string myManufacturerPattern;
        private static readonly string myProductFamilyPattern;
        #region Properties

        ///<summary>
        ///Gets the Application Name.
        ///</summary>
        public static string Name{
            get{
                return System.Windows.Forms.Application.ProductName;
            }
        }

        ///<summary>
        ///Gets the product name compiled with the program.
        ///</summary>
        public static string ProductName{
            get{return getProductWithVersion();}
        }

        ///<summary>
        ///Gets the product family name compiled with the program.
        ///</summary>
        public static string ProductFamiliyName{
            get{return getProductFamilyWithVersion();}
        }

        ///<summary>
        ///Gets the manufacturer.
        ///</summary>
        public static string Manufacturer{
            get{
                // The pattern puts everything before the first comma into "Group", and an optional
                // ", Country" tail is allowed after it. For example, "Maker, Country" gives
                // "Maker".
                System.Text.RegularExpressions.Regex theRegex = new System.Text.RegularExpressions.Regex(myManufacturerPattern, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
                    
                string theResult = theRegex.Match(System.Windows.Forms.Application.CompanyName).Groups["Group"].Value;
                        
                // An empty or unmatched company entry gives an empty group value, so callers get
                // "Missing value" and never an empty manufacturer.
                if( string.IsNullOrEmpty(theResult)){
                    theResult = "Missing value";
                }
                return theResult;
            }
        }

        ///<summary>
        ///Gets the product subdirectory for company and program.
        ///</summary>
        ///<value>The product subdirectory.</value>
        public static string ProductSubDirectory
        {
            get {
                StringBuilder theBuilder = new StringBuilder();

                // This joins the manufacturer and the versioned product name with the platform
                // separator, for example Maker\Name 1.2 on Windows. The version is part of the
                // folder name, so each x.y release gets its own folder.
                theBuilder.Append(Manufacturer);
                theBuilder.Append(System.IO.Path.DirectorySeparatorChar);
                theBuilder.Append(ProductName);

                return theBuilder.ToString();
            }
        }

        ///<summary>
        ///Gets the product family subdirectory for company and program.
        ///</summary>
        ///<value>The product family subdirectory.</value>
        public static string ProductFamilySubDirectory
        {
            get
            {
                StringBuilder theBuilder = new StringBuilder();

                // This works like ProductSubDirectory, but the last part is the family name with
                // its x.y version.
                theBuilder.Append(Manufacturer);
                theBuilder.Append(System.IO.Path.DirectorySeparatorChar);
                theBuilder.Append(ProductFamiliyName);

                return theBuilder.ToString();
            }
        }
        
        ///<summary>
        ///Gets the build number of this assembly. <seealso cref="AssemblyVersion">AssemblyVersion</seealso>
        ///</summary>
        ///<value>The build number of this assembly.</value>
        public static int BuildNumber
        {
            get {
                return myAssemblyVersion.Build;
            }
        }
        
        ///<summary>
        ///Gets the specified number of fields of the version number.
        ///Specified Number of fields (e.g. second parameter 2 ->x.y)
        ///</summary>
        ///<value>The specified version number.</value>
        public static string SpecificVersionNumber
        {
            get {
                return myAssemblyVersion.ToString(2);
            }
        }

        ///<summary>
        ///Gets a clone of the <see cref="AssemblyVersion">version</see> of this application.
        ///</summary>
        ///<value>A clone of the version of this application.</value>
        public static AssemblyVersion Version
        {
            get {
                // A clone is returned so that callers cannot change the cached version that
                // BuildNumber and the names read.
                return (AssemblyVersion)myAssemblyVersion.Clone();
            }
        }

        #endregion

        #region Methods

        ///<summary>
        ///Gets the name of the running assembly.
        ///</summary>
        ///<returns>The name of the running assembly.</returns>
        public static new string ToString(){
            // This static method hides object.ToString; it is called as ApplicationInfo.ToString()
            // and is not used by instance calls.
            return ProductName;
        }

        #endregion

        #region Var

        private static AssemblyVersion myInternalAssemblyVersionObject;

        /// <summary>
        /// The version is parsed from ProductVersion on first use and then kept, so later reads
        /// reuse the same object.
        /// </summary>
        private static AssemblyVersion myAssemblyVersion
        {
            get {
                if (myInternalAssemblyVersionObject == null)
                {
                    myInternalAssemblyVersionObject = AssemblyVersion.Parse(System.Windows.Forms.Application.ProductVersion);
                }

                return myInternalAssemblyVersionObject;
            }
            set {
                myInternalAssemblyVersionObject = value;
            }
        }

        #endregion

        #region Private Methods

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed")]
        private static string getProductWithVersion()
        {
            StringBuilder bl = new StringBuilder();
            // This gives "Name x.y", for example "Name 1.2", with one space between the name and
            // the version.
            bl.Append(Name + " "); //$NON-NLS-1$
            bl.Append(myAssemblyVersion.ToString(2));

            return bl.ToString();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed.")]
        private static string getProductFamilyWithVersion()
        {
            // The "Group" capture is the family name. The ", Country" tail in the pattern is
            // optional.
            System.Text.RegularExpressions.Regex theRegex = new System.Text.RegularExpressions.Regex(myProductFamilyPattern, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);

            string theProductFamilyName = theRegex.Match(Name).Groups["Group"].Value;
            StringBuilder bl = new StringBuilder();
            bl.Append(theProductFamilyName);
            bl.Append(" ");
            bl.Append(SpecificVersionNumber);

            return bl.ToString();
        }

        #endregion

        #region Constructor

        static ApplicationInfo()
        {
            // Both patterns are written over several lines with spaces, so every Regex built from
            // them must use IgnorePatternWhitespace; without it the line breaks and spaces would
            // have to match literally. The static constructor sets them before any property can
            // build a Regex.
            myManufacturerPattern = @"
(
  (?<Group>[^,]+) 
)
        
(
         (?<Sep>,\s* ) (?<Country>[^,]+)    
)?
";
            myProductFamilyPattern = @"
(
  (?<Group>[^,]+) 
)
        
(
         (?<Sep>,\s* ) (?<Country>[^,]+)    
)?
";
        }
        #endregion Constructor
    }
}
