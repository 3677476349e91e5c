// Stand-in for the COM+ Event System's own objects EventSystem and EventSubscription,
// which Windows provides and this machine lacks. It keeps the stored subscriptions in one list.
using System;
using System.Collections.Generic;

namespace COMPlusEventSystem
{
	public class EventSystem : IEventSystem
	{
		public static List<IEventSubscription> Subscriptions = new List<IEventSubscription>();

		public void Store(string ProgID, object pInterface)
		{
			Subscriptions.Add((IEventSubscription)pInterface);
		}

		// Understands the one criteria form "SubscriptionID=<id>".
		public void Remove(string progID, string queryCriteria, out int errorIndex)
		{
			const string byId = "SubscriptionID=";
			// Any other criteria form throws in this stub, while the COM+ Event System evaluates
			// general query expressions in Remove.
			if (!queryCriteria.StartsWith(byId))
				throw new NotSupportedException(queryCriteria);
			string id = queryCriteria.Substring(byId.Length);
			Subscriptions.RemoveAll(s => s.SubscriptionID == id);
			errorIndex = 0;
		}
	}

	public class EventSubscription : IEventSubscription2
	{
		public string SubscriptionID { get; set;}
		public string SubscriptionName { get; set;}
		public string PublisherID { get; set;}
		public string EventClassID { get; set;}
		public string MethodName { get; set;}
		public string SubscriberCLSID { get; set;}
		public object SubscriberInterface { get; set;}
		public bool PerUser { get; set;}
		public string OwnerSID { get; set;}
		public bool Enabled { get; set;}
		public string Description { get; set;}
		public string MachineName { get; set;}
		public string InterfaceID { get; set;}
		public string FilterCriteria { get; set;}
		public string SubscriberMoniker { get; set;}

		/// <summary>
		/// Each publisher and subscriber property method throws in this stub, while the COM+
		/// subscription object stores and returns these properties.
		/// </summary>
		public object GetPublisherProperty(string PropertyName) { throw new NotImplementedException(); }
		public void PutPublisherProperty(string PropertyName, ref object propertyValue) { throw new NotImplementedException(); }
		public void RemovePublisherProperty(string PropertyName) { throw new NotImplementedException(); }
		public object GetPublisherPropertyCollection() { throw new NotImplementedException(); }
		public object GetSubscriberProperty(string PropertyName) { throw new NotImplementedException(); }
		public void PutSubscriberProperty(string PropertyName, ref object propertyValue) { throw new NotImplementedException(); }
		public void RemoveSubscriberProperty(string PropertyName) { throw new NotImplementedException(); }
		public object GetSubscriberPropertyCollection() { throw new NotImplementedException(); }
	}
}
