/*
 * Declares managed views of COM+ event system interfaces and registers a pooled COM+ event class
 * for log messages. The event system interfaces are IDispatch-based: one stores or removes objects
 * by ProgID, and the others describe a subscription, including its publisher and subscriber
 * property bags. IEventSubscription2 adds filter criteria and a subscriber moniker.
 * EventClassLogMsg is a serviced component marked as an event class, so a publisher calls
 * WriteLogMsg on it and COM+ passes the call on to subscribers registered for that class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.EnterpriseServices;

namespace COMPlusEventSystem
{
	[Guid("4E14FB9F-2E22-11D1-9964-00C04FBBB345"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IEventSystem
	{
		/// <summary>
		/// The ProgID is marshaled as a BSTR and the object itself as a raw IUnknown pointer, so
		/// any COM object can be handed over.
		/// </summary>
		void Store(
		[In, MarshalAs(UnmanagedType.BStr)] 
		string ProgID, 
		[In, MarshalAs(UnmanagedType.IUnknown)] 
		object pInterface);

		/// <summary>
		/// Entries are chosen by ProgID plus a query criteria string; errorIndex is an out value
		/// that the callee fills in.
		/// </summary>
		void Remove(
		[In, MarshalAs(UnmanagedType.BStr)] 
		string progID, 
		[In, MarshalAs(UnmanagedType.BStr)] 
		string queryCriteria, 
		out int errorIndex);
	}

	[Guid("4A6B0E15-2E38-11D1-9965-00C04FBBB345"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IEventSubscription
	{
		string SubscriptionID { get; set;}

		string SubscriptionName { get; set;}

		string PublisherID { get; set;}

		string EventClassID { get; set;}

		string MethodName { get; set;}

		string SubscriberCLSID { get; set;}

		object SubscriberInterface { get; set;}

		bool PerUser { get; set;}

		string OwnerSID { get; set;}

		bool Enabled { get; set;}

		string Description { get; set;}

		string MachineName { get; set;}

		[MethodImpl(MethodImplOptions.PreserveSig)]
		object GetPublisherProperty(
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName);

		/// <summary>
		/// The value is passed by reference as an object, which crosses to COM as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void PutPublisherProperty(
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName, 
		ref object propertyValue);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		void RemovePublisherProperty(
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		object GetPublisherPropertyCollection();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		object GetSubscriberProperty( 
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		void PutSubscriberProperty( 
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName, 
		ref object propertyValue);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		void RemoveSubscriberProperty( 
		[In, MarshalAs(UnmanagedType.BStr)] 
		string PropertyName);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		object GetSubscriberPropertyCollection();

		string InterfaceID { get; set;}
	}


	// IEventSubscription2 interface is used to:
	//
	// 1. Wire in the filter support
	// 2. Provide the subscriber moniker string

	[Guid("4A6B0E16-2E38-11D1-9965-00C04FBBB345"), 
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IEventSubscription2 : IEventSubscription
	{
		/// <summary>
		/// The filter is a plain string kept on the subscription.
		/// </summary>
		string FilterCriteria  {get; set;}

		string SubscriberMoniker { get; set;}
	}
}

namespace EventClassLogMsg
{
	// Interface definition
	[Guid("32F5CB45-F0CB-41e2-919E-54D884905F13")]
	public interface ILogMsg
	{
		/// <summary>
		/// Subscribers receive the call through this same interface, with both arguments as plain
		/// strings.
		/// </summary>
		void WriteLogMsg( string ticket, string msg );
	}

	// Event class
	[Guid("5AA8C91D-EA0F-405a-8840-95344038AF5A"),
	EventClass(),
	TransactionAttribute(TransactionOption.Disabled),
	ObjectPooling(Enabled=true,MinPoolSize=10,MaxPoolSize=60),
	EventTrackingEnabled(true)]
     public class EventClassLogMsg : ServicedComponent, ILogMsg
    {
		/// <summary>
		/// The empty body is expected, since COM+ sends each call on an event class to its
		/// subscribers instead of running it here. The attributes keep 10 to 60 pooled instances,
		/// disable transactions and enable event tracking.
		/// </summary>
		public void WriteLogMsg( string ticket, string msg )
		{}
	}
}
