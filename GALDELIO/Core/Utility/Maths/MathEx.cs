using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
#pragma warning disable 0105
using Math = System.Math;
#pragma warning restore 0105
namespace GALDELIO.Core.Utility.Maths
{
  public static class MathEx
  {

    #region Member Definitions.
    /// <summary>All geometry calculations are done with this accuracy.</summary>
    public static double GeometryPrecision = 1e-10;  // 1 / 10,000,000,000
    #endregion

    #region Public Methods
    /// <summary>
    /// Evaluates the mathematical expression.
    /// </summary>
    /// <param name="theExpression">The expression.</param>
    /// <param name="theNumberFormat">The number format.</param>
    /// <returns>The expression value.</returns>
    /// <exception cref="System.ArgumentException">theExpression is empty or doesn't contain a valid expression</exception>
    public static double Evaluate(string theExpression, System.Globalization.NumberFormatInfo theNumberFormat)
    {
     var result = default(double);
      do
      {
        if(string.IsNullOrEmpty(theExpression))
          throw new ArgumentException("theExpression doesn't contain a valid expression", theExpression);

        // A comma decimal mark treats points as thousands separators: "1.234,5*2" becomes
        // "1234.5*2", since the DataColumn expression parser reads only a point as the decimal
        // mark. The break skips the point case.
        if(theNumberFormat.NumberDecimalSeparator == ",")
        {
          theExpression = theExpression.Replace(".", "");
          theExpression = theExpression.Replace(",", ".");
          break;
        }

        // With a point decimal mark, commas count as thousands separators, so "1,234.5" becomes
        // "1234.5".
        if(theNumberFormat.NumberDecimalSeparator == ".")
          theExpression = theExpression.Replace(",", "");

      } while(false);

      try
      {
        var dataTable = new System.Data.DataTable();
        // The column's expression is evaluated as a double once a row exists.
        var column = new System.Data.DataColumn("a", typeof(double), theExpression);
        dataTable.Columns.Add(column);
        dataTable.Rows.Add(0);
        result = (double)dataTable.Rows[0]["a"];
      }
      catch(Exception exception)
      {
        // Only an exact ArgumentException passes through unchanged; parser errors and derived
        // types are wrapped in a new ArgumentException.
        if(exception.GetType() == typeof(ArgumentException)) throw exception;
        throw new ArgumentException("theExpression doesn't contain a valid expression", exception);
      }
      return result;
    }

    #region "Value-Limiting"
    /// <summary>
    /// Returns the limited value.
    /// </summary>
    /// <param name="theValue">The value to limit.</param>
    /// <param name="theSmalest"> The smalest value to check for.</param>
    /// <param name="theBiggest"> The biggest value to check for.</param>
    /// <returns>The limited value.</returns>
    public static double LimitedValue(double theValue, double theSmalest, double theBiggest)
    {
      if(theValue < theSmalest) return theSmalest;
      if(theValue > theBiggest) return theBiggest;
      return theValue;
    }

    /// <summary>
    /// Returns the limited value.
    /// </summary>
    /// <param name="theValue">The value to limit.</param>
    /// <param name="theSmalest"> The smalest value to check for.</param>
    /// <param name="theBiggest"> The biggest value to check for.</param>
    /// <returns>The limited value.</returns>
    public static Int32 LimitedValue(Int32 theValue, Int32 theSmalest, Int32 theBiggest)
    {
      if(theValue < theSmalest) return theSmalest;
      if(theValue > theBiggest) return theBiggest;
      return theValue;
    }

    #endregion

    #region "Power-of-10-Rounding"
    /// <summary>
    /// Gets the power of5 or 10.
    /// </summary>
    /// <param name="theValue">The value.</param>
    /// <param name="theDir">The direction.</param>
    /// <returns>The power of 5 or 10.</returns>
    public static double PowerOf5Or10(double theValue, char theDir)
    {
      double d;// result
      d = RoundToPower10(theValue);
      // '+' steps up: 300 gives 500, 700 gives 1000. '-' steps down: 300 gives 50. Any other
      // character returns the rounded power.
      if(theDir == '+')
      {
        if(theValue < d) return d;
        return 5.0 * d;
      }
      if(theDir == '-')
      {
        if(theValue < d) return d / 10.0;
        return d / 2.0;
      }
      return d;
    }


    /// <summary>
    /// Rounds a value to power oft en or value.
    /// </summary>
    /// <param name="theValue">The value to round.</param>
    /// <returns>The value rounded to a power of ten.</returns>
    public static double RoundToPower10(double theValue)
    {
      double result;
      double factor = 1.0;

      // Values below 1 are scaled so the logarithm is not negative before truncation: 0.03 becomes
      // 300, then 100, then 0.01.
      if(theValue < 1)
      {
        factor = 10000.0;
        theValue *= factor;
      }

      result = (int)Math.Log10(theValue);
      result = Math.Pow(10.0, result);
      // From five times the power upwards the next power is used: 600 gives 1000, 300 gives 100.
      if(theValue > 4.9999 * result) return 10.0 * result / factor;

      return result / factor;
    }
    #endregion

    /// <summary>
    /// Returns max. size out of three sizes
    /// </summary>
    /// <param name="theSize1"> first size</param>
    /// <param name="theSize2"> second size</param>
    /// <param name="theSize3"> third size</param>
    /// <returns>biggest size</returns>
    public static Size MaxSize(Size theSize1, Size theSize2, Size theSize3)
    {
      int width, height;
      width = theSize1.Width;
      // Width and height are chosen separately, so (10,5), (3,8), (1,1) give (10,8).
      if(theSize2.Width > width)
        width = theSize2.Width;
      if (theSize3.Width > width)
        width = theSize3.Width;
      height = theSize1.Height;
      if(theSize2.Height > height)
        height = theSize2.Height;
      if(theSize3.Height > height)
        height = theSize3.Height;
      return new Size(width, height);
    }
    #endregion

    #region Least Means Squares functions 

    /// <summary>
    /// Gets the coefficients of the best fit line for the specified points which results of the least mean square algorithm.
    /// </summary>
    /// <param name="thePoints">The points.</param>
    /// <param name="theLineSlope">The slope of the gradient.</param>
    /// <param name="theLineIntercept">The the y-intercept of the line.</param>
    /// <returns>The result, if succeeded.</returns>
    public static bool GetBestFitLine(IEnumerable<Point2D> thePoints, out double theLineSlope, out double theLineIntercept)
    {
      // These are the values left when false is returned.
      theLineSlope = 1.0;
      theLineIntercept = 0.0;
      Int32 count = 0;

      try
      {
        double prod = 0.0;
        double x = 0.0;
        double y = 0.0;
        double xx = 0.0;
        foreach(Point2D p in thePoints)
        {
          // Null points are skipped and do not count towards the two required.
          if(p == null) continue;
          ++count;
          x += p.X;
          xx += p.X * p.X;
          prod += p.X * p.Y;
          y += p.Y;

        }
        if(count < 2) return false;
        // Example (0,1),(1,3),(2,5): n=3, x=3, y=9, xx=5, prod=13, so slope=(39-27)/(15-9)=2 and
        // intercept=(9-6)/3=1. If all X are equal the denominator is zero; double division does
        // not throw, so true is still returned.
        theLineSlope = (count * prod - x * y) / (count * xx - x * x);
        theLineIntercept = (y - theLineSlope * x) / count;
        return true;
      }
      catch
      {
        return false;
      }
    }
    #endregion
  }
}
