/*
 * Declares the COM contracts the log subscriber uses: a queueable log-message interface, plus
 * managed declarations of the COM+ object construction and object control interfaces. The GUID
 * attributes link each declaration to the interface identity that COM+ looks up.
 */
namespace WelvaLix.SubscriberLogMsgInterfaces
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.EnterpriseServices;

    /// <summary>
    /// A queued interface can only carry input parameters and no return value, which is why
    /// WriteLogMsg returns void.
    /// </summary>
    [InterfaceQueuing]
    [Guid("32F5CB45-F0CB-41e2-919E-54D884905F13")]
    public interface ILogMsg
    {
        void WriteLogMsg(string ticket, string msg);
    }

    [Guid("41C4F8B3-7439-11D2-98CB-00C04F8EE1C4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectConstruct
    {
        /// <summary>
        /// PreserveSig passes the method's signature to COM unchanged, without converting it to an
        /// HRESULT-returning form.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Construct([In, MarshalAs(UnmanagedType.IDispatch)] object pCtorObj);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("41C4F8B2-7439-11D2-98CB-00C04F8EE1C4")]
    public interface IObjectConstructString
    {
        string ConstructString { get;}
    }
    
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("51372aec-cae7-11cf-be81-00aa00a2fa25")]
    public interface IObjectControl
    {   //http://msdn.microsoft.com/en-us/library/ms683857(VS.85).aspx
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Activate();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Deactivate();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool CanBePooled();
    }
}
