/*
 * Declares three COM interop interfaces through which managed code reads and writes report
 * objects, sections and time-format settings held by an unmanaged object. None of the accessors or
 * methods has a managed body; the runtime routes each call to the native object behind the
 * interface. Property types link the interfaces: a section exposes its report objects collection,
 * and a report object exposes format and border objects, so callers move from a section down to
 * single objects.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// With ComImport and a Guid, a cast to this type queries the COM object for this IID; no
    /// InterfaceType attribute is given, so the interface is dual and the member order here must
    /// match the native vtable, since reordering or inserting members sends calls to the wrong
    /// slot.
    /// </summary>
    [ComImport]
    [Guid("7A21748B-446B-11D3-9333-00A0C9B82A37")]
    public interface ISCRReportObject
    {
        /// <summary>
        /// Given an ISCRReportObject argument, a call through this interface resolves to this
        /// overload rather than to object.Equals, and the argument goes across as a COM interface
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1003)]
        bool Equals([In, MarshalAs(UnmanagedType.Interface)] ISCRReportObject ReportObject);

        /// <summary>
        /// A getter and setter share one DispId because IDispatch tells property get from property
        /// put by invocation kind, not by id.
        /// </summary>
        [DispId(1)]
        int SectionCode { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] set; }

        [DispId(2)]
        CrReportObjectKindEnum Kind { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] set; }

        /// <summary>
        /// BStr marshaling turns the managed string into a COM BSTR on set and builds a new managed
        /// string from the returned BSTR on get.
        /// </summary>
        [DispId(3)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Interface-typed properties hand back the native object wrapped in a runtime callable
        /// wrapper, and setting one passes that interface pointer to the native side.
        /// </summary>
        [DispId(4)]
        ObjectFormat Format { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(5)]
        Border Border { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// The managed declaration puts no range limit on these position and size values; any int
        /// passes through unchanged.
        /// </summary>
        [DispId(6)]
        int Left { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In] set; }

        [DispId(7)]
        int Top { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [param: In] set; }

        [DispId(8)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In] set; }

        [DispId(9)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [param: In] set; }

        [DispId(12)]
        string SectionName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// Follows the same vtable-order rule as the report object interface, so its four properties
    /// must keep this order.
    /// </summary>
    [ComImport, Guid("29F3A003-414A-11D3-9D7E-00902741EE80")]
    public interface ISCRSection
    {
        [DispId(3)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set; }

        [DispId(5)]
        SectionFormat Format { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Gives access to the objects placed in this section; the returned collection is itself a
        /// COM object, not a managed copy.
        /// </summary>
        [DispId(6)]
        ReportObjects ReportObjects { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// Enum-typed properties cross the boundary as their underlying integer values, so adding enum
    /// members on one side alone can yield values the other side does not name.
    /// </summary>
    [ComImport, Guid("5C045C6E-14D7-4407-8AB9-0E5689AC4CA1")]
    public interface ISCRTimeFieldFormat
    {
        [DispId(51)]
        CrTimeBaseEnum TimeBase { [MethodImpl(MethodImplOptions.InternalCall), DispId(51)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(51)] [param: In] set; }

        [DispId(52)]
        CrAMPMFormatEnum AMPMFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(52)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(52)] [param: In] set; }

        [DispId(53)]
        CrHourFormatEnum HourFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] [param: In] set; }

        [DispId(54)]
        CrMinuteFormatEnum MinuteFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(54)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(54)] [param: In] set; }

        [DispId(55)]
        CrSecondFormatEnum SecondFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(55)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(55)] [param: In] set; }

        /// <summary>
        /// The separators are free-form strings marshaled as BSTRs, with no length limit declared
        /// on the managed side.
        /// </summary>
        [DispId(58)]
        string MinuteSecondSeparator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(58)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(58)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(59)]
        string HourMinuteSeparator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(59)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(59)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
