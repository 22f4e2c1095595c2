/*
 * Checks the queue-name helpers on MessageQueueProperties and the entries built by the gateway log
 * entry factory.
 */
using Dorrinex.Service.MessageGateway.Contract;
using Xunit;

namespace Dorrinex.Tests.P013
{
    public class ContractHelperTests
    {
        [Fact]
        public void Queuenamen_zerlegen_und_bilden()
        {
            var queue = new MessageQueueProperties { Name = "12_in_x" };

            // From "12_in_x" the id is the part before the first underscore, and the short name is
            // everything after it, underscores included.
            Assert.Equal("12", queue.GetQueueId());
            Assert.Equal("in_x", queue.GetQueueShortName());
            Assert.Equal("12_in", queue.MakeQueueName("in", "12"));
            // A blank id such as " " yields the plain short name without prefix, and a name
            // without an underscore has an empty id.
            Assert.Equal("in", queue.MakeQueueName("in", " "));
            Assert.Equal("", new MessageQueueProperties { Name = "in" }.GetQueueId());
        }

        [Fact]
        public void Gateway_Protokolleintraege()
        {
            var status = MessageGatewayLogEntryFactory.CreateEntry("hallo");
            Assert.Equal(MessageStatus.GatewayStatusMessage, status.Status);
            // A status-only entry gets GatewayStatusMessage and client number "0". A
            // DorrinexMessageDescription supplies id, client and module, while a plain
            // MessageDescription leaves ClientNumber null.
            Assert.Equal("0", status.ClientNumber);

            var description = new DorrinexMessageDescription { MessageId = "m1", ClientNumber = "10001", Module = "FIBU" };
            var entry = MessageGatewayLogEntryFactory.CreateEntry(description, "12_in", MessageStatus.Handled, "H", "ok");
            Assert.Equal("m1", entry.MessageId);
            Assert.Equal("10001", entry.ClientNumber);
            Assert.Equal("FIBU", entry.Module);

            Assert.Null(MessageGatewayLogEntryFactory.CreateEntry(new MessageDescription(), "12_in", MessageStatus.Handled, "H", "ok").ClientNumber);
        }
    }
}
