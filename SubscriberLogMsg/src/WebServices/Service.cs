/*
 * Relays log messages to a SOAP web service while running as a COM+ queued subscriber of the log
 * event class. During COM registration, a persistent subscription is stored that routes the event
 * class's WriteLogMsg through a queue moniker to this class. COM unregistration deletes that
 * subscription by the same ID. COM+ passes a construction string to Construct, which replaces the
 * default endpoint Url. WriteLogMsg then traces and event-logs each message before forwarding it
 * with Invoke. The activation and pooling callbacks only trace, and CanBePooled lets COM+ reuse
 * instances.
 */
namespace WelvaLix.SubscriberLogMsg {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol, WelvaLix.SubscriberLogMsgInterfaces.ILogMsg, WelvaLix.SubscriberLogMsgInterfaces.IObjectControl, WelvaLix.SubscriberLogMsgInterfaces.IObjectConstruct {
        
        /// <summary>
        /// Registration stores the subscription under this ID, and unregistration removes by the
        /// same ID. Changing it would leave subscriptions stored under the old value in place.
        /// </summary>
        private static string guidSub = "{0150BA01-1CF4-4431-A775-A30353E7BD20}";
        
        /// <remarks/>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public Service() {
            // This is the default endpoint. Construct overwrites it when COM+ supplies a
            // construction string.
            this.Url = "http://localhost/WebServiceLogMsg/Service.asmx";
        }
        
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        public static void RegisterSubscription(System.Type t)
        {
            COMPlusEventSystem.IEventSystem eventSystem = new COMPlusEventSystem.EventSystem()
                as COMPlusEventSystem.IEventSystem;

            COMPlusEventSystem.IEventSubscription2 eventSub = new COMPlusEventSystem.EventSubscription()
                as COMPlusEventSystem.IEventSubscription2;

            // describe your event subscription
            eventSub.Description = "Subscription for WebServiceLogMsg";
            eventSub.SubscriptionName = "WebServiceLogMsg";
            eventSub.SubscriptionID = guidSub; //must be unique - get a guid - must a string
            eventSub.Enabled = true;
            // define the Event Class for this subscription
            eventSub.EventClassID = "{" + System.Type.GetTypeFromProgID("EventClassLogMsg.EventClassLogMsg").GUID.ToString() + "}";
            eventSub.MethodName = "WriteLogMsg";

            // The queue moniker makes the event system deliver each event to a newly created
            // queued instance of this class rather than through a direct call.
            eventSub.SubscriberMoniker = "queue:/new:WelvaLix.SubscriberLogMsg.Service";
            // store your subscription
            eventSystem.Store("EventSystem.EventSubscription", eventSub);
            System.Diagnostics.Trace.WriteLine(string.Format("Subscription {0} has been registered", guidSub));
        }

        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        public static void UnregisterSubscription(System.Type t)
        {
            int errorIndex = 0;
            COMPlusEventSystem.IEventSystem eventSystem = new COMPlusEventSystem.EventSystem()
                as COMPlusEventSystem.IEventSystem;

            //remove subscription
            string subscriptionCriteria = "SubscriptionID=" + guidSub;
            eventSystem.Remove(
                "EventSystem.EventSubscription", subscriptionCriteria, out errorIndex);

            System.Diagnostics.Trace.WriteLine(string.Format("Subscription {0} has been unregistered", guidSub));
        }

        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/WriteLogMsg", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void WriteLogMsg(string ticket, string msg) {
            try
            {
                string msgInvoked = "[Service.WriteLogMsg] ticket=" + ticket + " msg=" + msg;
                System.Diagnostics.Trace.WriteLine(msgInvoked);
                System.Diagnostics.EventLog.WriteEntry("WebServiceTestCOMCA", msgInvoked);

                // Invoke sends the SOAP request to the current Url. Any failure in this block,
                // including the event-log write, is traced with the instance hash code and
                // rethrown to the caller.
                this.Invoke("WriteLogMsg", new object[] {
                            ticket,
                            msg});
            } catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("[{0}] SubscriberLogMsg.WriteLogMsg catch Err = {1}", this.GetHashCode(), e.Message));
                throw e;
            }
        }

        public void Construct(object pCtorObj)
        {
            // If pCtorObj does not implement IObjectConstructString, the as-cast yields null and
            // reading ConstructString throws NullReferenceException.
            string strUrl = (pCtorObj as WelvaLix.SubscriberLogMsgInterfaces.IObjectConstructString).ConstructString;
            this.Url = strUrl;
            System.Diagnostics.Trace.WriteLine(string.Format("[{0}] SubscriberLogMsg.Construct = {1}", this.GetHashCode(), strUrl));
        }

        public void Activate()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("[{0}] SubscriberLogMsg.Activate", this.GetHashCode()));
        }

        public void Deactivate()
        {
            System.Diagnostics.Trace.WriteLine(string.Format("[{0}] SubscriberLogMsg.Deactive", this.GetHashCode()));
        }

        public bool CanBePooled() {
            System.Diagnostics.Trace.WriteLine(string.Format("[{0}] SubscriberLogMsg.CanBePooled", this.GetHashCode()));
            // Returning true allows COM+ to pool deactivated instances. A reused instance keeps
            // the Url that Construct set.
            return true;
        }
    }
}
