using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UMSOCXLib
{
    /// <summary>Event (source) interface of the control; the OCX raises no events.</summary>
    [ComImport]
    [Guid("6A3D0FCF-01D3-4864-B75C-6DB93CAE257D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DUmsocxEvents
    {
    }

    [ComEventInterface(typeof(_DUmsocxEvents), typeof(_DUmsocxEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DUmsocxEvents_Event
    {
    }

    /// <summary>Coclass interface of the control.</summary>
    [ComImport]
    [Guid("5AF7F6CD-59BA-4C89-9644-7712C5BFACC8")]
    [CoClass(typeof(UmsocxClass))]
    public interface Umsocx : _DUmsocx, _DUmsocxEvents_Event
    {
    }

    public partial interface _DUmsocx
    {
        /// <summary>Request packet handed to the bank terminal.</summary>
        [DispId(1)]
        string bankrequest
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>Response packet of the last transaction.</summary>
        [DispId(2)]
        string BankResponse
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    public partial class UmsocxClass
    {
        [DispId(1)]
        public virtual extern string bankrequest
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(2)]
        public virtual extern string BankResponse
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    internal sealed partial class _DUmsocxEvents_EventProvider
    {
        /// <summary>
        /// The cleanup that Dispose runs: unadvises every sink helper still connected and
        /// releases the connection point.
        /// </summary>
        private void Finalize()
        {
            lock (this)
            {
                try
                {
                    if (m_ConnectionPoint == null)
                        return;
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (_DUmsocxEvents_SinkHelper helper in m_aEventSinkHelpers)
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        m_aEventSinkHelpers.Clear();
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
