using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.UI;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The tool magazine's list of tools a process needs: one line per tool with its amount,
    /// nothing while tools and amounts disagree.
    /// </summary>
    public class FormToolsRequiredTests
    {
        private static ListBox FindList(Control theParent)
        {
            foreach (Control aChild in theParent.Controls)
            {
                ListBox aList = aChild as ListBox ?? FindList(aChild);
                if (aList != null)
                    return aList;
            }
            return null;
        }

        [Fact]
        public void ListsEachToolWithItsAmountOnlyWhenBothListsMatch()
        {
            using (FormToolsRequired aForm = new FormToolsRequired())
            {
                ListBox aList = FindList(aForm);
                aForm.ToolsNeeded = new List<ToolDescriptorObject> { new ToolDescriptorObject(1) { Name = "Drill 1.0" }, new ToolDescriptorObject(2) { Name = "End mill" } };
                Assert.Empty(aList.Items);

                aForm.ToolsNeededAmount = new List<int> { 3, 1 };
                Assert.Equal(new[] { "3 of Drill 1.0", "1 of End mill" }, aList.Items.Cast<string>());

                aForm.ToolsNeededAmount = new List<int> { 3 };
                Assert.Empty(aList.Items);
            }
        }
    }
}
