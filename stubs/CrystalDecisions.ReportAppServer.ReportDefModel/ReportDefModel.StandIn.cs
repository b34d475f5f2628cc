// Stand-in for Crystal's RAS assembly CrystalDecisions.ReportAppServer.ReportDefModel: the classes of
// the report definition (areas, sections, report objects and their formats, print options), plain
// objects that a stand-in report file (XAML) fills. Colors are OLE colors; uint.MaxValue is
// transparent, the default of fills and backgrounds.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using CrystalDecisions.ReportAppServer.CommonObjectModel;
using CrystalDecisions.ReportAppServer.DataDefModel;

[assembly: XmlnsDefinition("urn:crystal-ras-stand-in", "CrystalDecisions.ReportAppServer.ReportDefModel")]

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    public class Font : ISCRFont
    {
        public string Name { get; set; } = "Arial";
        public decimal Size { get; set; } = 10;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public short Weight { get; set; } = 400;
        public short Charset { get; set; }
    }

    public class FontColor
    {
        public Font Font { get; set; } = new Font();
        public uint Color { get; set; }
    }

    /// <summary>A condition formula; FormulaType says which property it drives.</summary>
    public class ConditionFormula
    {
        public CrObjectFormatConditionFormulaTypeEnum FormulaType { get; set; }
        public string Text { get; set; }
    }

    public class ObjectFormatConditionFormulas : List<ConditionFormula>, ISCRObjectFormatConditionFormulas
    {
        /// <summary>The formula of that type, or null when the object has none.</summary>
        public ConditionFormula this[CrObjectFormatConditionFormulaTypeEnum id]
        {
            get { return Find(formula => formula.FormulaType == id); }
            set
            {
                RemoveAll(formula => formula.FormulaType == id);
                if (value != null)
                {
                    value.FormulaType = id;
                    Add(value);
                }
            }
        }
    }

    public class ObjectFormat
    {
        public bool EnableSuppress { get; set; }
        public bool EnableCanGrow { get; set; }
        public bool EnableKeepTogether { get; set; }
        public bool EnableCloseAtPageBreak { get; set; }
        public string HyperlinkText { get; set; }
        public CrAlignmentEnum HorizontalAlignment { get; set; }
        public ObjectFormatConditionFormulas ConditionFormulas { get; set; } = new ObjectFormatConditionFormulas();
    }

    public class Border
    {
        public uint BackgroundColor { get; set; } = uint.MaxValue;
        public uint BorderColor { get; set; }
        public CrLineStyleEnum LeftLineStyle { get; set; }
        public CrLineStyleEnum TopLineStyle { get; set; }
        public CrLineStyleEnum RightLineStyle { get; set; }
        public CrLineStyleEnum BottomLineStyle { get; set; }
        public bool HasDropShadow { get; set; }
    }

    public class CommonFieldFormat
    {
        public bool EnableSuppressIfDuplicated { get; set; }
    }

    public class NumericFieldFormat : ISCRNumericFieldFormat
    {
        public int NDecimalPlaces { get; set; }
        public bool EnableUseLeadZero { get; set; }
        public CrNegativeTypeEnum NegativeFormat { get; set; }
        public CrCurrencySymbolTypeEnum CurrencySymbolFormat { get; set; }
    }

    public class DateFieldFormat : ISCRDateFieldFormat
    {
        public CrMonthFormatEnum MonthFormat { get; set; }
        public CrDayFormatEnum DayFormat { get; set; }
        public CrYearFormatEnum YearFormat { get; set; }
        public CrDateOrderEnum DateOrder { get; set; }
        public string DatePrefixSeparator { get; set; } = "";
        public string DateFirstSeparator { get; set; } = "";
        public string DateSecondSeparator { get; set; } = "";
        public string DateSuffixSeparator { get; set; } = "";
        public CrDayOfWeekTypeEnum DayOfWeekType { get; set; }
        public CrDayOfWeekPositionEnum DayOfWeekPosition { get; set; }
        public string DayOfWeekSeparator { get; set; } = "";
    }

    public class TimeFieldFormat : ISCRTimeFieldFormat
    {
        public CrTimeBaseEnum TimeBase { get; set; }
        public CrAMPMFormatEnum AMPMFormat { get; set; }
        public CrHourFormatEnum HourFormat { get; set; }
        public CrMinuteFormatEnum MinuteFormat { get; set; }
        public CrSecondFormatEnum SecondFormat { get; set; }
        public string MinuteSecondSeparator { get; set; } = "";
        public string HourMinuteSeparator { get; set; } = "";
    }

    public class DateTimeFieldFormat : ISCRDateTimeFieldFormat
    {
        public CrDateTimeOrderEnum DateTimeOrder { get; set; }
        public string DateTimeSeparator { get; set; } = "";
    }

    public class FieldFormat : ISCRFieldFormat
    {
        public CommonFieldFormat CommonFormat { get; set; } = new CommonFieldFormat();
        public NumericFieldFormat NumericFormat { get; set; } = new NumericFieldFormat();
        public DateFieldFormat DateFormat { get; set; } = new DateFieldFormat();
        public TimeFieldFormat TimeFormat { get; set; } = new TimeFieldFormat();
        public DateTimeFieldFormat DateTimeFormat { get; set; } = new DateTimeFieldFormat();
    }

    /// <summary>What every report object holds; Kind is fixed by each object's class, and is set in the file for the kinds that have none.</summary>
    public class ReportObject : ISCRReportObject
    {
        public int SectionCode { get; set; }
        public CrReportObjectKindEnum Kind { get; set; }
        public string Name { get; set; }
        public ObjectFormat Format { get; set; } = new ObjectFormat();
        public Border Border { get; set; } = new Border();
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string SectionName { get; set; }

        public bool Equals(ISCRReportObject ReportObject)
        {
            return ReferenceEquals(this, ReportObject);
        }
    }

    public class FieldObject : ReportObject, ISCRFieldObject
    {
        public FieldObject() { Kind = CrReportObjectKindEnum.crReportObjectKindField; }

        public string DataSource { get; set; }
        public FontColor FontColor { get; set; } = new FontColor();
        public FieldFormat FieldFormat { get; set; } = new FieldFormat();
        public CrFieldValueTypeEnum FieldValueType { get; set; }
    }

    public class ParagraphElement : ISCRParagraphElement
    {
        public FontColor FontColor { get; set; } = new FontColor();
        public CrParagraphElementKindEnum Kind { get; set; }
    }

    public class ParagraphTextElement : ParagraphElement, ISCRParagraphTextElement
    {
        public ParagraphTextElement() { Kind = CrParagraphElementKindEnum.crParagraphElementKindText; }

        public string Text { get; set; }
    }

    public class ParagraphFieldElement : ParagraphElement, ISCRParagraphFieldElement
    {
        public ParagraphFieldElement() { Kind = CrParagraphElementKindEnum.crParagraphElementKindField; }

        public string DataSource { get; set; }
        public FieldFormat FieldFormat { get; set; } = new FieldFormat();
    }

    public class ParagraphTabElement : ParagraphElement
    {
        public ParagraphTabElement() { Kind = CrParagraphElementKindEnum.crParagraphElementKindTab; }
    }

    public class ParagraphElements : List<ISCRParagraphElement>
    {
    }

    public class Paragraph : ISCRParagraph
    {
        public ParagraphElements ParagraphElements { get; set; } = new ParagraphElements();
    }

    public class Paragraphs : List<ISCRParagraph>
    {
    }

    public class TextObject : ReportObject
    {
        public TextObject() { Kind = CrReportObjectKindEnum.crReportObjectKindText; }

        public FontColor FontColor { get; set; } = new FontColor();
        public Paragraphs Paragraphs { get; set; } = new Paragraphs();
    }

    public class LineObject : ReportObject
    {
        public LineObject() { Kind = CrReportObjectKindEnum.crReportObjectKindLine; }

        public uint LineColor { get; set; }
        public int LineThickness { get; set; }
        public CrLineStyleEnum LineStyle { get; set; }
    }

    /// <summary>A box; one that ends in another section than it starts names that section in EndSectionName, and Bottom is then its bottom in that section.</summary>
    public class BoxObject : ReportObject, ISCRBoxObject
    {
        public BoxObject() { Kind = CrReportObjectKindEnum.crReportObjectKindBox; }

        public string EndSectionName { get; set; }
        public int Bottom { get; set; }
        public uint FillColor { get; set; } = uint.MaxValue;
        public uint LineColor { get; set; }
        public int LineThickness { get; set; }
        public CrLineStyleEnum LineStyle { get; set; }
        public int CornerEllipseWidth { get; set; }
        public int CornerEllipseHeight { get; set; }
        public bool EnableExtendToBottomOfSection { get; set; }
    }

    public class PictureObject : ReportObject, ISCRPictureObject
    {
        public PictureObject() { Kind = CrReportObjectKindEnum.crReportObjectKindPicture; }

        public ByteArray PictureData { get; set; }
    }

    public class BlobFieldObject : ReportObject, ISCRBlobFieldObject
    {
        public BlobFieldObject() { Kind = CrReportObjectKindEnum.crReportObjectKindBlobField; }

        public string DataSourceName { get; set; }
    }

    public class SubreportObject : ReportObject
    {
        public SubreportObject() { Kind = CrReportObjectKindEnum.crReportObjectKindSubreport; }

        public string SubreportName { get; set; }
        public bool EnableOnDemand { get; set; }
    }

    public class ChartTextOptions
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Footnote { get; set; }
        public string GroupTitle { get; set; }
        public string DataTitle { get; set; }
        public string SeriesTitle { get; set; }
        public FontColor TitleFont { get; set; } = new FontColor();
        public FontColor SubtitleFont { get; set; } = new FontColor();
        public FontColor FootnoteFont { get; set; } = new FontColor();
        public FontColor GroupLabelFont { get; set; } = new FontColor();
        public FontColor DataLabelFont { get; set; } = new FontColor();
        public FontColor SeriesLabelFont { get; set; } = new FontColor();
        public FontColor LegendFont { get; set; } = new FontColor();
    }

    public class ChartStyle : ISCRChartStyleInternal
    {
        public ChartTextOptions TextOptions { get; set; } = new ChartTextOptions();
        public CrChartStyleTypeEnum Type { get; set; }
        public int Subtype { get; set; }
        public bool IsVerticalBar { get; set; } = true;
        public CrGridTypeEnum GroupAxisXGridLine { get; set; }
        public CrGridTypeEnum SeriesAxisGridLine { get; set; }
        public CrGridTypeEnum AxisYGridLine { get; set; }
        public CrGridTypeEnum AxisY2GridLine { get; set; }
        public bool YAutoRange { get; set; } = true;
        public bool YAutoScale { get; set; } = true;
        public double YMaxValue { get; set; }
        public double YMinValue { get; set; }
        public CrNumberFormatEnum YNumberFormat { get; set; }
        public bool Y2AutoRange { get; set; } = true;
        public bool Y2AutoScale { get; set; } = true;
        public double Y2MaxValue { get; set; }
        public double Y2MinValue { get; set; }
        public CrNumberFormatEnum Y2NumberFormat { get; set; }
        public bool ShowLegend { get; set; } = true;
        public CrLegendPositionEnum LegendPosition { get; set; }
        public CrLegendLayoutEnum LegendLayout { get; set; }
        public CrChartColorEnum ChartColor { get; set; }
        public CrPieSizeEnum PieSize { get; set; }
        public CrBarSizeEnum BarSize { get; set; }
        public CrViewingAngleEnum ViewingAngle { get; set; }
        public CrChartDataPointEnum ChartDataPoint { get; set; }
        public CrNumberFormatEnum DataValueNumberFormat { get; set; }
        public CrMarkerShapeEnum MarkerShape { get; set; }
        public CrMarkerSizeEnum MarkerSize { get; set; }
    }

    /// <summary>The chart's data: the first condition field groups the categories, the others the series; data fields give the values.</summary>
    public class ChartDefinition
    {
        public Fields ConditionFields { get; set; } = new Fields();
        public Fields DataFields { get; set; } = new Fields();
    }

    public class ChartObject : ReportObject
    {
        public ChartObject() { Kind = CrReportObjectKindEnum.crReportObjectKindChart; }

        public ChartStyle ChartStyle { get; set; } = new ChartStyle();
        public ChartDefinition ChartDefinition { get; set; } = new ChartDefinition();
    }

    public class ReportObjects : List<ISCRReportObject>
    {
    }

    public class SectionFormat : ISCRSectionFormat
    {
        public bool EnableSuppress { get; set; }
        public bool EnableSuppressIfBlank { get; set; }
        public bool EnableKeepTogether { get; set; }
        public bool EnablePrintAtBottomOfPage { get; set; }
        public uint BackgroundColor { get; set; } = uint.MaxValue;
        public bool EnableNewPageAfter { get; set; }
        public bool EnableNewPageBefore { get; set; }
    }

    public class Section : ISCRSection
    {
        public string Name { get; set; }
        public int Height { get; set; }
        public SectionFormat Format { get; set; } = new SectionFormat();
        public ReportObjects ReportObjects { get; set; } = new ReportObjects();
    }

    public class Sections : List<ISCRSection>
    {
    }

    public class AreaFormat : ISCRAreaFormat
    {
        public bool EnableKeepTogether { get; set; }
        public bool EnableSuppress { get; set; }
        public bool EnableHideForDrillDown { get; set; }
        public bool EnableNewPageAfter { get; set; }
        public bool EnableNewPageBefore { get; set; }
    }

    public class GroupAreaFormat : AreaFormat, ISCRGroupAreaFormat
    {
        public bool EnableKeepGroupTogether { get; set; }
    }

    public class Area : ISCRArea
    {
        public ISCRAreaFormat Format { get; set; } = new AreaFormat();
        public Sections Sections { get; set; } = new Sections();
    }

    /// <summary>The report's areas; group N's header and footer areas are the Nth of their lists.</summary>
    public class ReportDefinition : ISCRReportDefinition
    {
        public ISCRArea ReportHeaderArea { get; set; }
        public ISCRArea ReportFooterArea { get; set; }
        public ISCRArea PageHeaderArea { get; set; }
        public ISCRArea PageFooterArea { get; set; }
        public ISCRArea DetailArea { get; set; }
        public List<ISCRArea> GroupHeaderAreas { get; } = new List<ISCRArea>();
        public List<ISCRArea> GroupFooterAreas { get; } = new List<ISCRArea>();

        public ISCRArea this[int Index]
        {
            get { return GroupHeaderAreas[Index]; }
        }

        public ISCRArea get_GroupFooterArea(int Index)
        {
            return GroupFooterAreas[Index];
        }

        /// <summary>The section of that name in any area, or null.</summary>
        public Section FindSectionByName(string bsSectionName)
        {
            var areas = new[] { ReportHeaderArea, PageHeaderArea, DetailArea, PageFooterArea, ReportFooterArea }
                .Concat(GroupHeaderAreas).Concat(GroupFooterAreas).Where(area => area != null);
            return areas.SelectMany(area => area.Sections).OfType<Section>().FirstOrDefault(section => section.Name == bsSectionName);
        }
    }

    public class PageMargins
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class PrintOptions
    {
        public int PageContentWidth { get; set; }
        public CrPaperOrientationEnum PaperOrientation { get; set; }
        public PageMargins PageMargins { get; set; } = new PageMargins();
        public CrPaperSizeEnum PaperSize { get; set; }
    }
}
