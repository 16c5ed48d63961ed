using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace GALDELIO.Core.UI.Print;

public enum PagesType
{
    OnePage = 0,
    SeveralPages = 1,
}

public enum PrintArea
{
    /// <summary>
    /// Undefined is the only negative value and marks that no area has been chosen.
    /// </summary>
    Undefined = -1,
    Visible = 0,
    View = 1,
    All = 2,
    Selection = 3,
}

public enum ScalingType
{
    Fit = 0,
    OriSize = 1,
    Manual = 2,
    FitIntoPages = Fit,
}

public struct PrintStructure
{
    public PrintRange PageRange;
    public SizeF ImageSize;
    public SizeF PrintSize;
    /// <summary>
    /// Maps a page index to the text lines printed on that page.
    /// </summary>
    public IDictionary<int, IList<PrintLine>> TextToPage;
    /// <summary>
    /// Width and height give the page count across and down.
    /// </summary>
    public Size NbPages;
    public SizeF Scale;
    [DefaultValue(0d)]
    public float Overlap;
    public Margins Margins;
    public int FromPage;
    public int ToPage;
    public bool Rotated;
}

public struct PrintLine
{
    public string Text;
    public Font Font;
    public int Indent;
}
