/*
 * Property attribute that stores a decimal-place count and turns it into a fixed-point composite
 * format string.
 */
using System;

namespace GALDELIO.Core.Utility.Properties
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrecisionAttribute : Attribute
    {
        int _prec;

        public PrecisionAttribute(int precision)
        {
            _prec = precision;
        }

        public int Precision
        {
            get { return _prec; }
        }

        public string FormatString
        {
            // For precision 2 this returns "{0:F2}", so string.Format prints the first argument
            // with two decimals.
            get { return "{0:F" + this._prec + "}"; }
        }
    }
}
