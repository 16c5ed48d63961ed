using System;

namespace GALDELIO.Core.Utility.Properties {
  /// <summary>
  /// Defines in the Properties window of the machine dependent variables a unit is shown
  /// </summary>
  [AttributeUsage( AttributeTargets.Property )]
  public class ShowUnitAttribute : Attribute {
    #region Variables
    
    /// <summary>Should a unit described</summary>
    private bool      _show;
    #endregion

    #region Constructors and Destructor
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ShowUnitAttribute"/> class.
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    public ShowUnitAttribute( bool value ) {
      // The flag is set only here and never changes afterwards. AttributeUsage allows this marker
      // only on properties, so readers of the settings grid look for it on property metadata, not
      // on classes or fields.
      _show = value;
    }
    
    #endregion

    #region Properties
    
    /// <summary>
    /// Gets a value indicating whether [show unit].
    /// </summary>
    /// <value><c>true</c> if [show unit]; otherwise, <c>false</c>.</value>
    public bool     ShowUnit { get { return _show; } }

    #endregion
  }
}
