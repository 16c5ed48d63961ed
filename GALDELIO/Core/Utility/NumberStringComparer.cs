using System;
using System.Collections.Generic;


namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Orders strings by the number where they first differ, so "item9" sorts before "item10";
    /// anything else falls back to string.Compare.
    /// </summary>
    public class NumberStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            //  normal compare is the result, if no number decides
            int res = string.Compare(x, y);

            //  if x or y is empty there is no number to find
            if (string.IsNullOrEmpty(x))
                return res;
            if (string.IsNullOrEmpty(y))
                return res;

            //  do normal compare, if there is no number to find
            char[] numbers = { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
            if (x.IndexOfAny(numbers) < 0)
                return res;
            if (y.IndexOfAny(numbers) < 0)
                return res;

            //  search first difference of x and y
            int minLen = Math.Min(x.Length, y.Length);
            // Stays minLen when one string is a prefix of the other, which the digit checks below
            // then reject.
            int diffIndex = minLen;
            for (int i = 0; i < minLen; i++)
            {
                if (x[i] != y[i])
                {
                    diffIndex = i;
                    break;
                }
            }

            //  only a difference in digits is compared numerically
            if (diffIndex >= x.Length || !Char.IsDigit(x[diffIndex]))
                return res;
            if (diffIndex >= y.Length || !Char.IsDigit(y[diffIndex]))
                return res;

            // x[diffIndex] is a digit here, so this returns diffIndex itself; the loop below moves back
            // to the start of the digit run, and both numbers are read from the same start.
            int matchIndex = x.LastIndexOfAny(numbers, Math.Min(minLen - 1, diffIndex));
            while (matchIndex > 0 && Char.IsDigit(x[matchIndex - 1]))
                matchIndex--;

            //  search end number of x
            int xEndIndex = matchIndex + 1;
            while (xEndIndex < x.Length)
            {
                if (!Char.IsDigit(x[xEndIndex]))
                    break;
                xEndIndex++;
            }
            // Digits before the difference are equal in both strings, so the whole runs, including
            // those shared leading digits, are compared. With "item9" and "item10" these are "9" and
            // "10", giving 9 < 10.
            string xs = x.Substring(matchIndex, xEndIndex - matchIndex);

            //  search end number of y
            int yEndIndex = matchIndex + 1;
            while (yEndIndex < y.Length)
            {
                if (!Char.IsDigit(y[yEndIndex]))
                    break;
                yEndIndex++;
            }
            string ys = y.Substring(matchIndex, yEndIndex - matchIndex);

            //  do numeric cmp
            int u;
            int w;
            // A run too long for int fails to parse and leaves the plain string order.
            if (!int.TryParse(xs, out u))
                return res;
            if (!int.TryParse(ys, out w))
                return res;

            return u.CompareTo(w);
        }
    }
}
