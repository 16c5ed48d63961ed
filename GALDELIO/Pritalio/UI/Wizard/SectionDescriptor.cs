/*
 * Mutable value type describing one wizard section's id, chapter, section, type, numeric Value and
 * set, enabled and summary flags; assignments copy it.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI.Wizard
{
    public struct SectionDescriptor
    {
        public int Id;
        public ChapterID chapter;
        public SectionID section;
        public string Name;
        public SectionType Type;
        public bool isSet;
        public double Value;
        public bool isEnabled;
        public bool isSummary;
    }
}
