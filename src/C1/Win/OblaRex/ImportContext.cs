using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using C1.Win.FlexReport;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace C1.Win.OblaRex
{
    /// <summary>
    /// What the converters share while one report, the main report or a subreport, is imported:
    /// the filter that collects the results, the report's RAS parts, the state that one converter
    /// leaves for another, and the translation of Crystal formulas into report expressions.
    /// </summary>
    internal abstract class ImportContext
    {
        private static readonly Regex FieldReference = new Regex(@"\{[^{}]*\}");

        protected ImportContext(CrystalFilter filter, string reportName, short printJob)
        {
            Filter = filter;
            ReportName = reportName;
            PrintJob = printJob;
        }

        public CrystalFilter Filter { get; private set; }

        public string ReportName { get; private set; }

        /// <summary>The print engine's job for this report; 0 or less when none is open.</summary>
        public short PrintJob { get; private set; }

        public abstract ISCDReportClientDocument CrDocument { get; }
        public abstract ISCRSummaryInfo CrSummaryInfo { get; }
        public abstract ISCRDatabase CrDatabase { get; }
        public abstract ISCRDataDefinition CrDataDef { get; }
        public abstract ISCRReportDefinition CrReportDef { get; }
        public abstract bool IsSubReport { get; }
        public abstract int MajorVersion { get; }
        public abstract ReportDocument ReportDocument { get; }

        protected abstract ISCRField FindFieldByFormula(string formula);

        /// <summary>True when the record source names its columns Alias_Field, which it does for more than one table.</summary>
        public bool IsFieldWithTablePrefix { get; set; }

        /// <summary>Condition field name to the call of the group-name function of its specified grouping.</summary>
        public Dictionary<string, string> SpecifiedGroupName { get; } = new Dictionary<string, string>();

        /// <summary>Expression text to the legacy fields that show it as a percent of its sum.</summary>
        public Dictionary<string, List<Field>> PercentOfSumFields { get; } = new Dictionary<string, List<Field>>();

        /// <summary>The boxes that span sections, each once.</summary>
        public List<ISCRBoxObject> CrossSectionObjects { get; } = new List<ISCRBoxObject>();

        /// <summary>A warning about the data source, or, when message is null, that it must be set by hand.</summary>
        public void AddWarningWhenImportDataSource(string message)
        {
            Filter.Messages.Add(ImportMessageType.Warning, message ?? string.Format(
                "The data source of report \"{0}\" could not be imported. Set its connection string and record source by hand.", ReportName));
        }

        public void AddWarningRASVersion(Exception exception)
        {
            Filter.Messages.Add(ImportMessageType.Warning, string.Format(
                "{0} RAS version in use: {1}, file version {2}; file version {3} or later is supported.",
                exception.Message, Utils.RASVersion, Utils.RASFileVersion, Utils.MinSupportedRASFileVersion));
        }

        /// <summary>
        /// The Crystal formula as a report expression: a special field, a single field reference,
        /// an aggregate or a group name are translated whole; any other formula keeps its text with
        /// each field reference translated.
        /// </summary>
        public string GetExpression(string formula)
        {
            if (formula == null)
            {
                return "";
            }

            // Only a single reference in braces loses what follows a comma in them, as in {Customer.Name,Trim}.
            bool singleReference = formula.StartsWith("{") && formula.IndexOf('}') == formula.Length - 1;
            if (singleReference)
            {
                formula = Utils.GetFieldFormula(formula);
            }

            string expression;
            if (Utils.TryConvertSpecialVar(formula, out expression))
            {
                return expression;
            }

            if (singleReference)
            {
                return GetFieldExpression(formula);
            }

            if (Utils.TryConvertAggregate(this, formula, out expression))
            {
                return expression;
            }

            if (formula.StartsWith("GroupName"))
            {
                Match groupField = FieldReference.Match(formula);
                if (groupField.Success)
                {
                    return GetExpression(groupField.Value);
                }
            }

            return FixFieldRef(formula);
        }

        /// <summary>The expression of one reference in braces: {?Parameter}, {@Formula}, {#RunningTotal} or {Table.Field}.</summary>
        private string GetFieldExpression(string formula)
        {
            ISCRField field = FindFieldByFormula(formula);
            string groupNameFunction;
            if (field != null && SpecifiedGroupName.TryGetValue(field.Name, out groupNameFunction))
            {
                return groupNameFunction;
            }

            string name = formula.Substring(1, formula.Length - 2);
            switch (name.Length > 0 ? name[0] : ' ')
            {
                case '?':
                    return "[" + name.Substring(1) + "]";
                case '@':
                    var formulaField = field as ISCRFormulaField;
                    return formulaField != null ? FixFieldRef(formulaField.Text) : "[" + name.Substring(1) + "]";
                case '#':
                    // The running total's legacy field adds up the expression of the field it sums.
                    var runningTotal = field as ISCRRunningTotalField;
                    return runningTotal != null ? GetExpression(runningTotal.SummarizedField.FormulaForm) : "[" + name.Substring(1) + "]";
            }

            int dot = name.IndexOf('.');
            if (dot < 0)
            {
                return "[" + name + "]";
            }
            // With more than one table the record source names its columns Alias_Field.
            return IsFieldWithTablePrefix ? "[" + name.Substring(0, dot) + "_" + name.Substring(dot + 1) + "]" : "[" + name.Substring(dot + 1) + "]";
        }

        /// <summary>The text with each field reference in braces replaced by its expression, e.g. {Customer.Country} = 'USA' gives [Country] = 'USA'.</summary>
        public string FixFieldRef(string text)
        {
            if (text == null)
            {
                return "";
            }
            return FieldReference.Replace(text, reference => GetExpression(reference.Value));
        }

        /// <summary>The value type of a special field, else of the field that the formula names, else unknown.</summary>
        public CrFieldValueTypeEnum GetExpressionValueType(string formula)
        {
            formula = Utils.GetFieldFormula(formula);

            CrFieldValueTypeEnum valueType;
            if (Utils.TryGetSpecialVarValueType(formula, out valueType))
            {
                return valueType;
            }

            ISCRField field = FindFieldByFormula(formula);
            return field != null ? field.Type : CrFieldValueTypeEnum.crFieldValueTypeUnknownField;
        }
    }

    internal partial class MainReportImportContext
    {
        private readonly ReportDocument _report;
        private readonly ISCDReportClientDocument _crDocument;
        private readonly int _majorVersion;
    }

    internal partial class SubReportImportContext
    {
        private readonly ImportContext _parentContext;
        private readonly ReportDocument _subReport;
        private readonly ISCRSubreportClientDocument _crSubDocument;
    }
}
