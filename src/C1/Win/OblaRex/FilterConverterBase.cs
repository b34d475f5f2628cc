/*
 * Turns a report filter object into one expression string by walking its items in order. Operator
 * items add their operator text. Field-range items become a comparison built from a per-operation
 * format string, the field's expression and its values. The base class owns the walk and the value
 * handling, while two subclasses supply the text pieces: one emits plain comparison text, the
 * other emits quoted literals and value expressions joined by &. A filter with no items falls back
 * to its free-editing text, and all field and value texts pass through the shared import context
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace C1.Win.OblaRex
{
    /// <summary>
    /// Subclasses decide only the text of each piece; the order of pieces and which items are
    /// skipped are fixed here.
    /// </summary>
    internal abstract class FilterConverterBase
    {
        public FilterConverterBase(ImportContext context)
        {
            _context = context;
        }

        private ImportContext _context;

        /// <summary>
        /// Builds the result in one StringBuilder: BeforeConvert runs once, then each item appends
        /// in the filter's own order, so operator and comparison pieces interleave exactly as they
        /// appear in the filter.
        /// </summary>
        public string GetFilterExpression(ISCRFilter filter)
        {
            // With no items, the free text is returned after FixFieldRef and BeforeConvert is not
            // called, so a subclass prefix does not apply on this path.
            if (filter.FilterItems.Count == 0)
                return _context.FixFieldRef(filter.FreeEditingText);

            var expressionBuilder = new StringBuilder();
            BeforeConvert(expressionBuilder);
            foreach (ISCRFilterItem filterItem in filter.FilterItems)
            {
                // Items that are neither operator items nor field-range items add nothing to the
                // output.
                var operatorFilterItem = filterItem as ISCROperatorFilterItem;
                if (operatorFilterItem != null)
                {
                    GetOperatorFilterExpression(expressionBuilder, operatorFilterItem);
                    continue;
                } 
                var fieldRangeFilterItem = filterItem as ISCRFieldRangeFilterItem;
                if (fieldRangeFilterItem != null)
                    GetFieldRangeFilterExpression(expressionBuilder, fieldRangeFilterItem);
            }
            return expressionBuilder.ToString();
        }

        /// <summary>
        /// AppendFilterExpression adds one finished comparison and is the only route by which
        /// field-range output reaches the builder, unsupported operations included.
        /// </summary>
        protected abstract void AppendFilterExpression(StringBuilder expressionBuilder, string filterExpression);
        protected abstract void BeforeConvert(StringBuilder expressionBuilder);
        protected abstract void GetOperatorFilterExpression(StringBuilder expressionBuilder, ISCROperatorFilterItem operatorFilterItem);
        /// <summary>
        /// The format string receives {0} for the field expression, {1} for the first value or the
        /// comma-joined value list, and {2} for the second value on range operations.
        /// </summary>
        protected abstract string GetRangeFormatString(ISCRFieldRangeFilterItem filterItem);
        /// <summary>
        /// These value wrappers run on every value of a string or date/time field before
        /// formatting; other field types use the value text unchanged.
        /// </summary>
        protected abstract string GetStringFieldRangeValueExpression(string rangeValueExpression);
        protected abstract string GetDateTimeFieldRangeValueExpression(string rangeValueExpression);
        /// <summary>
        /// Any-value, formula and the two N-range operations get no format string; the item's own
        /// computed text is used instead.
        /// </summary>
        private static bool IsOperatorSupported(CrSelectionOperationEnum crSelectionOperation)
        {
            switch (crSelectionOperation)
            {
                case CrSelectionOperationEnum.crSelectionOperationAnyValue:
                case CrSelectionOperationEnum.crSelectionOperationFormula:
                case CrSelectionOperationEnum.crSelectionOperationNotOneOfNRanges:
                case CrSelectionOperationEnum.crSelectionOperationOneOfNRanges:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// These four operations take a low and a high value, and every format string returned for
        /// them uses {2}.
        /// </summary>
        private static bool IsOperatorInRange(CrSelectionOperationEnum crSelectionOperation)
        {
            return crSelectionOperation == CrSelectionOperationEnum.crSelectionOperationInPeriod ||
                   crSelectionOperation == CrSelectionOperationEnum.crSelectionOperationInRange ||
                   crSelectionOperation == CrSelectionOperationEnum.crSelectionOperationNotInPeriod ||
                   crSelectionOperation == CrSelectionOperationEnum.crSelectionOperationNotInRange;
        }

        private void GetFieldRangeFilterExpression(StringBuilder expressionBuilder, ISCRFieldRangeFilterItem fieldRangeFilterItem)
        {
            // Unsupported operations skip field and value handling entirely: the item's
            // ComputeText passes through GetExpression and is appended as it is.
            if (!IsOperatorSupported(fieldRangeFilterItem.Operation))
            {
                AppendFilterExpression(expressionBuilder, _context.GetExpression(fieldRangeFilterItem.ComputeText()));
                return;
            }

            var rangeField = fieldRangeFilterItem.RangeField;
            var formatString = GetRangeFormatString(fieldRangeFilterItem);
            var fieldExpression = _context.GetExpression(rangeField.FormulaForm);
            var fieldType = rangeField.Type;
            // Date, date-time and time fields all share the date/time wrapper; only these and
            // string fields get their values wrapped.
            var isStringField = fieldType == CrFieldValueTypeEnum.crFieldValueTypeStringField;
            var isDateTimeField =  fieldType == CrFieldValueTypeEnum.crFieldValueTypeDateField
                                || fieldType == CrFieldValueTypeEnum.crFieldValueTypeDateTimeField
                                || fieldType == CrFieldValueTypeEnum.crFieldValueTypeTimeField;


            var rangeValueExpressions = new List<string>();
            var filterExpression = "";
            // A null Values collection leaves the list empty instead of failing.
            if (fieldRangeFilterItem.Values != null)
            {
                foreach (ISCRValue itemValue in fieldRangeFilterItem.Values)
                {
                    var rangeValueExpression = _context.GetExpression(itemValue.ComputeText());
                    if (isStringField)
                        rangeValueExpression = GetStringFieldRangeValueExpression(rangeValueExpression);
                    else if (isDateTimeField)
                        rangeValueExpression = GetDateTimeFieldRangeValueExpression(rangeValueExpression);

                    rangeValueExpressions.Add(rangeValueExpression);
                }
            }

            if (IsOperatorInRange(fieldRangeFilterItem.Operation))
            {
                // A range operation with fewer than two values appends nothing for this item; with
                // more than two, values after the second are ignored.
                if(rangeValueExpressions.Count < 2)
                    return;

                // Example with the plain converter, inclusive InRange, field text F and values 1
                // and 9: "{0} >= {1} AND {0} <= {2}" gives "F >= 1 AND F <= 9".
                filterExpression = string.Format(formatString, fieldExpression, rangeValueExpressions[0],
                    rangeValueExpressions[1]);
            }
            else
            {
                // For list operations such as OneOf on a string field, values a and b become 'a'
                // and 'b', join to "'a', 'b'" and give "F in ['a', 'b']". Formats without {1},
                // such as IsNull, ignore the values, and an empty list puts an empty string in
                // place of {1}.
                var valueListExpression = string.Join(", ", rangeValueExpressions);
                filterExpression = string.Format(formatString, fieldExpression, valueListExpression);
            }

            AppendFilterExpression(expressionBuilder, filterExpression);

        }
    }

    /// <summary>
    /// Produces an expression whose pieces are string literals and value expressions joined by
    /// &amp;, instead of the comparison text itself.
    /// </summary>
    internal class SubreportFilterConverter : FilterConverterBase
    {
        public SubreportFilterConverter(ImportContext context) : base(context)
        {
        }

        protected override void BeforeConvert(StringBuilder expressionBuilder)
        {
            // Starts with an empty string literal so that every later piece, each of which begins
            // with an &, has a left operand.
            expressionBuilder.Append("\"\"");
        }

        protected override void GetOperatorFilterExpression(StringBuilder expressionBuilder, ISCROperatorFilterItem operatorFilterItem)
        {
            // The operator is wrapped in a quoted literal with a space on each side, so AND
            // becomes & " AND ".
            expressionBuilder.Append(" & \" ");
            expressionBuilder.Append(operatorFilterItem.Operator);
            expressionBuilder.Append(" \" ");
        }

        protected override void AppendFilterExpression(StringBuilder expressionBuilder, string filterExpression)
        {
            expressionBuilder.Append(" & ");
            expressionBuilder.Append(filterExpression);
        }

        /// <summary>
        /// Covers the same operations and inclusive handling as the plain converter, but the field
        /// text and operators sit inside string literals while the values stay outside them, joined
        /// with &amp;. Example: inclusive LessThan with field F and value v gives "F &lt;= " &amp;
        /// v.
        /// </summary>
        protected override string GetRangeFormatString(ISCRFieldRangeFilterItem filterItem)
        {
            var inclusive = filterItem.Inclusive;
            switch (filterItem.Operation)
            {
                case CrSelectionOperationEnum.crSelectionOperationEqual:
                    return "\"{0} = \" & {1} ";
                case CrSelectionOperationEnum.crSelectionOperationNotEqual:
                    return "\"{0} <> \" & {1}";
                case CrSelectionOperationEnum.crSelectionOperationLessThan:
                    return inclusive ? "\"{0} <= \" & {1}" : "\"{0} < \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationGreaterThan:
                    return inclusive ? "\"{0} >= \" & {1}" : "\"{0} > \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotGreaterThan:
                    return "\"{0} <= \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotLessThan:
                    return "\"{0} >= \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationInRange:
                    return inclusive ? "\"{0} >= \" & {1} & \" AND {0} <= \" & {2}" : "\"{0} > \" & {1} & \" AND {0} < \" & {2}";

                case CrSelectionOperationEnum.crSelectionOperationNotInRange:
                    return inclusive ? "\"{0}<= \" & {1} & \" OR {0} >= \" & {2}" : "\"{0} < \" & {1} & \" OR {0} > \" & {2}";

                case CrSelectionOperationEnum.crSelectionOperationOneOf:
                    return "\"{0} \" in [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotOneOf:
                    return "NOT (\"{0} \" in [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationInPeriod:
                    return inclusive ? "\"{0} >= \" & {1} & \" AND {0} <= \" & {2}" : "\"{0} > \" & {1} & \" AND {0} < \" & {2}";

                case CrSelectionOperationEnum.crSelectionOperationNotInPeriod:
                    return inclusive ? "\"{0} <= \" & {1} & \" OR {0} >= \" & {2}" : "\"{0} < \" & {1} & \" OR {0} > \" & {2}";

                case CrSelectionOperationEnum.crSelectionOperationIsTrue:
                    return "\"{0} = TRUE\"";

                case CrSelectionOperationEnum.crSelectionOperationIsFalse:
                    return "\"{0} = FALSE\"";

                case CrSelectionOperationEnum.crSelectionOperationLike:
                    return "\"{0} LIKE \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotLike:
                    return "\"NOT ({0} LIKE \" & {1} & \")\"";

                case CrSelectionOperationEnum.crSelectionOperationLikeOneOf:
                    return "\"{0} \" LIKE [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotLikeOneOf:
                    return "NOT (\"{0} \" LIKE [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationStartWith:
                    return "\"{0} STARTSWITH \" & {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotStartWith:
                    return "\"NOT ({0} STARTSWITH \" & {1} & \")\"";

                case CrSelectionOperationEnum.crSelectionOperationStartWithOneOf:
                    return "\"{0} \" STARTSWITH [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotStartWithOneOf:
                    return "NOT(\"{0} \" STARTSWITH [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationIsNull:
                    return "\"{0} is Nothing\"";

                case CrSelectionOperationEnum.crSelectionOperationIsNotNull:
                    return "\"NOT ({0} is Nothing)\"";


                // Operations not listed keep only the field expression and drop every value.
                default:
                    return "{0}";

            }
        }

        protected override string GetStringFieldRangeValueExpression(string rangeValueExpression)
        {
            // String values get single quotes added as literals around the value expression, so v
            // becomes "'" & v & "'".
            return "\"'\" & " + rangeValueExpression + " & \"'\"";
        }

        protected override string GetDateTimeFieldRangeValueExpression(string rangeValueExpression)
        {
            // Date/time values are wrapped in # marks the same way, so v becomes "#" & v & "#".
            return "\"#\" & " + rangeValueExpression + " & \"#\"";
        }
    }

    /// <summary>
    /// Emits the comparison text directly, with no prefix and no &amp; joins.
    /// </summary>
    internal class CommonFilterConverter : FilterConverterBase
    {
        public CommonFilterConverter(ImportContext context) : base(context)
        {
        }

        /// <summary>
        /// Nothing is added before the first item.
        /// </summary>
        protected override void BeforeConvert(StringBuilder expressionBuilder)
        {
        }

        protected override void GetOperatorFilterExpression(StringBuilder expressionBuilder, ISCROperatorFilterItem operatorFilterItem)
        {
            // Operators are separated from neighbouring comparisons by one space on each side.
            expressionBuilder.Append(' ').Append(operatorFilterItem.Operator).Append(' ');
        }

        protected override void AppendFilterExpression(StringBuilder expressionBuilder, string filterExpression)
        {
            expressionBuilder.Append(filterExpression);
        }

        /// <summary>
        /// NotGreaterThan and NotLessThan map to &lt;= and &gt;= whatever Inclusive says, while
        /// LessThan, GreaterThan and the range operations switch on it.
        /// </summary>
        protected override string GetRangeFormatString(ISCRFieldRangeFilterItem filterItem)
        {
            var inclusive = filterItem.Inclusive;
            switch (filterItem.Operation)
            {
                case CrSelectionOperationEnum.crSelectionOperationEqual:
                    return "{0} = {1} ";
                case CrSelectionOperationEnum.crSelectionOperationNotEqual:
                    return "{0} <> {1}";
                case CrSelectionOperationEnum.crSelectionOperationLessThan:
                    return inclusive ? "{0} <= {1}" : "{0} < {1}";

                case CrSelectionOperationEnum.crSelectionOperationGreaterThan:
                    return inclusive ? "{0} >= {1}" : "{0} > {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotGreaterThan:
                    return "{0} <= {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotLessThan:
                    return "{0} >= {1}";

                case CrSelectionOperationEnum.crSelectionOperationInRange:
                    return inclusive ? "{0} >= {1} AND {0} <= {2}" : "{0} > {1} AND {0} < {2}";

                case CrSelectionOperationEnum.crSelectionOperationNotInRange:
                    return inclusive ? "{0}<= {1} OR {0} >= {2}" : "{0} < {1} OR {0} > {2}";

                case CrSelectionOperationEnum.crSelectionOperationOneOf:
                    return "{0} in [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotOneOf:
                    return "NOT ({0} in [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationInPeriod:
                    return inclusive ? "{0} >= {1} AND {0} <= {2}" : "{0} > {1} AND {0} < {2}";

                case CrSelectionOperationEnum.crSelectionOperationNotInPeriod:
                    return inclusive ? "{0} <= {1} OR {0} >= {2}" : "{0} < {1} OR {0} > {2}";

                case CrSelectionOperationEnum.crSelectionOperationIsTrue:
                    return "{0} = TRUE";

                case CrSelectionOperationEnum.crSelectionOperationIsFalse:
                    return "{0} = FALSE";

                case CrSelectionOperationEnum.crSelectionOperationLike:
                    return "{0} LIKE {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotLike:
                    return "NOT ({0} LIKE {1})";

                case CrSelectionOperationEnum.crSelectionOperationLikeOneOf:
                    return "{0} LIKE [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotLikeOneOf:
                    return "NOT ({0} LIKE [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationStartWith:
                    return "{0} STARTSWITH {1}";

                case CrSelectionOperationEnum.crSelectionOperationNotStartWith:
                    return "NOT ({0} STARTSWITH {1})";

                case CrSelectionOperationEnum.crSelectionOperationStartWithOneOf:
                    return "{0} STARTSWITH [{1}]";

                case CrSelectionOperationEnum.crSelectionOperationNotStartWithOneOf:
                    return "NOT({0} STARTSWITH [{1}])";

                case CrSelectionOperationEnum.crSelectionOperationIsNull:
                    return "{0} is Nothing";

                case CrSelectionOperationEnum.crSelectionOperationIsNotNull:
                    return "NOT ({0} is Nothing)";


                default:
                    // Operations not listed keep only the field expression, as in the other
                    // converter.
                    return "{0}";

            }
        }

        protected override string GetStringFieldRangeValueExpression(string rangeValueExpression)
        {
            // String values are enclosed in single quotes exactly as given.
            return "'"+ rangeValueExpression + "'";
        }

        protected override string GetDateTimeFieldRangeValueExpression(string rangeValueExpression)
        {
            // Date/time values are enclosed in # marks, so v becomes #v#.
            return "#" + rangeValueExpression + "#";
        }
    }
}
