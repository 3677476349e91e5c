/*
 * Fires one event through the event class's ILogMsg without error, then checks that this interface
 * has the same GUID as the subscriber's ILogMsg.
 */
using Xunit;

public class EventClassTests
{
    [Fact]
    public void PublishersFireTheInterfaceThatTheSubscriberImplements()
    {
        EventClassLogMsg.ILogMsg publisher = new EventClassLogMsg.EventClassLogMsg();
        publisher.WriteLogMsg("T-1", "disk full");

        Assert.Equal(typeof(WelvaLix.SubscriberLogMsgInterfaces.ILogMsg).GUID, typeof(EventClassLogMsg.ILogMsg).GUID);
    }
}
