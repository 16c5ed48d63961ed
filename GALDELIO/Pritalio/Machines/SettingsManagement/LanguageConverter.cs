using System;
using System.ComponentModel;
using System.Linq;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Offers the languages the machine software can load (one per BMLanguage, by the name LanguageManager loads it under).
    /// </summary>
    public class LanguageConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(Enum.GetValues(typeof(BMLanguage)).Cast<BMLanguage>()
                .Select(LanguageManager.ConvertLanguageEnum).Distinct().ToArray());
        }
    }
}
