/*
 * Compares strings in natural order, so digit runs are ordered by numeric value rather than
 * character by character. Each string is split once, with spaces removed, into alternating text
 * and digit pieces. Pieces are compared pairwise until one pair differs.
 */
namespace GALDELIO.Core.Utility.UI
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class NaturalComparer : Comparer<string>
    {
        /// <summary>
        /// Caches split results, keyed by the original string; it grows with every distinct string
        /// compared by this instance.
        /// </summary>
        private Dictionary<string, string[]> myTable;

        public NaturalComparer()
        {
            this.myTable = new Dictionary<string, string[]>();
        }

        public override int Compare(string x, string y)
        {
            if (x == y)
            {
                return 0;
            }

            if (!this.myTable.TryGetValue(x, out string[] left))
            {
                // Regex.Split with a capture group keeps the digit runs, so "a10b" becomes "a",
                // "10", "b".
                left = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                this.myTable.Add(x, left);
            }

            if (!this.myTable.TryGetValue(y, out string[] right))
            {
                right = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                this.myTable.Add(y, right);
            }

            for (int i = 0; i < left.Length; i++)
            {
                if (right.Length <= i)
                {
                    break;
                }

                if (left[i] != right[i])
                {
                    return PartCompare(left[i], right[i]);
                }
            }

            // When all shared pieces match, the string with more pieces sorts later.
            if (right.Length > left.Length)
            {
                return -1;
            }

            if (left.Length > right.Length)
            {
                return 1;
            }

            return 0;
        }

        private static int PartCompare(object left, object right)
        {
            int aNum;

            // Compares numerically only when both pieces parse as int, so "9" comes before "10";
            // otherwise falls back to ordinary string comparison.
            if (!int.TryParse((string)left, out aNum))
            {
                return string.Compare((string)left, (string)right);
            }

            int bNum;
            if (!int.TryParse((string)right, out bNum))
            {
                return string.Compare((string)left, (string)right);
            }

            return aNum.CompareTo(bNum);
        }
    }
}
