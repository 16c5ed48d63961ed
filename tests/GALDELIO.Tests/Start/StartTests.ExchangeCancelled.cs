using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>Machine > Tool magazine, its question to insert the tool cancelled (the start's answers do it): what the message view tells.</summary>
        private static string exchangeCancelled(Form theFrame)
        {
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_TOOL_MAGAZINE"].PerformClick();
            // T1648: the tool change aborted (a warning); T1182: an error during the tool change
            waitUntil(() => isListed(theFrame, "T1648") || isListed(theFrame, "T1182"), 10);
            return isListed(theFrame, "T1648") && !isListed(theFrame, "T1182") ? ", tool change aborted"
                : ", messages " + string.Join(" | ", messageRows(theFrame));
        }
    }
}
