// Does COM+'s part on this machine and no more: creates the subscriber that the
// subscription's moniker "queue:/new:WelvaLix.SubscriberLogMsg.Service" names, hands it its
// construction string (the web service's URL, first argument) and, for each ticket and msg pair
// of the other arguments, calls it as COM+ calls a pooled subscriber.
namespace Example
{
    public class ConstructionString : WelvaLix.SubscriberLogMsgInterfaces.IObjectConstructString
    {
        public string ConstructString { get; set; }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            WelvaLix.SubscriberLogMsg.Service service = new WelvaLix.SubscriberLogMsg.Service();
            // args[0] is required; with no arguments this throws IndexOutOfRangeException.
            service.Construct(new ConstructionString { ConstructString = args[0] });
            // Arguments are taken in pairs, and an unpaired last argument is skipped.
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                service.Activate();
                service.WriteLogMsg(args[i], args[i + 1]);
                service.Deactivate();
                service.CanBePooled();
            }
        }
    }
}
