/*
 * Declares managed views of COM interfaces for a report definition model: areas and sections,
 * field and picture objects, fonts, paragraphs and their elements, and field formats. Each
 * interface is marked ComImport with a fixed GUID, so the runtime casts a COM object to it by
 * querying for that interface ID. Every accessor is InternalCall with no managed body and forwards
 * to the native object. Object-typed values cross as interface pointers and strings as BSTRs.
 * Callers reach areas and sections from a report definition, and reach format and font properties
 * from the objects in it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Runtime.InteropServices;
using CrystalDecisions.ReportAppServer.CommonObjectModel;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// Exposes the condition formulas of an object format, keyed by a
    /// CrObjectFormatConditionFormulaTypeEnum value rather than by position; it derives from
    /// ISCRConditionFormulas but declares its own indexer and Count with their own dispatch IDs.
    /// </summary>
    [Guid("08217917-B110-43B2-90BB-C4FF0C66C245")]
    [ComImport]
    public interface ISCRObjectFormatConditionFormulas : ISCRConditionFormulas
    {
        /// <summary>
        /// IndexerName makes the compiled indexer property appear as Formula to other .NET
        /// languages, and DispId 0 is the COM default member, so late-bound callers can index the
        /// object itself with the enum value.
        /// </summary>
        [IndexerName("Formula")]
        [DispId(0)]
        ConditionFormula this[CrObjectFormatConditionFormulaTypeEnum id]
        {
            // Getter and setter share dispatch ID 0; COM tells them apart by the invoke kind of
            // the call, not by the ID.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The In attribute marks the formula as passed only into the native object; nothing is
            // marshaled back on assignment.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Count has only a getter, so managed code can read it but cannot assign it.
        /// </summary>
        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// Groups the per-type formats of a field: a common part plus numeric, date, time and date-time
    /// parts, each a separate COM object behind its own property. As with every interface here,
    /// member order in the declaration fixes the vtable slots used by early-bound calls, so
    /// reordering or inserting members breaks them.
    /// </summary>
    [Guid("27F13729-4915-49F3-87F9-566B626E2386")]
    [ComImport]
    public interface ISCRFieldFormat
    {
        /// <summary>
        /// Like the other format properties, it is marshaled as an interface pointer in both
        /// directions, so the getter hands back a reference to a COM object rather than a managed
        /// copy of its settings.
        /// </summary>
        [DispId(1)]
        CommonFieldFormat CommonFormat
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(3)]
        NumericFieldFormat NumericFormat
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(4)]
        DateFieldFormat DateFormat
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(5)]
        TimeFieldFormat TimeFormat
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(6)]
        DateTimeFieldFormat DateTimeFormat
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    /// <summary>
    /// Extends ISCRAreaFormat with one flag used for group areas.
    /// </summary>
    [Guid("3F9E54A7-0499-4A67-A8E0-F862F122F2F7")]
    [ComImport]
    public interface ISCRGroupAreaFormat : ISCRAreaFormat
    {
        /// <summary>
        /// With no MarshalAs given, bool is marshaled with the COM interface default, a
        /// VARIANT_BOOL; the same applies to every bool property in these interfaces.
        /// </summary>
        [DispId(51)]
        bool EnableKeepGroupTogether
        {
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Base for the items inside a paragraph: each has a font color and a Kind value; the two
    /// interfaces below extend it with either a data source and field format or plain text.
    /// </summary>
    [Guid("E7BE0E9F-6F9F-430D-8153-30E1004B8200")]
    [ComImport]
    public interface ISCRParagraphElement
    {
        [DispId(1)]
        FontColor FontColor
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Enum values cross as integers of the enum's underlying type, so no MarshalAs is needed
        /// here or on the other enum properties.
        /// </summary>
        [DispId(2)]
        CrParagraphElementKindEnum Kind
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Paragraph element bound to a data source string and paired with its own FieldFormat object.
    /// </summary>
    [Guid("F9BB1774-36C9-41F6-BFBF-E8D71059F2EF")]
    [ComImport]
    public interface ISCRParagraphFieldElement : ISCRParagraphElement
    {
        /// <summary>
        /// DispId 40 is also used by Text on ISCRParagraphTextElement; that does not clash, because
        /// dispatch IDs are resolved within the interface the call goes through.
        /// </summary>
        [DispId(40)]
        string DataSource
        {
            // The returned BSTR is converted to a managed string and freed by the marshaler; on
            // set, the string is copied into a BSTR for the duration of the call.
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(41)]
        FieldFormat FieldFormat
        {
            [DispId(41)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(41)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    /// <summary>
    /// Paragraph element holding literal text, the counterpart of the field element above.
    /// </summary>
    [Guid("B822848C-55F4-47A8-A3F1-929594725CD8")]
    [ComImport]
    public interface ISCRParagraphTextElement : ISCRParagraphElement
    {
        [DispId(40)]
        string Text
        {
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Layout entry point: looks up sections by name and returns the fixed report header, report
    /// footer, page header, page footer and detail areas, plus group header and footer areas by
    /// index.
    /// </summary>
    [Guid("29F3A027-414A-11D3-9D7E-00902741EE80")]
    [ComImport]
    public interface ISCRReportDefinition
    {
        /// <summary>
        /// A failing HRESULT from the native call surfaces as a COMException, since no member here
        /// uses PreserveSig.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Section FindSectionByName([In] [MarshalAs(UnmanagedType.BStr)] string bsSectionName);

        [DispId(10)]
        ISCRArea ReportHeaderArea
        {
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(11)]
        ISCRArea ReportFooterArea
        {
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(12)]
        ISCRArea PageHeaderArea
        {
            [DispId(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(13)]
        ISCRArea PageFooterArea
        {
            [DispId(13)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(14)]
        ISCRArea DetailArea
        {
            [DispId(14)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Group header areas are reached as definition[i]; IndexerName gives the compiled property
        /// the name GroupHeaderArea.
        /// </summary>
        [IndexerName("GroupHeaderArea")]
        [DispId(15)]
        ISCRArea this[[In] int Index]
        {
            [DispId(15)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Group footer areas use an explicit get_ method rather than a second indexer because C#
        /// does not allow two indexers with the same int parameter list in one type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(16)]
        ISCRArea get_GroupFooterArea([In] int Index);
    }

    /// <summary>
    /// Font settings; DefaultMember("Name") together with DispId 0 makes Name the value property,
    /// so late-bound code that reads the font object itself gets its name.
    /// </summary>
    [Guid("0EB4306F-6B82-4EB4-A846-B1A4094362DC")]
    [DefaultMember("Name")]
    [ComImport]
    public interface ISCRFont
    {
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Currency marshaling sends the decimal as a COM CY, a 64-bit integer scaled by 10,000;
        /// for example 10.5 travels as 105000, so only values with up to four decimal places are
        /// represented exactly.
        /// </summary>
        [DispId(2)]
        decimal Size
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        [DispId(3)]
        bool Bold
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(4)]
        bool Italic
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(5)]
        bool Underline
        {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(6)]
        bool Strikethrough
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Weight and Charset are 16-bit shorts, so only values from -32768 to 32767 can be passed
        /// through them.
        /// </summary>
        [DispId(7)]
        short Weight
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(8)]
        short Charset
        {
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// A report object that shows a field: object format, data source string, font color, field
    /// format and a value type, all readable and writable through the native object.
    /// </summary>
    [Guid("7352CA24-64D2-437C-90A3-E4EBFE15510C")]
    [ComImport]
    public interface ISCRFieldObject : ISCRReportObject
    {
        /// <summary>
        /// Format returns an ObjectFormat interface pointer, the same kind of object that carries
        /// condition formulas in the interface at the top.
        /// </summary>
        [DispId(4)]
        ObjectFormat Format
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(51)]
        string DataSource
        {
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(52)]
        FontColor FontColor
        {
            [DispId(52)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(52)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(53)]
        FieldFormat FieldFormat
        {
            [DispId(53)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(53)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(55)]
        CrFieldValueTypeEnum FieldValueType
        {
            [DispId(55)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(55)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Numeric display settings: a decimal place count, a lead-zero flag, a negative style and a
    /// currency symbol mode.
    /// </summary>
    [Guid("ACF69926-C3C7-4754-AC83-292C83CFA556")]
    [ComImport]
    public interface ISCRNumericFieldFormat
    {
        /// <summary>
        /// The count crosses as a 32-bit integer, and this declaration applies no range check to
        /// it.
        /// </summary>
        [DispId(51)]
        int NDecimalPlaces
        {
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(51)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(53)]
        bool EnableUseLeadZero
        {
            [DispId(53)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(53)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(54)]
        CrNegativeTypeEnum NegativeFormat
        {
            [DispId(54)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(54)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(55)]
        CrCurrencySymbolTypeEnum CurrencySymbolFormat
        {
            [DispId(55)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(55)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Wraps one ParagraphElements collection that can be read or replaced as a whole through a
    /// single property.
    /// </summary>
    [Guid("0ABE7D2C-0D72-4FF1-ABCF-4D542DC1275B")]
    [ComImport]
    public interface ISCRParagraph
    {
        [DispId(2)]
        ParagraphElements ParagraphElements
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    /// <summary>
    /// Picture report object extending ISCRGraphicObject with a SectionCode and image data held in
    /// a ByteArray COM object.
    /// </summary>
    [Guid("0CB153F3-4E9F-4D18-A563-49703E242F95")]
    [ComImport]
    public interface ISCRPictureObject : ISCRGraphicObject
    {
        [DispId(1)]
        int SectionCode
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// PictureData is passed as an interface pointer to a ByteArray object rather than
        /// marshaled as a managed byte array.
        /// </summary>
        [DispId(101)]
        ByteArray PictureData
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
