namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using CrystalDecisions.ReportAppServer;
    
    
    /// <summary>
    /// SCROperatorFilterItem Interface
    /// </summary>
    [ComImport()]
    [Guid("C64E46D7-405D-11D3-9169-00902741EE7C")]
    public interface ISCROperatorFilterItem : CrystalDecisions.ReportAppServer.DataDefModel.ISCRFilterItem
    {
        /// <summary>
        /// Sets or returns the value of the SCROperatorFilterItem Operator property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Operator
        {
            // Each accessor repeats the property's DispId. A getter and setter with different ids
            // would dispatch to different members when called late-bound.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10)]
            get;
            // The setter writes a string through the server's put accessor. It takes effect only
            // if the object on the other side accepts the assignment.
            [DispId(10)]
            set;
        }
    }
    
    /// <summary>
    /// SCRParameterField Interface
    /// </summary>
    [ComImport()]
    [Guid("86ACA0C0-3E06-11D3-9169-00902741EE7C")]
    public interface ISCRParameterField : CrystalDecisions.ReportAppServer.DataDefModel.ISCRField
    {
        /// <summary>
        /// Sets or returns the value of the SCRParameterField Name property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Name
        {
            // The BStr return marshalling is needed on the accessor itself as well as on the
            // property, because the accessor method is what the runtime actually marshals.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(3)]
            get;
            [DispId(3)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRParameterField Type property.
        /// </summary>
        /// <value>
        /// Type is CrFieldValueTypeEnum
        /// </value>
        [DispId(6)]
        CrystalDecisions.ReportAppServer.DataDefModel.CrFieldValueTypeEnum Type
        {
            // The enum travels as a 32-bit integer. Values the server adds beyond
            // CrFieldValueTypeEnum's named members still arrive, as unnamed casts.
            [DispId(6)]
            get;
            [DispId(6)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRParameterField Description property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(9)]
            get;
            [DispId(9)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRParameterField DefaultValues property.
        /// </summary>
        /// <value>
        /// Type is Values
        /// </value>
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Values DefaultValues
        {
            // Interface marshalling returns a runtime-callable wrapper. Holding it keeps the
            // server's Values object alive until the wrapper is released.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(101)]
            get;
            [DispId(101)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRParameterField AllowMultiValue property.
        /// </summary>
        /// <value>
        /// Type is bool
        /// </value>
        [DispId(103)]
        bool AllowMultiValue
        {
            // A COM VARIANT_BOOL or BOOL is converted to a .NET bool here, so any nonzero value
            // reads as true.
            [DispId(103)]
            get;
            [DispId(103)]
            set;
        }
    }
    
    /// <summary>
    /// SCRParameterFieldDiscreteValue Interface
    /// </summary>
    [ComImport()]
    [Guid("83B3E945-3ABB-4C4A-B126-2C02395C5075")]
    public interface ISCRParameterFieldDiscreteValue : CrystalDecisions.ReportAppServer.DataDefModel.ISCRParameterFieldValue
    {
        /// <summary>
        /// Sets or returns the value of the SCRParameterFieldDiscreteValue Description property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description
        {
            // This Description uses DispId 100, while ISCRParameterField's Description uses 9. The
            // ids are per interface.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(100)]
            get;
            [DispId(100)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRParameterFieldDiscreteValue Value property.
        /// </summary>
        /// <value>
        /// Type is object
        /// </value>
        [DispId(200)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Value
        {
            // Value is a VARIANT, so its CLR type follows the parameter's field type, and it may
            // be null or DBNull for an empty value.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(200)]
            get;
            [DispId(200)]
            set;
        }
    }

    /// <summary>
    /// SCRPropertyBag Interface
    /// </summary>
    [ComImport()]
    [Guid("74EEBC42-6C5D-11D3-9172-00902741EE7C")]
    public interface ISCRPropertyBag
    {
        /// <summary>
        /// Sets or returns the value of the SCRPropertyBag Item property.
        /// Default Indexed Property
        /// </summary>
        /// <value>
        /// Type is object
        /// </value>
        /// <param name="PropertyID">
        /// Type: string
        /// </param>
        [DispId(0)]
        [IndexerName("Item")]
        [return: MarshalAs(UnmanagedType.Struct)]
        object this[[In()] [MarshalAs(UnmanagedType.BStr)] string PropertyID]
        {
            // UnmanagedType.Struct marshals the value as a VARIANT, so the getter can return any
            // boxed primitive, a string or null, depending on what the server stored.
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            get;
            // The setter also sends a VARIANT. The boxed CLR type decides the VARIANT type, for
            // example an int becomes VT_I4 and a string becomes VT_BSTR.
            [DispId(0)]
            set;
        }
        
        /// <summary>
        /// Contains method of the SCRPropertyBag.
        /// </summary>
        /// <param name="PropertyID">
        /// Type: string
        /// </param>
        /// <returns>
        /// Type bool
        /// </returns>
        [DispId(6)]
        bool Contains([In()] [MarshalAs(UnmanagedType.BStr)] string PropertyID);
    }
    
    /// <summary>
    /// SCRSort Interface
    /// </summary>
    [ComImport()]
    [Guid("86ACA0B5-3E06-11D3-9169-00902741EE7C")]
    public interface ISCRSort
    {
        /// <summary>
        /// Sets or returns the value of the SCRSort SortField property.
        /// </summary>
        /// <value>
        /// Type is SCRField
        /// </value>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.ISCRField SortField
        {
            // The sort field is returned as the base ISCRField. To reach the members of a derived
            // field interface, the wrapper must be cast to that interface.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSort Direction property.
        /// </summary>
        /// <value>
        /// Type is CrSortDirectionEnum
        /// </value>
        [DispId(2)]
        CrystalDecisions.ReportAppServer.DataDefModel.CrSortDirectionEnum Direction
        {
            [DispId(2)]
            get;
            [DispId(2)]
            set;
        }
    }
    
    /// <summary>
    /// SCRSorts Interface
    /// </summary>
    [ComImport()]
    [Guid("C64E46E4-405D-11D3-9169-00902741EE7C")]
    public interface ISCRSorts : System.Collections.IEnumerable
    {
        /// <summary>
        /// Sets or returns the value of the SCRSorts Item property.
        /// Default Indexed Property
        /// </summary>
        /// <value>
        /// Type is SCRSort
        /// </value>
        /// <param name="Index">
        /// Type: int
        /// </param>
        [DispId(0)]
        [IndexerName("Item")]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.ISCRSort this[[In()] int Index]
        {
            // The indexer is the default member (DispId 0). Whether Index starts at 0 or 1 is set
            // by the server, not by this declaration.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
            [DispId(0)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSorts Count property.
        /// </summary>
        /// <value>
        /// Type is int
        /// </value>
        [DispId(1010)]
        int Count
        {
            // Count has no setter, so the collection size changes only through the server.
            [DispId(1010)]
            get;
        }
    }

    /// <summary>
    /// SCRSpecifiedGroupOptions Interface
    /// </summary>
    [ComImport()]
    [Guid("FD51A740-3F89-11D3-A682-000000000000")]
    public interface ISCRSpecifiedGroupOptions : CrystalDecisions.ReportAppServer.DataDefModel.ISCRGroupOptions
    {
        /// <summary>
        /// Sets or returns the value of the SCRSpecifiedGroupOptions SpecifiedValueFilters property.
        /// </summary>
        /// <value>
        /// Type is Filters
        /// </value>
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Filters SpecifiedValueFilters
        {
            // SpecifiedValueFilters returns the server's live Filters collection through a
            // wrapper, so changes to it act on the report definition.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(22)]
            get;
            [DispId(22)]
            set;
        }
    }
    
    /// <summary>
    /// The vtable layout of a dual interface follows member declaration order, so Count must stay
    /// ahead of the indexer. Reordering would call the wrong slot.
    /// </summary>
    [ComImport()]
    [Guid("ED338191-7EA3-11D4-9E22-00902741EE80")]
    public interface ISCRStrings : System.Collections.IEnumerable
    {
        /// <summary>
        /// This Count uses DispId 1. ISCRSorts uses 1010 for the same role, so the ids cannot be
        /// copied between collections.
        /// </summary>
        [DispId(1)]
        int Count
        {
            [DispId(1)]
            get;
        }

        /// <summary>
        /// DispId 0 is the COM default member. IndexerName keeps the .NET name "Item" so late-bound
        /// and early-bound callers see the same member.
        /// </summary>
        [DispId(0)]
        [IndexerName("Item")]
        [return: MarshalAs(UnmanagedType.BStr)]
        string this[[In()] int Index]
        {
            // The returned BSTR is converted to a managed string by the marshaller. A null BSTR
            // comes back as null.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            get;
            [DispId(0)]
            set;
        }
    }

    /// <summary>
    /// SCRSummaryField Interface
    /// </summary>
    [ComImport()]
    [Guid("FD51A742-3F89-11D3-A682-000000000000")]
    public interface ISCRSummaryField : CrystalDecisions.ReportAppServer.DataDefModel.ISCRField
    {
        /// <summary>
        /// Sets or returns the value of the SCRSummaryField SummarizedField property.
        /// </summary>
        /// <value>
        /// Type is SCRField
        /// </value>
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.ISCRField SummarizedField
        {
            // SummarizedField may itself be any ISCRField, including another summary field, so a
            // translation walking it must expect nesting.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(101)]
            get;
            [DispId(101)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSummaryField Operation property.
        /// </summary>
        /// <value>
        /// Type is CrSummaryOperationEnum
        /// </value>
        [DispId(102)]
        CrystalDecisions.ReportAppServer.DataDefModel.CrSummaryOperationEnum Operation
        {
            [DispId(102)]
            get;
            [DispId(102)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSummaryField SecondGroup property.
        /// </summary>
        /// <value>
        /// Type is Group
        /// </value>
        [DispId(103)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Group SecondGroup
        {
            // SecondGroup is an interface reference and can be null when the summary does not
            // refer to a second group.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(103)]
            get;
            [DispId(103)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSummaryField OperationParameter property.
        /// </summary>
        /// <value>
        /// Type is int
        /// </value>
        [DispId(104)]
        int OperationParameter
        {
            // OperationParameter is a plain int whose meaning depends on Operation. It is read
            // alongside Operation, not on its own.
            [DispId(104)]
            get;
            [DispId(104)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRSummaryField IsPercentageSummary property.
        /// </summary>
        /// <value>
        /// Type is bool
        /// </value>
        [DispId(105)]
        bool IsPercentageSummary
        {
            [DispId(105)]
            get;
            [DispId(105)]
            set;
        }
    }

    /// <summary>
    /// SCRSummaryInfo Interface
    /// </summary>
    [ComImport()]
    [Guid("FD51A744-3F89-11D3-A682-000000000000")]
    public interface ISCRSummaryInfo
    {
        /// <summary>
        /// Sets or returns the value of the SCRSummaryInfo Title property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Title
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }
    }
    
    /// <summary>
    /// SCRTable Interface
    /// </summary>
    [ComImport()]
    [Guid("FD51A71F-3F89-11D3-A682-000000000000")]
    public interface ISCRTable
    {
        /// <summary>
        /// Sets or returns the value of the SCRTable DataFields property.
        /// </summary>
        /// <value>
        /// Type is Fields
        /// </value>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Fields DataFields
        {
            // DataFields returns the server's collection wrapper, not a snapshot.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTable Name property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            get;
            [DispId(2)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTable ConnectionInfo property.
        /// </summary>
        /// <value>
        /// Type is ConnectionInfo
        /// </value>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.ConnectionInfo ConnectionInfo
        {
            // ConnectionInfo is a live server object. Assigning through the setter replaces the
            // table's connection on the server.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(4)]
            get;
            [DispId(4)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTable Alias property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Alias
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(5)]
            get;
            [DispId(5)]
            set;
        }
    }

    /// <summary>
    /// SCRTableLink Interface
    /// </summary>
    [ComImport()]
    [Guid("FD51A723-3F89-11D3-A682-000000000000")]
    public interface ISCRTableLink
    {
        /// <summary>
        /// Sets or returns the value of the SCRTableLink SourceTableAlias property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SourceTableAlias
        {
            // Links identify tables by alias, not Name, so two tables that share a name must be
            // told apart by ISCRTable.Alias.
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTableLink TargetTableAlias property.
        /// </summary>
        /// <value>
        /// Type is string
        /// </value>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TargetTableAlias
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(2)]
            get;
            [DispId(2)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTableLink SourceFieldNames property.
        /// </summary>
        /// <value>
        /// Type is Strings
        /// </value>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Strings SourceFieldNames
        {
            // Source and target field names are separate collections, matched by position. A
            // translation should read the same index from both.
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(3)]
            get;
            [DispId(3)]
            set;
        }

        /// <summary>
        /// Sets or returns the value of the SCRTableLink TargetFieldNames property.
        /// </summary>
        /// <value>
        /// Type is Strings
        /// </value>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CrystalDecisions.ReportAppServer.DataDefModel.Strings TargetFieldNames
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(4)]
            get;
            [DispId(4)]
            set;
        }
        
        /// <summary>
        /// Sets or returns the value of the SCRTableLink JoinType property.
        /// </summary>
        /// <value>
        /// Type is CrTableJoinTypeEnum
        /// </value>
        [DispId(5)]
        CrystalDecisions.ReportAppServer.DataDefModel.CrTableJoinTypeEnum JoinType
        {
            // JoinType is marshalled as a 32-bit integer, so unnamed CrTableJoinTypeEnum values
            // pass through unchanged.
            [DispId(5)]
            get;
            [DispId(5)]
            set;
        }
    }
    
    /// <summary>
    /// SCRValue Interface
    /// </summary>
    [ComImport()]
    [Guid("C64E46EA-405D-11D3-9169-00902741EE7C")]
    public interface ISCRValue
    {
        /// <summary>
        /// ComputeText method of the SCRValue.
        /// </summary>
        /// <returns>
        /// Type string
        /// </returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1)]
        string ComputeText();
    }
}
