// Stand-in for Crystal's RAS assembly CrystalDecisions.ReportAppServer.DataDefModel: the
// interfaces, enums and classes of the data definition (fields, tables and links, groups, sorts,
// filters, parameters) that the library uses and its copied declarations lack. The classes are
// plain objects that a stand-in report file (XAML) fills; they hold data and compute only what a
// caller asks of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:crystal-ras-stand-in", "CrystalDecisions.ReportAppServer.DataDefModel")]
[assembly: XmlnsDefinition("urn:crystal-ras-stand-in", "CrystalDecisions.ReportAppServer.CommonObjectModel")]

namespace CrystalDecisions.ReportAppServer.CommonObjectModel
{
    /// <summary>Bytes held by the report, such as a picture's.</summary>
    public interface ByteArray
    {
        byte[] ByteArray { get; }
    }

    /// <summary>The class behind <see cref="ByteArray"/>; a report file writes the bytes as base64.</summary>
    public class ByteArrayClass : ByteArray
    {
        public byte[] ByteArray { get; set; }

        public string Base64
        {
            get { return ByteArray == null ? null : Convert.ToBase64String(ByteArray); }
            set { ByteArray = value == null ? null : Convert.FromBase64String(value); }
        }
    }
}

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public enum CrFieldValueTypeEnum
    {
        crFieldValueTypeUnknownField = 0,
        crFieldValueTypeInt8sField,
        crFieldValueTypeInt8uField,
        crFieldValueTypeInt16sField,
        crFieldValueTypeInt16uField,
        crFieldValueTypeInt32sField,
        crFieldValueTypeInt32uField,
        crFieldValueTypeNumberField,
        crFieldValueTypeCurrencyField,
        crFieldValueTypeBooleanField,
        crFieldValueTypeDateField,
        crFieldValueTypeTimeField,
        crFieldValueTypeStringField,
        crFieldValueTypePersistentMemoField,
        crFieldValueTypeBlobField,
        crFieldValueTypeDateTimeField,
        crFieldValueTypeBitmapField,
        crFieldValueTypeIconField,
        crFieldValueTypePictureField,
        crFieldValueTypeOleField,
        crFieldValueTypeChartField,
    }

    public interface ISCRFilterItem
    {
        string ComputeText();
    }

    public interface ISCRGroupOptions
    {
    }

    public interface ISCRParameterFieldValue : ISCRValue
    {
    }

    public interface ISCRParameterFields : ISCRFields
    {
    }

    public interface ISCRFormulaField : ISCRField
    {
        string Text { get; }
    }

    public interface ISCRRunningTotalField : ISCRField
    {
        ISCRField SummarizedField { get; }
    }

    /// <summary>
    /// What every kind of field holds. The formula form, e.g. {Customer.Name} or {?Country}, is how
    /// formulas refer to the field; each kind builds it from its name.
    /// </summary>
    public abstract class DataDefField : ISCRField
    {
        public string Name { get; set; }
        public CrFieldValueTypeEnum Type { get; set; }
        public int UseCount { get; set; }
        public abstract CrFieldKindEnum Kind { get; }
        public virtual string FormulaForm { get; set; }

        /// <summary>The long name is the formula form without its braces, e.g. Customer.Name.</summary>
        public string this[CeLocale locale = CeLocale.ceLocaleUserDefault]
        {
            get { return FormulaForm == null ? Name : FormulaForm.Trim('{', '}'); }
        }
    }

    /// <summary>A column of a database table; TableAlias names its table.</summary>
    public class DBField : DataDefField
    {
        public string TableAlias { get; set; }
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindDBField; } }
        public override string FormulaForm { get { return "{" + TableAlias + "." + Name + "}"; } }
    }

    public class FormulaField : DataDefField, ISCRFormulaField
    {
        public string Text { get; set; }
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindFormulaField; } }
        public override string FormulaForm { get { return "{@" + Name + "}"; } }
    }

    public class ParameterField : DataDefField, ISCRParameterField
    {
        public string Description { get; set; }
        public Values DefaultValues { get; set; } = new Values();
        public bool AllowMultiValue { get; set; }
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindParameterField; } }
        public override string FormulaForm { get { return "{?" + Name + "}"; } }
    }

    public class RunningTotalField : DataDefField, ISCRRunningTotalField
    {
        public ISCRField SummarizedField { get; set; }
        public CrSummaryOperationEnum Operation { get; set; }
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindRunningTotalField; } }
        public override string FormulaForm { get { return "{#" + Name + "}"; } }
    }

    /// <summary>A summary; its formula form, e.g. Sum ({Orders.Amount}, {Customer.Region}), is written in the file.</summary>
    public class SummaryField : DataDefField, ISCRSummaryField
    {
        public ISCRField SummarizedField { get; set; }
        public CrSummaryOperationEnum Operation { get; set; }
        public Group SecondGroup { get; set; }
        public int OperationParameter { get; set; }
        public bool IsPercentageSummary { get; set; }
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindSummaryField; } }
    }

    /// <summary>A group's name; its formula form, e.g. GroupName ({Customer.Region}), is written in the file.</summary>
    public class GroupNameField : DataDefField
    {
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindGroupNameField; } }
    }

    /// <summary>A special field such as PageNumber or PrintDate; its name is its formula form.</summary>
    public class SpecialField : DataDefField
    {
        public override CrFieldKindEnum Kind { get { return CrFieldKindEnum.crFieldKindSpecialField; } }
        public override string FormulaForm { get { return Name; } }
    }

    public class Fields : List<ISCRField>, ISCRParameterFields
    {
        IEnumerator ISCRFields.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The index of the field with that name, or -1; only names are held, so every display name type compares the name.</summary>
        public int Find(string FieldName, CrFieldDisplayNameTypeEnum DisplayNameType, CeLocale Locale = CeLocale.ceLocaleUserDefault)
        {
            return FindIndex(field => field.Name == FieldName);
        }
    }

    /// <summary>A value of a filter or a parameter.</summary>
    public class ConstantValue : ISCRValue
    {
        public object Value { get; set; }

        public string ComputeText()
        {
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public class ParameterFieldDiscreteValue : ConstantValue, ISCRParameterFieldDiscreteValue
    {
        public string Description { get; set; }
    }

    public class Values : List<ISCRValue>
    {
    }

    public class OperatorFilterItem : ISCROperatorFilterItem
    {
        public string Operator { get; set; }

        public string ComputeText()
        {
            return " " + Operator + " ";
        }
    }

    public class FieldRangeFilterItem : ISCRFieldRangeFilterItem
    {
        public ISCRField RangeField { get; set; }
        public bool Inclusive { get; set; }
        public CrSelectionOperationEnum Operation { get; set; }
        public Values Values { get; set; } = new Values();

        /// <summary>
        /// The item as formula text: a formula item is its own text, the others read as the field,
        /// the operation and the values, e.g. {Customer.Country} = USA.
        /// </summary>
        public string ComputeText()
        {
            var values = Values.Select(value => value.ComputeText()).ToList();
            switch (Operation)
            {
                case CrSelectionOperationEnum.crSelectionOperationFormula:
                    return string.Join(" ", values);
                case CrSelectionOperationEnum.crSelectionOperationEqual:
                    return RangeField.FormulaForm + " = " + string.Join(", ", values);
                default:
                    return RangeField.FormulaForm + " " + Operation.ToString().Substring("crSelectionOperation".Length) + " " + string.Join(", ", values);
            }
        }
    }

    public class FilterItems : List<ISCRFilterItem>
    {
    }

    public class Filter : ISCRFilter
    {
        public string Name { get; set; }
        public FilterItems FilterItems { get; set; } = new FilterItems();
        public string FreeEditingText { get; set; }

        /// <summary>The free-form text when there are no items, else the items' text in order.</summary>
        public string ComputeText()
        {
            return FilterItems.Count == 0 ? FreeEditingText : string.Concat(FilterItems.Select(item => item.ComputeText()));
        }
    }

    public class Filters : List<ISCRFilter>
    {
    }

    public class SpecifiedGroupOptions : ISCRSpecifiedGroupOptions
    {
        public Filters SpecifiedValueFilters { get; set; } = new Filters();
    }

    public class Group : ISCRGroup
    {
        public ISCRField ConditionField { get; set; }
        public ISCRGroupOptions Options { get; set; }
    }

    public class Groups : List<ISCRGroup>
    {
    }

    public class Sort : ISCRSort
    {
        public ISCRField SortField { get; set; }
        public CrSortDirectionEnum Direction { get; set; }
    }

    public class Sorts : List<ISCRSort>, ISCRSorts
    {
    }

    public class PropertyBag : Dictionary<string, object>, ISCRPropertyBag
    {
        public bool Contains(string PropertyID)
        {
            return ContainsKey(PropertyID);
        }
    }

    public class ConnectionInfo : ISCRConnectionInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public PropertyBag Attributes { get; set; } = new PropertyBag();
        public CrConnectionInfoKindEnum Kind { get; set; }
    }

    public class Table : ISCRTable
    {
        public Fields DataFields { get; set; } = new Fields();
        public string Name { get; set; }
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
        public string Alias { get; set; }
    }

    public class Tables : List<ISCRTable>
    {
        /// <summary>The table with that alias, or null.</summary>
        public ISCRTable FindTableByAlias(string alias)
        {
            return Find(table => table.Alias == alias);
        }
    }

    public class Strings : List<string>, ISCRStrings
    {
    }

    public class TableLink : ISCRTableLink
    {
        public string SourceTableAlias { get; set; }
        public string TargetTableAlias { get; set; }
        public Strings SourceFieldNames { get; set; } = new Strings();
        public Strings TargetFieldNames { get; set; } = new Strings();
        public CrTableJoinTypeEnum JoinType { get; set; }
    }

    public class TableLinks : List<ISCRTableLink>
    {
    }

    public class Database : ISCRDatabase
    {
        public Tables Tables { get; set; } = new Tables();
        public TableLinks TableLinks { get; set; } = new TableLinks();
    }

    public class SummaryInfo : ISCRSummaryInfo
    {
        public string Title { get; set; }
    }

    /// <summary>
    /// The report's data definition. Besides the collections of the interface it holds the
    /// summary, group name and special fields, so that every field a formula can name is in the
    /// file.
    /// </summary>
    public class DataDefinition : ISCRDataDefinition
    {
        public Groups Groups { get; set; } = new Groups();
        public Sorts Sorts { get; set; } = new Sorts();
        public Fields FormulaFields { get; set; } = new Fields();
        public Fields ParameterFields { get; set; } = new Fields();
        public Filter RecordFilter { get; set; } = new Filter();
        public Fields RunningTotalFields { get; set; } = new Fields();
        public Fields SummaryFields { get; set; } = new Fields();
        public Fields GroupNameFields { get; set; } = new Fields();
        public Fields SpecialFields { get; set; } = new Fields();
    }
}
