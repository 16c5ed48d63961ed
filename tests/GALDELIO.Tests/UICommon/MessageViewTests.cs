using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    public class MessageViewTests
    {
        [Fact]
        public void MessagesAreListedByTypeFilteredByScopeAndCleared()
        {
            using (var aView = new ControlMessageView())
            {
                aView.AddMessage((int)MSG_TYPE.ERROR, "e1", null);
                aView.AddMessage((int)MSG_TYPE.WARNING, "w1", null);
                aView.AddMessage((int)MSG_TYPE.WARNING, "w2", new[] { 4, 9 });
                aView.AddMessage((int)MSG_TYPE.INFO, "i1", null);
                aView.AddMessage((int)MSG_TYPE.SERVICE, "s1", null);

                Assert.Equal(2, aView.GetMessageCount(MSG_TYPE.WARNING));
                Assert.Equal(new[] { "e1" }, aView.GetMessageItems(MessageScope.Error).Select(m => m.Text));
                Assert.Equal(new[] { "w1", "w2" }, aView.GetMessageItems(MessageScope.Warning).Select(m => m.Text));
                Assert.Equal(new[] { "i1" }, aView.GetMessageItems(MessageScope.Info).Select(m => m.Text));
                Assert.Equal(new[] { "s1" }, aView.GetMessageItems(MessageScope.Service).Select(m => m.Text));
                Assert.Equal(new[] { "e1", "w1", "w2", "i1", "s1" }, aView.GetMessageItems(MessageScope.All).Select(m => m.Text));
                Assert.Equal(new[] { 4, 9 }, aView.GetMessageItems(MessageScope.Warning).Last().ReferencedObjectIDs);

                aView.Clear();
                Assert.Equal(0, aView.GetMessageCount(MSG_TYPE.WARNING));
                Assert.Empty(aView.GetMessageItems(MessageScope.All));
            }
        }
    }
}
