/*
 * Checks how Crystal Reports formulas, field formats and page settings become FlexReport
 * expressions, .NET format strings and FlexReport enums. OrdersContext builds one import context
 * that the expression tests share. It holds a Tax formula, a Running running total over
 * Orders.Amount, a Customer table with Name and Region, and an Orders table with Amount. The
 * format and paper tests need no context: they call Utils statics directly with Crystal RAS format
 * objects and check the returned strings or enum values.
 */
using System.Drawing.Printing;
using C1.Win.FlexReport;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class FormulaTests
    {
        /// <summary>
        /// Every call builds a fresh context, so a test that sets IsFieldWithTablePrefix or adds to
        /// SpecifiedGroupName leaves the other tests unaffected. The Replace swaps the text
        /// UseCount='1' in the Orders table markup for a number value type. The Amount value-type
        /// assert in TheValueTypeIsASpecialFieldsElseTheFoundFieldsElseUnknown depends on that
        /// swap.
        /// </summary>
        private static MainReportImportContext OrdersContext()
        {
            return Context(
                "<DataDefinition.FormulaFields><FormulaField Name='Tax' Text='{}{Orders.Amount} * 0.2' /></DataDefinition.FormulaFields>" +
                "<DataDefinition.RunningTotalFields><RunningTotalField Name='Running'><RunningTotalField.SummarizedField><DBField Name='Amount' TableAlias='Orders' />" +
                "</RunningTotalField.SummarizedField></RunningTotalField></DataDefinition.RunningTotalFields>",
                "<Database.Tables>" + Table("Customer", "S", "D", "Name", "Region") +
                Table("Orders", "S", "D", "Amount").Replace("UseCount='1'", "Type='crFieldValueTypeNumberField'") + "</Database.Tables>");
        }

        [Fact]
        public void CrystalFormulasBecomeReportExpressions()
        {
            var context = OrdersContext();

            // A null formula gives an empty string. A special field such as PageNumber maps to its
            // FlexReport name. A parameter is bracketed even though the context defines no
            // parameter of that name.
            Assert.Equal("", context.GetExpression(null));
            Assert.Equal("[Page]", context.GetExpression("PageNumber"));
            Assert.Equal("[Country]", context.GetExpression("{?Country}"));
            // Without the table prefix only the field name is kept. Anything after a comma inside
            // the braces, such as ",Trim", is dropped.
            Assert.Equal("[Name]", context.GetExpression("{Customer.Name}"));
            Assert.Equal("[Name]", context.GetExpression("{Customer.Name,Trim}"));
            // A known formula is expanded inline, with its own field references converted: Tax
            // gives "[Amount] * 0.2". An unknown formula such as Discount is only bracketed.
            Assert.Equal("[Amount] * 0.2", context.GetExpression("{@Tax}"));
            Assert.Equal("[Discount]", context.GetExpression("{@Discount}"));
            // A running total becomes the field it summarizes, so Running gives [Amount].
            Assert.Equal("[Amount]", context.GetExpression("{#Running}"));
            // In a summary call, the function name is mapped (Average becomes Avg) and the
            // group-by argument is dropped. Sum over Amount by Region therefore gives
            // Sum([Amount]).
            Assert.Equal("Sum([Amount])", context.GetExpression("Sum ({Orders.Amount}, {Customer.Region})"));
            Assert.Equal("Avg([Amount])", context.GetExpression("Average ({Orders.Amount})"));
            // GroupName keeps only its field and drops the "monthly" option.
            Assert.Equal("[Region]", context.GetExpression("GroupName ({Customer.Region}, \"monthly\")"));
            // In longer expressions each reference is replaced in place. Operators, quoted
            // literals and the "&" concatenation pass through unchanged.
            Assert.Equal("[Region] = 'West' and [Limit] < [Amount]", context.GetExpression("{Customer.Region} = 'West' and {?Limit} < {Orders.Amount}"));
            Assert.Equal("[Name] & ', ' & [Region]", context.GetExpression("{Customer.Name} & ', ' & {Customer.Region}"));
        }

        [Fact]
        public void FieldsAreNamedWithTheirTableWhenThereIsMoreThanOneAndBySpecifiedGroupingWhereItApplies()
        {
            var context = OrdersContext();
            // With the prefix on, a field becomes [Table_Field], as in [Customer_Name]. A
            // SpecifiedGroupName entry, keyed by the bare field name, takes precedence and
            // replaces the reference with its expression.
            context.IsFieldWithTablePrefix = true;
            context.SpecifiedGroupName.Add("Region", "GroupHeader1_Global_GroupName()");

            Assert.Equal("[Customer_Name]", context.GetExpression("{Customer.Name}"));
            Assert.Equal("GroupHeader1_Global_GroupName()", context.GetExpression("{Customer.Region}"));
            // FixFieldRef applies the same replacements to a whole expression. It also returns an
            // empty string for null.
            Assert.Equal("GroupHeader1_Global_GroupName() <> 'East' or [Orders_Amount] > 10", context.FixFieldRef("{Customer.Region} <> 'East' or {Orders.Amount} > 10"));
            Assert.Equal("", context.FixFieldRef(null));
        }

        [Fact]
        public void TheValueTypeIsASpecialFieldsElseTheFoundFieldsElseUnknown()
        {
            var context = OrdersContext();

            // The order of checks follows the test name. A special field such as PrintTime has a
            // fixed type. A found field such as Amount keeps its table type, with the ",x" suffix
            // ignored. A field not found in any table gives the unknown type.
            Assert.Equal(CrFieldValueTypeEnum.crFieldValueTypeTimeField, context.GetExpressionValueType("PrintTime"));
            Assert.Equal(CrFieldValueTypeEnum.crFieldValueTypeNumberField, context.GetExpressionValueType("{Orders.Amount,x}"));
            Assert.Equal(CrFieldValueTypeEnum.crFieldValueTypeUnknownField, context.GetExpressionValueType("{Orders.Missing}"));
        }

        [Fact]
        public void NumberFormatsFollowDecimalsLeadZeroCurrencyAndNegativeStyle()
        {
            // The local Format helper defaults to no currency symbol, so only the last case tests
            // a currency.
            string Format(int decimals, bool leadZero, CrNegativeTypeEnum negative, CrCurrencySymbolTypeEnum currency = CrCurrencySymbolTypeEnum.crCurrencySymbolNoSymbol) =>
                Utils.GetNumericFormatString(new NumericFieldFormat { NDecimalPlaces = decimals, EnableUseLeadZero = leadZero, NegativeFormat = negative, CurrencySymbolFormat = currency });

            // Trace of the first case: two decimals give ".00", the lead zero gives "0" in the
            // units place, and bracketed negatives wrap a copy of the positive section in "( )".
            Assert.Equal("#,##0.00;(#,##0.00)", Format(2, true, CrNegativeTypeEnum.crNegativeTypeBracketed));
            // With zero decimals the point is left out. Without a lead zero the units place is
            // "#". The leading-minus style puts "-" before the negative section.
            Assert.Equal("#,###;-#,###", Format(0, false, CrNegativeTypeEnum.crNegativeTypeLeadingMinus));
            Assert.Equal("#,##0.0;#,##0.0-", Format(1, true, CrNegativeTypeEnum.crNegativeTypeTrailingMinus));
            // A floating currency symbol replaces the whole pattern with the .NET currency format
            // plus the decimal count, and the negative style is not used.
            Assert.Equal("C3", Format(3, true, CrNegativeTypeEnum.crNegativeTypeBracketed, CrCurrencySymbolTypeEnum.crCurrencySymbolFloatingSymbol));
        }

        [Fact]
        public void DateFormatsFollowOrderPartsSeparatorsAndDayOfWeek()
        {
            // Day-month-year with leading-zero day and month and a long year gives dd, MM and
            // yyyy, joined by the two separators in that order.
            Assert.Equal("dd/MM/yyyy", Utils.GetDateFormatString(new DateFieldFormat
            {
                DateOrder = CrDateOrderEnum.crDateOrderDayMonthYear, DayFormat = CrDayFormatEnum.crDayFormatLeadingZeroNumericDay,
                MonthFormat = CrMonthFormatEnum.crMonthFormatLeadingZeroNumericMonth, YearFormat = CrYearFormatEnum.crYearFormatLongYear,
                DateFirstSeparator = "/", DateSecondSeparator = "/",
            }));
            // Dropping the day also drops the separator that would follow it. Only the first
            // separator "/" appears between M and yy. The month format is left unset and comes out
            // as "M".
            Assert.Equal("M/yy", Utils.GetDateFormatString(new DateFieldFormat
            {
                DateOrder = CrDateOrderEnum.crDateOrderMonthDayYear, DayFormat = CrDayFormatEnum.crDayFormatNoDay, YearFormat = CrYearFormatEnum.crYearFormatShortYear,
                DateFirstSeparator = "/", DateSecondSeparator = "-",
            }));
            // Prefix and suffix separators wrap the date. A long day of week gives "dddd", which
            // goes before the date with its separator when no position is set. The unset day
            // format comes out as "d".
            Assert.Equal("dddd, [yyyy-MMMM-d]", Utils.GetDateFormatString(new DateFieldFormat
            {
                DateOrder = CrDateOrderEnum.crDateOrderYearMonthDay, MonthFormat = CrMonthFormatEnum.crMonthFormatLongMonth, YearFormat = CrYearFormatEnum.crYearFormatLongYear,
                DatePrefixSeparator = "[", DateFirstSeparator = "-", DateSecondSeparator = "-", DateSuffixSeparator = "]",
                DayOfWeekType = CrDayOfWeekTypeEnum.crDayOfWeekTypeLong, DayOfWeekSeparator = ", ",
            }));
            // With the year dropped, only day and month remain, as d and MMM. The position "after
            // date" puts the short day of week "ddd" after them, behind its separator.
            Assert.Equal("d MMM ddd", Utils.GetDateFormatString(new DateFieldFormat
            {
                DateOrder = CrDateOrderEnum.crDateOrderDayMonthYear, MonthFormat = CrMonthFormatEnum.crMonthFormatShortMonth, YearFormat = CrYearFormatEnum.crYearFormatNoYear,
                DateFirstSeparator = " ", DateSecondSeparator = " ",
                DayOfWeekType = CrDayOfWeekTypeEnum.crDayOfWeekTypeShort, DayOfWeekPosition = CrDayOfWeekPositionEnum.crDayOfWeekPositionAfterDate, DayOfWeekSeparator = " ",
            }));
        }

        [Fact]
        public void TimeFormatsFollowClockPartsSeparatorsAndMarker()
        {
            // With the hour format unset, a 12-hour base gives "hh". The marker "tt" is joined
            // with no separator. With no seconds, the minute-second separator is not used.
            Assert.Equal("hh:mmtt", Utils.GetTimeFormatString(new TimeFieldFormat
            {
                TimeBase = CrTimeBaseEnum.crTimeBase12Hour, AMPMFormat = CrAMPMFormatEnum.crAMPMFormatAfter, SecondFormat = CrSecondFormatEnum.crSecondFormatNoSecond,
                HourMinuteSeparator = ":", MinuteSecondSeparator = ":",
            }));
            // In a 24-hour clock, the no-leading-zero hour is "H" and the no-leading-zero second
            // is "s". The unset minute stays "mm", and both "." separators are kept.
            Assert.Equal("H.mm.s", Utils.GetTimeFormatString(new TimeFieldFormat
            {
                TimeBase = CrTimeBaseEnum.crTimeBase24Hour, HourFormat = CrHourFormatEnum.crHourFormatNoLeadingZeroNumericHour,
                SecondFormat = CrSecondFormatEnum.crSecondFormatNoLeadingZeroNumericSecond, HourMinuteSeparator = ".", MinuteSecondSeparator = ".",
            }));
            // With minutes and seconds gone, the hour-minute separator goes too. The "before"
            // marker puts "tt" ahead of the hour with nothing between them.
            Assert.Equal("tthh", Utils.GetTimeFormatString(new TimeFieldFormat
            {
                TimeBase = CrTimeBaseEnum.crTimeBase12Hour, AMPMFormat = CrAMPMFormatEnum.crAMPMFormatBefore, MinuteFormat = CrMinuteFormatEnum.crMinuteFormatNoMinute,
                SecondFormat = CrSecondFormatEnum.crSecondFormatNoSecond, HourMinuteSeparator = ":",
            }));
            // With the hour gone, the time starts at the minute. Only the minute-second separator
            // joins "m" and the unset second "ss".
            Assert.Equal("m:ss", Utils.GetTimeFormatString(new TimeFieldFormat
            {
                TimeBase = CrTimeBaseEnum.crTimeBase24Hour, HourFormat = CrHourFormatEnum.crHourFormatNoHour, MinuteFormat = CrMinuteFormatEnum.crMinuteFormatNoLeadingZeroNumericMinute,
                MinuteSecondSeparator = ":",
            }));
        }

        [Fact]
        public void DateTimeFormatsJoinDateAndTimeInTheirOrder()
        {
            // The day and month formats are left unset here and come out as "d" and "M". The time
            // has a 24-hour base with no seconds, so it gives "HH:mm".
            var date = new DateFieldFormat { DateOrder = CrDateOrderEnum.crDateOrderMonthDayYear, YearFormat = CrYearFormatEnum.crYearFormatLongYear, DateFirstSeparator = "/", DateSecondSeparator = "/" };
            var time = new TimeFieldFormat { TimeBase = CrTimeBaseEnum.crTimeBase24Hour, SecondFormat = CrSecondFormatEnum.crSecondFormatNoSecond, HourMinuteSeparator = ":" };
            // The separator is given as ",", but every joined result shows ", ". The date-only and
            // time-only orders use no separator at all.
            string Format(CrDateTimeOrderEnum order) => Utils.GetDateTimeFormatString(new DateTimeFieldFormat { DateTimeOrder = order, DateTimeSeparator = "," }, date, time);

            Assert.Equal("M/d/yyyy, HH:mm", Format(CrDateTimeOrderEnum.crDateTimeOrderDateThenTime));
            Assert.Equal("HH:mm, M/d/yyyy", Format(CrDateTimeOrderEnum.crDateTimeOrderTimeThenDate));
            Assert.Equal("M/d/yyyy", Format(CrDateTimeOrderEnum.crDateTimeOrderDateOnly));
            Assert.Equal("HH:mm", Format(CrDateTimeOrderEnum.crDateTimeOrderTimeOnly));
            // For a date-time value type, GetFormat takes the date and time parts from the
            // FieldFormat. Leaving DateTimeOrder unset gives date then time. A string value type
            // gives an empty format.
            Assert.Equal("M/d/yyyy, HH:mm", Utils.GetFormat(CrFieldValueTypeEnum.crFieldValueTypeDateTimeField, new FieldFormat { DateFormat = date, TimeFormat = time, DateTimeFormat = { DateTimeSeparator = "," } }));
            Assert.Equal("", Utils.GetFormat(CrFieldValueTypeEnum.crFieldValueTypeStringField, new FieldFormat()));
        }

        [Fact]
        public void PaperSizesAndOrientationsMapByName()
        {
            // Each mapping has one overload for the RAS enums and one for CrystalDecisions.Shared.
            // A user-defined or default paper size gives Letter, and a default orientation gives
            // Auto.
            Assert.Equal(PaperKind.A4, Utils.ConvertPaperSize(CrPaperSizeEnum.crPaperSizePaperA4));
            Assert.Equal(PaperKind.Letter, Utils.ConvertPaperSize(CrPaperSizeEnum.crPaperSizePaperUser));
            Assert.Equal(PaperKind.A3, Utils.ConvertPaperSize(CrystalDecisions.Shared.PaperSize.PaperA3));
            Assert.Equal(PaperKind.Letter, Utils.ConvertPaperSize(CrystalDecisions.Shared.PaperSize.DefaultPaperSize));
            Assert.Equal(OrientationEnum.Portrait, Utils.ConvertPaperOrientation(CrPaperOrientationEnum.crPaperOrientationPortrait));
            Assert.Equal(OrientationEnum.Auto, Utils.ConvertPaperOrientation(CrPaperOrientationEnum.crPaperOrientationDefault));
            Assert.Equal(OrientationEnum.Landscape, Utils.ConvertPaperOrientation(CrystalDecisions.Shared.PaperOrientation.Landscape));
            Assert.Equal(OrientationEnum.Auto, Utils.ConvertPaperOrientation(CrystalDecisions.Shared.PaperOrientation.DefaultPaperOrientation));
        }
    }
}
