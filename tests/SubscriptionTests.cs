/*
 * Stores a subscription with a fixed ID in the stub event system's shared static list, then checks
 * that Service.UnregisterSubscription removes it from that list.
 */
using COMPlusEventSystem;
using WelvaLix.SubscriberLogMsg;
using Xunit;

public class SubscriptionTests
{
    [Fact]
    public void UnregisterSubscriptionRemovesTheStoredSubscription()
    {
        IEventSubscription2 eventSub = new EventSubscription();
        eventSub.SubscriptionID = "{0150BA01-1CF4-4431-A775-A30353E7BD20}";
        new EventSystem().Store("EventSystem.EventSubscription", eventSub);

        Service.UnregisterSubscription(typeof(Service));

        Assert.DoesNotContain(eventSub, EventSystem.Subscriptions);
    }
}
