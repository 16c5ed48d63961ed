namespace GALDELIO.Core.UI
{
  using System;
  using System.IO;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Text;
  using GALDELIO.Core.Client;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common;

  /// <summary>
  /// This class shows an about dialog.
  /// </summary>
  public sealed class OperationAbout : OperationController
  {
    #region methods

    // <summary>
    // Adds some info about an assembly
    // </summary>
    // <param name="theForm">form about</param>
    // <param name="theAssembly">assembly</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void addAssemblyInfo(
        FormAbout theForm,
        Assembly theAssembly )
    {
      // Only the file name part is shown, so assemblies loaded from different folders appear alike
      // in the list.
      System.IO.FileInfo fi = new System.IO.FileInfo(
        theAssembly.Location );
      // Parsing the full display name gives the version and culture without loading anything more.
      AssemblyName an = new AssemblyName(
        theAssembly.FullName );

      theForm.AddAssemblyInfo(
        fi.Name,
        an.Version.ToString(),
        an.CultureInfo.DisplayName );
    }

    // <summary>
    // Adds some info about an assembly
    // </summary>
    // <param name="theForm">form about</param>
    // <param name="theAssemblyName">assembly</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void addAssemblyInfo(
        FormAbout theForm,
        AssemblyName theAssemblyName )
    {
      // A referenced name has no load location, so the shown file name is built from the simple
      // name plus ".dll" and may not match the actual file on disk.
      string location = theAssemblyName.Name + ".dll";
      theForm.AddAssemblyInfo(
        location,
        theAssemblyName.Version.ToString(),
        theAssemblyName.CultureInfo.DisplayName );
    }

    // <summary>
    // Gets the entry and the ui assembly
    // </summary>
    // <returns>the entry and the ui assembly</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly[] getMainAssimblies()
    {
      // The entry assembly comes first, then the UI assembly. Both the list and the build hash
      // depend on this order.
      Assembly[] assemblies = new Assembly[]
      {
        Assembly.GetEntryAssembly(),
        getMainUiAssimbly()
      };

      return assemblies;
    }

    // <summary>
    // Gets the ui assembly
    // </summary>
    // <returns>the ui assembly</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly getMainUiAssimbly()
    {
      // The UI assembly is the one that defines the runtime type of the controller instance, which
      // can be a derived type rather than UILogicController itself.
      Assembly ass = Assembly.GetAssembly( UILogicController.Instance.GetType() );
      return ass;
    }

    // <summary>
    // Gets the names of the referenced assemblies, sorted by name
    // </summary>
    // <returns>the referenced assembly names</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static AssemblyName[] getReferencedAssimblies()
    {
      // Only direct references of the UI assembly are listed. Sorting makes the list and the hash
      // independent of the order the references are stored in.
      AssemblyName[] names = getMainUiAssimbly().GetReferencedAssemblies();
      Array.Sort( names, new AssemblyNameComparer() );
      return names;
    }
    #endregion methods

    #region AssemblyNameComparer inner class
    // <summary>
    // Compares two assembly names.
    // This class is to sort the assemblies by their name.
    // </summary>
    private class AssemblyNameComparer : 
        System.Collections.IComparer
    {
      #region public members
     
      // <summary>
      // Compares two assembly names.
      // </summary>
      // <param name="x">the first object to compare</param>
      // <param name="y">the second object to compare</param>
      // <returns>The result of comparison</returns>
      [MethodImpl( MethodImplOptions.NoInlining )]
      public int Compare(
          object x,
          object y )
      {
        // The comparison uses the full display name text, so names that differ only in case are
        // ordered by the current culture.
        return x.ToString().CompareTo(y.ToString());
      }
      
      // <summary>
      // Initializes a new instance of the AssemblyNameComparer class.
      // </summary>
      public AssemblyNameComparer()
      {
      }
      #endregion public members
    }
    #endregion AssemblyNameComparer inner class

    #region methods

    /// <summary>
    /// This method adds some info to the about window
    /// </summary>
    /// <param name="theComponent">the name of the component / assembly</param>
    /// <param name="theVersion">the version of the component.</param>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public void AddVersionInfo(
        string theComponent,
        string theVersion )
    {
      ( OperationView as FormAbout ).AddAssemblyInfo(theComponent, theVersion, "Invariant Language");
    }

    /// <summary>
    /// This method updates the info to the about window
    /// </summary>
    /// <param name="theName">the name of the info.</param>
    /// <param name="theVersion">the version of the component.</param>
    /// <param name="theLanguage">the language string.</param>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public void UpdateInfoLine(
        string theName,
        string theVersion,
        string theLanguage )
    {
      // This assumes the view is a FormAbout, which the constructor sets.
      FormAbout form = OperationView as FormAbout;
      form.UpdateAssemblyInfo( theName, theVersion, theLanguage );
    }
    /// <summary>
    /// Start of operation.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void startOperation()
    {
      // The header text is rebuilt here as well as in the constructor, so it is current each time
      // the dialog opens.
      AssemblyName an = new AssemblyName( Assembly.GetEntryAssembly().FullName );
      string hash = getBuildHashCode();
      (OperationView as FormAbout).SetApplicationVersionText(
          string.Format(
          "{0}, v. {1} ({2})",
          UILogicController.Instance.GetApplicationName(),
          an.Version.ToString(),
          hash));
      // The call blocks until the dialog closes, and closing it always commits, since there is
      // nothing to undo.
      OperationView.ShowModalView( UILogicController.MainFrame );
      Commit();
    }

    /// <summary>
    /// Gets information about the used version.
    /// </summary>
    /// <returns>the used version</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public static string GetVersionInfo()
    {
      AssemblyName an = new AssemblyName(
          Assembly.GetEntryAssembly().FullName);

      return "version " + an.Version.ToString();
    }

    /// <summary>
    /// Gets the hash code of the build version
    /// </summary>
    /// <returns>the hash code of the build</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    private static string getBuildHashCode()
    {
      // Each version goes on its own line, so "1.2" followed by "3.4" cannot hash the same as
      // "1.23" followed by ".4".
      StringBuilder builder = new StringBuilder();

      foreach ( Assembly ass in getMainAssimblies() )
      {
        AssemblyName name = new AssemblyName( ass.FullName );
        builder.AppendLine( name.Version.ToString() );
      }

      // The referenced names arrive sorted, so the hash stays the same whatever order they are
      // stored in.
      foreach ( AssemblyName name in getReferencedAssimblies() )
      {       
        builder.AppendLine( name.Version.ToString() );
      }

      // Any change to one of these versions changes the text and, very likely, the shown number.
      // Negative results are flipped so the number has no minus sign.
      int hashValue = builder.ToString().GetHashCode();
      if ( hashValue < 0 )
        hashValue = -hashValue;

      return hashValue.ToString();
    }

    /// <summary>
    /// Determines if the operation granted at the moment.
    /// </summary>
    /// <returns>true if allowed, false otherways</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override bool IsGranted()
    {
      return true;
    }

    /// <summary>
    /// Determines if the operation is valid for stack commiting.
    /// </summary>
    /// <param name="theOtherOperationID">other operation id to check validity.</param>
    /// <returns>true if allowed, false otherways</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override bool IsValid(
        int theOtherOperationID )
    {
      return true;
    }

    /// <summary>
    /// Called when the operation is aborted.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void abortOperation()
    {
    }

    /// <summary>
    /// Called when the operation is committed.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// Stopps the operation.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// Resumes the operation.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void resumeOperation()
    {
    }

    // <summary>
    // Suspends the operation.
    // </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// Gets a string representation of the object.
    /// </summary>
    /// <returns>the string representation of the object.</returns>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public override string ToString()
    {
      return OperationStack.ToString( this );
    }
    #endregion methods

    #region constructor

    // <summary>
    // Creates an operation to show an about dialog.
    // </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public OperationAbout()
        : base( OperationID.ABOUT, TransactionSupport.NONE )
    {
      // The form is filled here, once per operation instance: entry and UI assembly first, then
      // sorted references, then native libraries.
      FormAbout form = new FormAbout();

      foreach ( Assembly ass in getMainAssimblies() )
      {
        addAssemblyInfo( form, ass );
      }

      foreach ( AssemblyName name in getReferencedAssimblies() )
      {
        addAssemblyInfo( form, name );
      }

      string[] strings;
      // Each native entry is split at ':' into a name and a version. Entries without ':' are
      // skipped, and anything after a second ':' is dropped.
      char[] whitespace = new char[] { ':' };
      foreach (string nativeDLL in Util.VersionsDLLNative())
      {
        strings = nativeDLL.Split(whitespace);
        if (strings.Length > 1)
        {
          form.AddAssemblyInfo(strings[0], strings[1], "Invariant Language");
        }
      }

      AssemblyName an = new AssemblyName( Assembly.GetEntryAssembly().FullName );
      string hash = getBuildHashCode();

      form.SetApplicationVersionText(
          string.Format(
          "{0}, v. {1} ({2})", 
          UILogicController.Instance.GetApplicationName(),
          an.Version.ToString(),
          hash ));

      // This must be assigned before startOperation, which reads OperationView.
      OperationView = form;
    }
    #endregion constructor
  }
}
