/*
 * Tests the two filter converters on Filter objects built in code. CommonFilterConverter writes a
 * FlexReport filter expression directly. SubreportFilterConverter writes a string expression that
 * concatenates quoted text with parameter references. The field type decides the literal form:
 * strings in single quotes, dates between # signs, numbers bare. The cases cover each selection
 * operation, the inclusive flag, formula and free-text filters, and ranges lacking a bound.
 */
using CrystalDecisions.ReportAppServer.DataDefModel;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// The field's Type picks the quoting of its values, so these three fields cover string,
        /// number and date.
        /// </summary>
        private static readonly DBField Country = new DBField { Name = "Country", TableAlias = "Customer", Type = CrFieldValueTypeEnum.crFieldValueTypeStringField };
        private static readonly DBField Amount = new DBField { Name = "Amount", TableAlias = "Orders", Type = CrFieldValueTypeEnum.crFieldValueTypeNumberField };
        private static readonly DBField Shipped = new DBField { Name = "Shipped", TableAlias = "Orders", Type = CrFieldValueTypeEnum.crFieldValueTypeDateField };

        /// <summary>
        /// Each value becomes a ConstantValue in the given order. Inclusive picks between &lt;= and
        /// &lt; for comparisons and ranges.
        /// </summary>
        private static FieldRangeFilterItem Item(DBField field, CrSelectionOperationEnum operation, bool inclusive, params object[] values)
        {
            var item = new FieldRangeFilterItem { RangeField = field, Operation = operation, Inclusive = inclusive };
            foreach (object value in values)
            {
                item.Values.Add(new ConstantValue { Value = value });
            }
            return item;
        }

        private static Filter Filter(params ISCRFilterItem[] items)
        {
            var filter = new Filter();
            filter.FilterItems.AddRange(items);
            return filter;
        }

        private static string Common(params ISCRFilterItem[] items)
        {
            return new CommonFilterConverter(Context()).GetFilterExpression(Filter(items));
        }

        [Fact]
        public void TheCommonConverterWritesEachOperationWithQuotedStringsAndDelimitedDates()
        {
            var and = new OperatorFilterItem { Operator = "and" };
            // An operator item is written with a space on each side, which is why two spaces come
            // before "and". OneOf lists its values as "in [1, 2]".
            Assert.Equal("[Country] = 'USA'  and [Amount] in [1, 2]", Common(
                Item(Country, CrSelectionOperationEnum.crSelectionOperationEqual, false, "USA"), and, Item(Amount, CrSelectionOperationEnum.crSelectionOperationOneOf, false, 1, 2)));
            // An inclusive range becomes a >= and <= pair joined by AND, while the exclusive
            // NotInRange below becomes < OR >.
            Assert.Equal("[Shipped] >= #1/31/2020# AND [Shipped] <= #2/29/2020#", Common(Item(Shipped, CrSelectionOperationEnum.crSelectionOperationInRange, true, "1/31/2020", "2/29/2020")));
            Assert.Equal("[Amount] < 1 OR [Amount] > 9", Common(Item(Amount, CrSelectionOperationEnum.crSelectionOperationNotInRange, false, 1, 9)));
            Assert.Equal("[Amount] <= 5", Common(Item(Amount, CrSelectionOperationEnum.crSelectionOperationLessThan, true, 5)));
            Assert.Equal("NOT ([Country] LIKE 'U*')", Common(Item(Country, CrSelectionOperationEnum.crSelectionOperationNotLike, false, "U*")));
            Assert.Equal("NOT ([Country] is Nothing)", Common(Item(Country, CrSelectionOperationEnum.crSelectionOperationIsNotNull, false)));
        }

        [Fact]
        public void TheCommonConverterPassesFormulasThroughAndDropsARangeWithoutBothBounds()
        {
            // Formula items and FreeEditingText pass through with {Table.Field} rewritten to
            // [Field].
            Assert.Equal("[Country] startswith 'U'", Common(Item(Country, CrSelectionOperationEnum.crSelectionOperationFormula, false, "{Customer.Country} startswith 'U'")));
            // An InRange item given only one value produces no expression at all.
            Assert.Equal("", Common(Item(Amount, CrSelectionOperationEnum.crSelectionOperationInRange, true, 1)));
            Assert.Equal("[Amount] > 100", new CommonFilterConverter(Context()).GetFilterExpression(new Filter { FreeEditingText = "{Orders.Amount} > 100" }));
        }

        [Fact]
        public void TheSubreportConverterBuildsTheFilterAsAStringExpression()
        {
            var converter = new SubreportFilterConverter(Context());

            // The expression starts with an empty string literal. Each parameter is concatenated
            // as [Pm-name], wrapped in "'" pieces for strings and "#" pieces for dates.
            Assert.Equal("\"\" & \"[Country] = \" & \"'\" & [Pm-Country] & \"'\"  & \" or \"  & \"[Shipped] <> \" & \"#\" & [Pm-Shipped] & \"#\"",
                converter.GetFilterExpression(Filter(Item(Country, CrSelectionOperationEnum.crSelectionOperationEqual, false, "{?Pm-Country}"), new OperatorFilterItem { Operator = "or" },
                    Item(Shipped, CrSelectionOperationEnum.crSelectionOperationNotEqual, false, "{?Pm-Shipped}"))));
            // With constant values, OneOf is appended after the quoted field as "in [1, 2]",
            // outside the string literal.
            Assert.Equal("\"\" & \"[Amount] \" in [1, 2]", converter.GetFilterExpression(Filter(Item(Amount, CrSelectionOperationEnum.crSelectionOperationOneOf, false, 1, 2))));
            Assert.Equal("\"\" & \"[Amount] < \" & [Pm-Amount]", converter.GetFilterExpression(Filter(Item(Amount, CrSelectionOperationEnum.crSelectionOperationLessThan, false, "{?Pm-Amount}"))));
            Assert.Equal("\"\" & \"[Shipped] >= \" & \"#\" & [Pm-From] & \"#\" & \" AND [Shipped] <= \" & \"#\" & [Pm-To] & \"#\"",
                converter.GetFilterExpression(Filter(Item(Shipped, CrSelectionOperationEnum.crSelectionOperationInRange, true, "{?Pm-From}", "{?Pm-To}"))));
            Assert.Equal("\"\" & \"NOT ([Country] LIKE \" & \"'\" & [Pm-Country] & \"'\" & \")\"",
                converter.GetFilterExpression(Filter(Item(Country, CrSelectionOperationEnum.crSelectionOperationNotLike, false, "{?Pm-Country}"))));
        }
    }
}
