/*
 * Maps display text back to a SpindleType by comparing it with each enum value's translated name;
 * the first match wins, and None is returned when nothing matches.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using GALDELIO.Core.Utility;


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    public class SpindleTypeTool
    {
        public static SpindleType getSpindleOfText(String aText)
        {
            SpindleType erg = SpindleType.None;

            IEnumerator enumerator = Enum.GetValues(typeof(SpindleType)).GetEnumerator();

            while (enumerator.MoveNext())
            {
                SpindleType aType = (SpindleType)enumerator.Current;

                // Exact, case-sensitive comparison; the break means that if two values share a
                // translation, the one earlier in GetValues order wins.
                if (TranslationController.tr(aType.ToString()).Equals(aText))
                {
                    erg = aType;
                    break;
                }
            }
            return erg;
        }
    }
}
