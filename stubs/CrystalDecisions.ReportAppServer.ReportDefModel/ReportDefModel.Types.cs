// Stand-in for Crystal's RAS assembly CrystalDecisions.ReportAppServer.ReportDefModel: the enums and
// interfaces of the report definition that the library uses and its copied declarations lack.
// Interfaces are plain, with the members the library calls. Enum values are this stand-in's own,
// except where the library casts numbers: chart subtypes run in blocks of ten per chart type
// (bar 0, line 10, area 20, pie 30, doughnut 40, 3D riser 50, 3D surface 60, XY scatter 70,
// radar 80, bubble 90, stock 100, numeric 110), and the number formats agree with
// CrNumberFormatEnumInternal.

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    public enum CrReportObjectKindEnum
    {
        crReportObjectKindUnknown = 0,
        crReportObjectKindField,
        crReportObjectKindFieldHeading,
        crReportObjectKindText,
        crReportObjectKindLine,
        crReportObjectKindBox,
        crReportObjectKindSubreport,
        crReportObjectKindPicture,
        crReportObjectKindBlobField,
        crReportObjectKindChart,
        crReportObjectKindCrosstab,
        crReportObjectKindOLE,
        crReportObjectKindOlapGrid,
    }

    public enum CrLineStyleEnum
    {
        crLineStyleNoLine = 0,
        crLineStyleSingle,
        crLineStyleDouble,
        crLineStyleDashed,
        crLineStyleDotted,
    }

    public enum CrObjectFormatConditionFormulaTypeEnum
    {
        crObjectFormatConditionFormulaTypeEnableSuppress = 0,
        crObjectFormatConditionFormulaTypeEnableCanGrow,
        crObjectFormatConditionFormulaTypeEnableCloseAtPageBreak,
        crObjectFormatConditionFormulaTypeEnableKeepTogether,
        crObjectFormatConditionFormulaTypeHorizontalAlignment,
        crObjectFormatConditionFormulaTypeHyperlink,
    }

    public enum CrParagraphElementKindEnum
    {
        crParagraphElementKindInvalid = 0,
        crParagraphElementKindText,
        crParagraphElementKindField,
        crParagraphElementKindTab,
    }

    public enum CrPaperOrientationEnum
    {
        crPaperOrientationDefault = 0,
        crPaperOrientationPortrait,
        crPaperOrientationLandscape,
    }

    /// <summary>After "crPaperSizePaper" comes the paper's name, as System.Drawing.Printing.PaperKind names it.</summary>
    public enum CrPaperSizeEnum
    {
        crPaperSizeDefaultPaperSize = 0,
        crPaperSizePaperLetter,
        crPaperSizePaperLegal,
        crPaperSizePaperExecutive,
        crPaperSizePaperA3,
        crPaperSizePaperA4,
        crPaperSizePaperA5,
        crPaperSizePaperUser,
    }

    public enum CrTimeBaseEnum
    {
        crTimeBase12Hour = 0,
        crTimeBase24Hour,
    }

    public enum CrHourFormatEnum
    {
        crHourFormatNumericHour = 0,
        crHourFormatNoLeadingZeroNumericHour,
        crHourFormatNoHour,
    }

    public enum CrMinuteFormatEnum
    {
        crMinuteFormatNumericMinute = 0,
        crMinuteFormatNoLeadingZeroNumericMinute,
        crMinuteFormatNoMinute,
    }

    public enum CrSecondFormatEnum
    {
        crSecondFormatNumericSecond = 0,
        crSecondFormatNoLeadingZeroNumericSecond,
        crSecondFormatNoSecond,
    }

    public enum CrMonthFormatEnum
    {
        crMonthFormatNumericMonth = 0,
        crMonthFormatLeadingZeroNumericMonth,
        crMonthFormatShortMonth,
        crMonthFormatLongMonth,
        crMonthFormatNoMonth,
    }

    public enum CrDayFormatEnum
    {
        crDayFormatNumericDay = 0,
        crDayFormatLeadingZeroNumericDay,
        crDayFormatNoDay,
    }

    public enum CrYearFormatEnum
    {
        crYearFormatShortYear = 0,
        crYearFormatLongYear,
        crYearFormatNoYear,
    }

    public enum CrDateOrderEnum
    {
        crDateOrderYearMonthDay = 0,
        crDateOrderDayMonthYear,
        crDateOrderMonthDayYear,
    }

    public enum CrDayOfWeekTypeEnum
    {
        crDayOfWeekTypeNoDayOfWeek = 0,
        crDayOfWeekTypeShort,
        crDayOfWeekTypeLong,
    }

    public enum CrDayOfWeekPositionEnum
    {
        crDayOfWeekPositionBeforeDate = 0,
        crDayOfWeekPositionAfterDate,
    }

    public enum CrDateTimeOrderEnum
    {
        crDateTimeOrderDateThenTime = 0,
        crDateTimeOrderTimeThenDate,
        crDateTimeOrderDateOnly,
        crDateTimeOrderTimeOnly,
    }

    public enum CrNegativeTypeEnum
    {
        crNegativeTypeNotNegative = 0,
        crNegativeTypeLeadingMinus,
        crNegativeTypeTrailingMinus,
        crNegativeTypeBracketed,
    }

    public enum CrCurrencySymbolTypeEnum
    {
        crCurrencySymbolNoSymbol = 0,
        crCurrencySymbolFixedSymbol,
        crCurrencySymbolFloatingSymbol,
    }

    public enum CrChartStyleTypeEnum
    {
        crChartStyleTypeBar = 0,
        crChartStyleTypeLine,
        crChartStyleTypeArea,
        crChartStyleTypePie,
        crChartStyleTypeDoughnut,
        crChartStyleType3DRiser,
        crChartStyleType3DSurface,
        crChartStyleTypeXYScatter,
        crChartStyleTypeRadar,
        crChartStyleTypeBubble,
        crChartStyleTypeStocked,
        crChartStyleTypeNumeric,
        crChartStyleTypeGantt,
        crChartStyleTypeFunnel,
        crChartStyleTypeHistogram,
        crChartStyleTypeGauge,
        crChartStyleTypeOrganizational,
        crChartStyleTypeUserDefined,
        crChartStyleTypeUnknown,
    }

    public enum CrLineChartStyleSubtypeEnum
    {
        crLineChartStyleSubtypeRegular = 10,
        crLineChartStyleSubtypeStacked,
        crLineChartStyleSubtypePercentage,
        crLineChartStyleSubtypeWithMarkers,
        crLineChartStyleSubtypeStackedWithMarkers,
        crLineChartStyleSubtypePercentageWithMarkers,
    }

    public enum CrPieChartStyleSubtypeEnum
    {
        crPieChartStyleSubtype_regular = 30,
        crPieChartStyleSubtype_3D,
        crPieChartStyleSubtype_lift,
        crPieChartStyleSubtype_lift3D,
    }

    public enum CrDoughnutChartStyleSubtypeEnum
    {
        crDoughnutChartStyleSubtype_regular = 40,
        crDoughnutChartStyleSubtype_3D_showValue,
        crDoughnutChartStyleSubtype_3D_showLabelAndValue,
    }

    public enum CrXYScatterChartStyleSubtypeEnum
    {
        crXYScatterChartStyleSubtype_regular = 70,
        crXYScatterChartStyleSubtype_showLabel,
        crXYScatterChartStyleSubtype_showLabelAndValue,
    }

    public enum CrGridTypeEnum
    {
        crGridTypeNone = 0,
        crGridTypeMajor,
        crGridTypeMinor,
        crGridTypeBoth,
    }

    public enum CrNumberFormatEnum
    {
        crNumberFormatNoDecimal = 0,
        crNumberFormatOneDecimal = 1,
        crNumberFormatTwoDecimal = 2,
        crNumberFormatCurrencyNoDecimal = 3,
        crNumberFormatCurrencyTwoDecimal = 4,
        crNumberFormatPercentNoDecimal = 5,
        crNumberFormatPercentOneDecimal = 6,
        crNumberFormatPercentTwoDecimal = 7,
        crNumberFormatCustomNumberFormat = 8,
        crNumberFormatThousandsNoDecimal = 9,
        crNumberFormatMillionsNoDecimal = 10,
        crNumberFormatCurrencyThousands = 11,
        crNumberFormatCurrencyMillions = 12,
    }

    public enum CrLegendPositionEnum
    {
        crLegendPositionRight = 0,
        crLegendPositionLeft,
        crLegendPositionBottomCenter,
        crLegendPositionTopCenter,
        crLegendPositionUpperRight,
    }

    public enum CrLegendLayoutEnum
    {
        crLegendLayoutPercentage = 0,
        crLegendLayoutAmount,
        crLegendLayoutCustom,
    }

    public enum CrPieSizeEnum
    {
        crPieSizeMin = 0,
        crPieSizeSmall,
        crPieSizeAverage,
        crPieSizeLarge,
        crPieSizeMax,
    }

    public enum CrViewingAngleEnum
    {
        crViewingAngleStandard = 0,
        crViewingAngleTallView,
        crViewingAngleTopView,
        crViewingAngleDistortedView,
        crViewingAngleShortView,
        crViewingAngleGroupEyeView,
        crViewingAngleGroupEmphasisView,
        crViewingAngleFewSeriesView,
        crViewingAngleFewGroupsView,
        crViewingAngleDistortedStdView,
        crViewingAngleThickGroupsView,
        crViewingAngleShorterView,
        crViewingAngleThickSeriesView,
        crViewingAngleThickStdView,
        crViewingAngleBirdsEyeView,
        crViewingAngleMaxView,
    }

    public enum CrMarkerShapeEnum
    {
        crMarkerShapeRectangle = 0,
        crMarkerShapeCircle,
        crMarkerShapeDiamond,
        crMarkerShapeTriangle,
    }

    public enum CrMarkerSizeEnum
    {
        crMarkerSizeSmall = 0,
        crMarkerSizeMediumSmall,
        crMarkerSizeMedium,
        crMarkerSizeMediumLarge,
        crMarkerSizeLarge,
    }

    /// <summary>
    /// Empty in this stub, whereas the RAS interface is a collection of condition formulas with
    /// members of its own.
    /// </summary>
    public interface ISCRConditionFormulas
    {
    }

    /// <summary>
    /// Read-only in this stub; the RAS interfaces let these formatting settings be set as well as
    /// read.
    /// </summary>
    public interface ISCRAreaFormat
    {
        bool EnableKeepTogether { get; }
        bool EnableSuppress { get; }
        bool EnableHideForDrillDown { get; }
        bool EnableNewPageAfter { get; }
        bool EnableNewPageBefore { get; }
    }

    public interface ISCRArea
    {
        ISCRAreaFormat Format { get; }
        Sections Sections { get; }
    }

    public interface ISCRSectionFormat
    {
        bool EnableSuppress { get; }
        bool EnableSuppressIfBlank { get; }
        bool EnableKeepTogether { get; }
        bool EnablePrintAtBottomOfPage { get; }
        uint BackgroundColor { get; }
        bool EnableNewPageAfter { get; }
        bool EnableNewPageBefore { get; }
    }

    public interface ISCRDateFieldFormat
    {
        CrMonthFormatEnum MonthFormat { get; }
        CrDayFormatEnum DayFormat { get; }
        CrYearFormatEnum YearFormat { get; }
        CrDateOrderEnum DateOrder { get; }
        string DatePrefixSeparator { get; }
        string DateFirstSeparator { get; }
        string DateSecondSeparator { get; }
        string DateSuffixSeparator { get; }
        CrDayOfWeekTypeEnum DayOfWeekType { get; }
        CrDayOfWeekPositionEnum DayOfWeekPosition { get; }
        string DayOfWeekSeparator { get; }
    }

    public interface ISCRDateTimeFieldFormat
    {
        CrDateTimeOrderEnum DateTimeOrder { get; }
        string DateTimeSeparator { get; }
    }

    public interface ISCRGraphicObject : ISCRReportObject
    {
    }

    public interface ISCRBlobFieldObject : ISCRGraphicObject
    {
        string DataSourceName { get; }
    }

    public interface ISCRBoxObject : ISCRReportObject
    {
        string EndSectionName { get; }
    }

    /// <summary>The chart style's internal interface: every setting that the chart converter reads.</summary>
    public interface ISCRChartStyleInternal
    {
        CrChartStyleTypeEnum Type { get; }
        int Subtype { get; }
        bool IsVerticalBar { get; }
        CrGridTypeEnum GroupAxisXGridLine { get; }
        CrGridTypeEnum SeriesAxisGridLine { get; }
        CrGridTypeEnum AxisYGridLine { get; }
        CrGridTypeEnum AxisY2GridLine { get; }
        bool YAutoRange { get; }
        bool YAutoScale { get; }
        double YMaxValue { get; }
        double YMinValue { get; }
        CrNumberFormatEnum YNumberFormat { get; }
        bool Y2AutoRange { get; }
        bool Y2AutoScale { get; }
        double Y2MaxValue { get; }
        double Y2MinValue { get; }
        CrNumberFormatEnum Y2NumberFormat { get; }
        bool ShowLegend { get; }
        CrLegendPositionEnum LegendPosition { get; }
        CrLegendLayoutEnum LegendLayout { get; }
        CrChartColorEnum ChartColor { get; }
        CrPieSizeEnum PieSize { get; }
        CrBarSizeEnum BarSize { get; }
        CrViewingAngleEnum ViewingAngle { get; }
        CrChartDataPointEnum ChartDataPoint { get; }
        CrNumberFormatEnum DataValueNumberFormat { get; }
        CrMarkerShapeEnum MarkerShape { get; }
        CrMarkerSizeEnum MarkerSize { get; }
    }
}
