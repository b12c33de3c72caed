/*
 * Checks MessageCenter's dispatch order and its removal during a dispatch: three listeners are
 * called in the order they were added, and the middle one removes itself the first time it runs.
 * The expected trace shows that the removal does not skip the following listener on message 1, and
 * that the removed listener is absent on message 2.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void MessageCenterCallsListenersInOrderWhileOneRemovesItself()
        {
            // A name unique to this test keeps other listeners on the singleton from adding to
            // calls.
            const string name = "TEST_MESSAGE_CENTER_ORDER";
            var calls = new List<string>();
            MessageEvent first = m => calls.Add("first:" + m["n"]);
            MessageEvent once = null;
            once = m => { calls.Add("once:" + m["n"]); MessageCenter.Instance.RemoveListener(name, once); };
            MessageEvent last = m => calls.Add("last:" + m["n"]);
            MessageCenter.Instance.AddListener(name, first);
            MessageCenter.Instance.AddListener(name, once);
            MessageCenter.Instance.AddListener(name, last);

            MessageCenter.Instance.SendMessage(name, this, null, new Dictionary<string, object> { { "n", 1 } });
            MessageCenter.Instance.SendMessage(name, this, null, new Dictionary<string, object> { { "n", 2 } });
            // The remaining listeners are taken off the shared instance so they do not outlive the
            // test.
            MessageCenter.Instance.RemoveListener(name, first);
            MessageCenter.Instance.RemoveListener(name, last);

            Assert.Equal(new[] { "first:1", "once:1", "last:1", "first:2", "last:2" }, calls);
        }
    }
}
