/*
 * Declares three internal integer enumerations: number display formats, chart data-point label
 * options, and numeric chart style subtypes.
 */
namespace C1.Win.OblaRex.Converters
{
    /// <summary>
    /// Values run from 0 to 12 with no gaps, so any integer in that range matches exactly one
    /// member.
    /// </summary>
    internal enum CrNumberFormatEnumInternal
    {
        CrNumberFormatNoDecimal = 0,
        CrNumberFormatOneDecimal = 1,
        CrNumberFormatTwoDecimal = 2,
        CrNumberFormatCurrencyNoDecimal = 3,
        CrNumberFormatCurrencyTwoDecimal = 4,
        CrNumberFormatPercentNoDecimal = 5,
        CrNumberFormatPercentOneDecimal = 6,
        CrNumberFormatPercentTwoDecimal = 7,
        CrNumberFormatCustomNumberFormat = 8,
        CrNumberFormatThousandsNoDecimal = 9,
        CrNumberFormatMillionsNoDecimal = 10,
        CrNumberFormatCurrencyThousands = 11,
        CrNumberFormatCurrencyMillions = 12,
    }

    /// <summary>
    /// Non-zero values are distinct powers of two (1, 2, 4), so they can be OR-ed together; None is
    /// zero, the empty combination.
    /// </summary>
    internal enum CrChartDataPointEnumInternal
    {
        CrChartDataPointInternalNone = 0x0000,
        CrChartDataPointInternalShowLabel = 0x0001,
        CrChartDataPointInternalShowValue = 0x0002,
        CrChartDataPointInternalShowLabelValue = 0x0004,
    }

    /// <summary>
    /// Subtypes run from 110 to 115: bar, line and area for numbers, then the same three for dates.
    /// </summary>
    internal enum CrNumericChartStyleSubtypeEnumInternal
    {
        CrNumericChartStyleSubtypeBarNumber = 110,
        CrNumericChartStyleSubtypeLineNumber = 111,
        CrNumericChartStyleSubtypeAreaNumber = 112,
        CrNumericChartStyleSubtypeBarDate = 113,
        CrNumericChartStyleSubtypeLineDate = 114,
        CrNumericChartStyleSubtypeAreaDate = 115,
    }
}
