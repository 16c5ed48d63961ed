/*
 * Marks a property with a precision, which is passed unchanged to PrecisionAttribute.
 */
using System;

namespace GALDELIO.Core.Utility.Properties
{
  [AttributeUsage(AttributeTargets.Property)]
  public class ExpandablePrecisionAttribute : PrecisionAttribute
  {
    public ExpandablePrecisionAttribute(int precision) : base(precision)
    {
    }
  }
}
