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
            var aMessages = controls(theFrame).OfType<ControlMessageView>().Single();
            Func<string, bool> isListed = theText => Enumerable.Range(0, aMessages.VirtualListSize).Any(n => aMessages.Items[n].Text.Contains(theText));
            // T1648: the tool change aborted (a warning); T1182: an error during the tool change
            waitUntil(() => isListed("T1648") || isListed("T1182"), 10);
            return isListed("T1648") && !isListed("T1182") ? ", tool change aborted"
                : ", messages " + string.Join(" | ", Enumerable.Range(0, aMessages.VirtualListSize).Select(n => aMessages.Items[n].Text));
        }
    }
}
