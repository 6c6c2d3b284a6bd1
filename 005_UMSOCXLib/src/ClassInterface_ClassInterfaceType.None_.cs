/*
 * Declares the managed COM wrapper for a creatable ActiveX control. The class's extern methods are
 * carried out by the COM object through the `IDispatch`-based `_DUmsocx` interface, matched by
 * DispId. `_DUmsocxEvents` is named as its event source, and a hidden sealed sink helper
 * implements that event interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UMSOCXLib;

[ComImport]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
[Guid("E083E848-B477-4F16-BCD5-72D74BC1E2AF")]
[ComSourceInterfaces("UMSOCXLib._DUmsocxEvents\0\0")]
public partial class UmsocxClass : _DUmsocx, Umsocx, _DUmsocxEvents_Event
{
    /// <summary>
    /// There is no managed body, so the runtime routes this call to the COM object under DispId 3,
    /// the same id `_DUmsocx.trans` uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime),
     DispId(3)]
    public virtual extern short trans();

    /// <summary>
    /// -552 is the standard OLE DispId for an ActiveX control's About box.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime),
     DispId(-552)]
    public virtual extern void AboutBox();
}

[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
[Guid("5AF7F6CD-59BA-4C89-9644-7712C5BFACC8")]
public partial interface _DUmsocx
{
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime),
     DispId(3)]
    short trans();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime),
     DispId(-552)]
    void AboutBox();
}

[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _DUmsocxEvents_SinkHelper : _DUmsocxEvents
{
    public int m_dwCookie;

    internal _DUmsocxEvents_SinkHelper()
    {
        m_dwCookie = 0;
    }
}
