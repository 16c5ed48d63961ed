/*
 * Reverse-looks up a SpindleType from displayed text by translating each member name; text with no
 * exact match returns None.
 */
using System;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Client.IContracts.Enumerations.Mode
{
    public class SpindleTypeTool
    {
        public static SpindleType getSpindleOfText(string aText)
        {
            SpindleType theReturn = SpindleType.None;

            // The first member, in enum value order, whose translation matches wins.
            foreach (SpindleType theType in Enum.GetValues(typeof(SpindleType)))
            {
                if (TranslationController.tr(theType.ToString()).Equals(aText))
                {
                    theReturn = theType;
                    break;
                }
            }

            return theReturn;
        }
    }
}
