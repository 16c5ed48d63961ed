using System.Globalization;
using GALDELIO.Core.OCC.UnmanagedCommon;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class PropertyText
    {
        /// <summary>
        /// Switches one font style bit (1 bold, 2 italic, 4 underline, 8 strikeout) of the attached
        /// text and tells the views.
        /// </summary>
        private void setFontAttr(bool theValue, int theFlag)
        {
            NativeObject text = myDocument == null || myDocument.Native == null ? null : myDocument.Native.GetObject(ID);
            if (text == null)
            {
                return;
            }
            string value;
            int attributes = text.Values.TryGetValue("FontAttributes", out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
            attributes = theValue ? attributes | theFlag : attributes & ~theFlag;
            text.Values["FontAttributes"] = attributes.ToString(CultureInfo.InvariantCulture);
            myDocument.ObjectModified(text.ID);
            RaiseObjectModified(GALDELIO.Core.IContracts.ViewType.eOCC_TEXT_PROPERTIES);
        }
    }
}
