/*
 * Attaches a Type and a property-name string to a property; both are set in the constructor and
 * exposed read-only.
 */
using System;

namespace GALDELIO.Core.Utility.Properties
{
  /// <summary>
  /// One property can carry several of these, one per pair.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public
    class
    RuntimeChangerAttribute
    :
    Attribute
  {
    private Type _type;
    private string _property;
    public RuntimeChangerAttribute(Type attrType, string propName)
    {
      _type = attrType;
      _property = propName;
    }


    public System.Type AttributeType { get { return _type; } }
    public string Property { get { return _property; } }

  }
}
