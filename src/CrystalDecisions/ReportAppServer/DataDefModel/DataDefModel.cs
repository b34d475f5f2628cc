/*
 * Declares the managed side of a COM data-definition model. The selection, sort, summary and join
 * enums carry numbers that must match the COM server's. The ComImport interfaces let callers read
 * and set connection info, the data definition's groups, sorts, field collections and record
 * filter, database tables and links, fields, filters and groups. Every member is an InternalCall
 * stub, so the runtime passes each property access or method call on to the underlying COM object,
 * marshaling strings as BSTRs and object references as COM interface pointers.
 */
namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// The Guid ties this enum to its COM type library counterpart. Values cross the interop
    /// boundary as plain integers, so each member's number must match the server's and must not be
    /// renumbered.
    /// </summary>
    [Guid("CAF5FB41-4061-11D3-9169-00902741EE7C")]
    public enum CrSelectionOperationEnum
    {
        /// <summary>
        /// AnyValue at 0 is the enum's default value, which is what an uninitialised field or
        /// default(CrSelectionOperationEnum) yields.
        /// </summary>
        crSelectionOperationAnyValue = 0,
        crSelectionOperationEqual = 1,
        crSelectionOperationNotEqual = 2,
        crSelectionOperationLessThan = 3,
        crSelectionOperationGreaterThan = 4,
        crSelectionOperationNotGreaterThan = 5,
        crSelectionOperationNotLessThan = 6,
        crSelectionOperationInRange = 7,
        crSelectionOperationNotInRange = 8,
        crSelectionOperationOneOf = 9,
        crSelectionOperationNotOneOf = 10,
        crSelectionOperationOneOfNRanges = 11,
        crSelectionOperationNotOneOfNRanges = 12,
        crSelectionOperationInPeriod = 13,
        crSelectionOperationNotInPeriod = 14,
        crSelectionOperationIsTrue = 15,
        /// <summary>
        /// Hex and decimal literals are mixed here: 0x10 is 16, directly after IsTrue at 15, and
        /// the run continues without gaps up to 0x1b, which is 27.
        /// </summary>
        crSelectionOperationIsFalse = 0x10,
        crSelectionOperationLike = 0x11,
        crSelectionOperationNotLike = 0x12,
        crSelectionOperationLikeOneOf = 0x13,
        /// <summary>
        /// 20 is written in decimal between 0x13 (19) and 0x15 (21), so the sequence stays
        /// contiguous.
        /// </summary>
        crSelectionOperationNotLikeOneOf = 20,
        crSelectionOperationStartWith = 0x15,
        crSelectionOperationNotStartWith = 0x16,
        crSelectionOperationStartWithOneOf = 0x17,
        crSelectionOperationNotStartWithOneOf = 0x18,
        crSelectionOperationFormula = 0x19,
        crSelectionOperationIsNull = 0x1a,
        crSelectionOperationIsNotNull = 0x1b
    }
    [Guid("48F376C9-3E12-11D3-9169-00902741EE7C")]
    public enum CrSortDirectionEnum
    {
        /// <summary>
        /// Ascending at 0 is the default value of this enum.
        /// </summary>
        crSortDirectionAscendingOrder = 0,
        crSortDirectionDescendingOrder = 1,
        crSortDirectionNoSortOrder = 2,
        /// <summary>
        /// No member has value 3, because the numbering jumps from NoSortOrder at 2 to TopNOrder at
        /// 4. Code that maps integers to this enum cannot assume a contiguous range or use the
        /// member count as an upper bound.
        /// </summary>
        crSortDirectionTopNOrder = 4,
        crSortDirectionBottomNOrder = 5,
        crSortDirectionTopNPercentage = 6,
        crSortDirectionBottomNPercentage = 7
    }
    [Guid("B4B72161-3FCB-11D3-A682-000000000000")]
    public enum CrSummaryOperationEnum
    {
        crSummaryOperationSum = 0,
        crSummaryOperationAverage = 1,
        crSummaryOperationVariance = 2,
        crSummaryOperationStandardDeviation = 3,
        crSummaryOperationMaximum = 4,
        crSummaryOperationMinimum = 5,
        crSummaryOperationCount = 6,
        crSummaryOperationPopVariance = 7,
        crSummaryOperationPopStandardDeviation = 8,
        crSummaryOperationDistinctCount = 9,
        crSummaryOperationCorrelation = 10,
        crSummaryOperationCovariance = 11,
        crSummaryOperationWeightedAvg = 12,
        crSummaryOperationMedian = 13,
        crSummaryOperationPercentile = 14,
        crSummaryOperationNthLargest = 15,
        crSummaryOperationNthSmallest = 16,
        /// <summary>
        /// 0x11 is 17 and 0x12 is 18, continuing directly after NthSmallest at 16.
        /// </summary>
        crSummaryOperationMode = 0x11,
        crSummaryOperationNthMostFrequent = 0x12
    }
    [Guid("CAF5FB46-4061-11D3-9169-00902741EE7C")]
    public enum CrTableJoinTypeEnum
    {
        /// <summary>
        /// Values run contiguously from 0 to 9, and any integer outside that range has no named
        /// member.
        /// </summary>
        crTableJoinTypeEqualJoin = 0,
        crTableJoinTypeLeftOuterJoin = 1,
        crTableJoinTypeRightOuterJoin = 2,
        crTableJoinTypeOuterJoin = 3,
        crTableJoinTypeGreaterThanJoin = 4,
        crTableJoinTypeLessThanJoin = 5,
        crTableJoinTypeGreaterOrEqualJoin = 6,
        crTableJoinTypeLessOrEqualJoin = 7,
        crTableJoinTypeNotEqualJoin = 8,
        crTableJoinTypeAdvance = 9
    }
    /// <summary>
    /// With no InterfaceType attribute, the interface is treated as dual, so calls bind through the
    /// vtable in declaration order. Reordering members, or swapping a getter and setter, shifts the
    /// slots and calls the wrong COM method.
    /// </summary>
    [ComImport, Guid("FD51A713-3F89-11D3-A682-000000000000")]
    public interface ISCRConnectionInfo
    {
        [DispId(1)]
        string UserName
        {
            // BStr marshaling turns the returned COM string into a managed string on each get. On
            // the setter, [In] marks the value as flowing only into the COM object.
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(2)]
        string Password
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The property bag crosses as a COM interface pointer (UnmanagedType.Interface) rather
        /// than as a managed value.
        /// </summary>
        [DispId(5)]
        PropertyBag Attributes
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Enum-typed properties need no MarshalAs attribute, because the enum travels as its
        /// underlying integer.
        /// </summary>
        [DispId(6)]
        CrConnectionInfoKindEnum Kind
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In]
            set;
        }
    }
    /// <summary>
    /// The DispIds here skip 1 and 7 through 9. Late-bound callers address members by these
    /// numbers, so they must stay as the server defines them.
    /// </summary>
    [ComImport, Guid("86ACA0B1-3E06-11D3-9169-00902741EE7C")]
    public interface ISCRDataDefinition
    {
        [DispId(2)]
        Groups Groups
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(3)]
        Sorts Sorts
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(4)]
        Fields FormulaFields
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(5)]
        Fields ParameterFields
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(6)]
        Filter RecordFilter
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(10)]
        Fields RunningTotalFields
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
    /// <summary>
    /// Tables and their links are separate collections exposed side by side. Both are read and
    /// written as COM interface pointers.
    /// </summary>
    [ComImport, Guid("86ACA0B3-3E06-11D3-9169-00902741EE7C")]
    public interface ISCRDatabase
    {
        [DispId(2)]
        Tables Tables
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(3)]
        TableLinks TableLinks
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
    [ComImport, Guid("86ACA0B9-3E06-11D3-9169-00902741EE7C")]
    public interface ISCRField
    {
        [DispId(3)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(6)]
        CrFieldValueTypeEnum Type
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In]
            set;
        }
        /// <summary>
        /// FormulaForm, the LongName indexer and Kind declare only a getter, so managed code has no
        /// way to set them through this interface.
        /// </summary>
        [DispId(11)]
        string FormulaForm
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// IndexerName exposes the indexer as LongName to languages that see it as a property. The
        /// locale argument defaults to ceLocaleUserDefault, a value compiled into each call site,
        /// so changing the default reaches callers only once they are rebuilt.
        /// </summary>
        [IndexerName("LongName"), DispId(13)]
        string this[[In] CeLocale Locale = CeLocale.ceLocaleUserDefault]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(16)]
        CrFieldKindEnum Kind
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
            get;
        }
        /// <summary>
        /// 0x13 is DispId 19. UseCount is a plain int, read and written without any MarshalAs.
        /// </summary>
        [DispId(0x13)]
        int UseCount
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x13)]
            [param: In]
            set;
        }
    }
    [ComImport, Guid("C64E46D5-405D-11D3-9169-00902741EE7C")]
    public interface ISCRFieldRangeFilterItem : ISCRFilterItem
    {
        /// <summary>
        /// ComputeText takes no arguments, and its result comes back as a BSTR converted to a
        /// managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ComputeText();
        [DispId(11)]
        ISCRField RangeField
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Inclusive has no MarshalAs, so default COM interop marshaling applies, which maps a bool
        /// to a VARIANT_BOOL.
        /// </summary>
        [DispId(12)]
        bool Inclusive
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
            [param: In]
            set;
        }
        /// <summary>
        /// Operation takes a CrSelectionOperationEnum value, passed to the COM object as its
        /// integer number, so any of the 28 operations from AnyValue to IsNotNull can be set.
        /// </summary>
        [DispId(13)]
        CrSelectionOperationEnum Operation
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
            [param: In]
            set;
        }
        [DispId(14)]
        Values Values
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
    /// <summary>
    /// Extending IEnumerable lets foreach run directly over the COM collection.
    /// </summary>
    [ComImport, Guid("FD51A72E-3F89-11D3-A682-000000000000")]
    public interface ISCRFields : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM DISPID_NEWENUM. The custom marshaler wraps the returned
        /// IEnumVARIANT as a managed IEnumerator, and new hides IEnumerable.GetEnumerator so
        /// enumeration goes through this COM method.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 makes the indexer the collection's default member, which late-bound callers
        /// reach without naming it. Both getting and setting an element pass an ISCRField interface
        /// pointer.
        /// </summary>
        [DispId(0)]
        ISCRField this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// 0x3f2 is DispId 1010. Count is read-only.
        /// </summary>
        [DispId(0x3f2)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3f2)]
            get;
        }
        /// <summary>
        /// Find receives the name as a BSTR, the display-name kind, and an optional locale that
        /// defaults to ceLocaleUserDefault at each call site. It returns an int from the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        int Find([In, MarshalAs(UnmanagedType.BStr)] string FieldName, [In] CrFieldDisplayNameTypeEnum DisplayNameType, [In] CeLocale Locale=CeLocale.ceLocaleUserDefault);
    }
    /// <summary>
    /// Name, FilterItems and FreeEditingText are read-write properties. ComputeText is a
    /// parameterless method whose BSTR result is converted to a managed string.
    /// </summary>
    [ComImport, Guid("FD51A738-3F89-11D3-A682-000000000000")]
    public interface ISCRFilter
    {
        [DispId(1)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(2)]
        FilterItems FilterItems
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(3)]
        string FreeEditingText
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ComputeText();
    }
    /// <summary>
    /// Both members are read-write interface-pointer properties. ConditionField uses ISCRField, the
    /// same field interface that the field collection and range filter items expose.
    /// </summary>
    [ComImport, Guid("FD51A73C-3F89-11D3-A682-000000000000")]
    public interface ISCRGroup
    {
        [DispId(1)]
        ISCRField ConditionField
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(2)]
        ISCRGroupOptions Options
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
