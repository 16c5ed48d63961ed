using System;

namespace GALDELIO.Core.Utility.Properties {
  /// <summary>
  /// The measure type for the utilities class
  /// </summary>
  [AttributeUsage( AttributeTargets.Property )]
  public class MeasureTypeAttribute : Attribute {
    #region Variables
    
    /// <summary>Unit type</summary>
    private MeasureType      _type;
    
    #endregion

    #region Constructors and Destructor
    
    /// <summary>
    /// Initializes a new instance of the <see cref="MeasureTypeAttribute"/> class. 
    /// Conversion Attribute
    /// </summary>
    /// <param name="type">The type.</param>
    public MeasureTypeAttribute( MeasureType type ) {
      
      // The value is fixed at construction and exposed read-only through UnitType, so a marked
      // property keeps one measure kind. AttributeUsage limits this marker to properties; it
      // cannot be placed twice on one property.
      this._type = type;
      
    }
    #endregion

    #region Properties
  
    /// <summary>
    /// Gets the Unit Type property
    /// </summary>
    /// <value>
    /// The type of the measure.
    /// </value>
    public MeasureType      UnitType { get { return _type; } }

    #endregion
  }
}
