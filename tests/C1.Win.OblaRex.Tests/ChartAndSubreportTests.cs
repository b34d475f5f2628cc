/*
 * Tests that feed report-definition XML fragments through the ReportFiles helpers (ImportDetail,
 * Import, Write, Area, Section) and check the FlexReport objects produced for chart objects and
 * subreport objects. ImportChart wraps a chart style plus its condition and data fields into one
 * ChartObject. Its tests trace how the chart style's type, subtype, text options and axis settings
 * reach the chart's groups, header, axes, legend and 3D view. The subreport test builds a main
 * report holding three subreport objects. It checks which objects become embedded subreports,
 * links or empty fields, and which warnings the import collects.
 */
using System.Linq;
using C1.Win.FlexReport;
using C1.Win.FlexReport.Chart;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class ChartAndSubreportTests
    {
        /// <summary>
        /// Places the chart in DetailSection1 at 3600 by 2400 and returns the imported field named
        /// Chart. The cast throws if the import turned the object into some other kind of field. In
        /// the tests, the first condition field becomes the category group and a second one the
        /// series group.
        /// </summary>
        private static ChartField ImportChart(string style, string conditionFields, string dataFields)
        {
            return (ChartField)ImportDetail("<ChartObject Name='Chart' SectionName='DetailSection1' Width='3600' Height='2400'><ChartObject.ChartStyle>" + style + "</ChartObject.ChartStyle>" +
                "<ChartObject.ChartDefinition><ChartDefinition><ChartDefinition.ConditionFields>" + conditionFields + "</ChartDefinition.ConditionFields>" +
                "<ChartDefinition.DataFields>" + dataFields + "</ChartDefinition.DataFields></ChartDefinition></ChartObject.ChartDefinition></ChartObject>").Field("Chart");
        }

        /// <summary>
        /// A database field reused both as a plain data field and as the field inside summaries.
        /// </summary>
        private const string Amount = "<DBField Name='Amount' TableAlias='Orders' />";

        /// <summary>
        /// Subtype 2 lies in the bar block (0 to 9), and the asserts expect it to give a stacked,
        /// 100-percent bar group. IsVerticalBar='False' is expected to invert the 2D area.
        /// </summary>
        [Fact]
        public void ABarChartGetsItsDataTitlesAxesLegendTypeAndView()
        {
            var chart = ImportChart(
                "<ChartStyle Type='crChartStyleTypeBar' Subtype='2' IsVerticalBar='False' ShowLegend='False' LegendPosition='crLegendPositionLeft' " +
                "ViewingAngle='crViewingAngleFewSeriesView' ChartDataPoint='crChartDataPointShowValue' YNumberFormat='crNumberFormatCurrencyTwoDecimal' YAutoScale='False' YMaxValue='500'>" +
                "<ChartStyle.TextOptions><ChartTextOptions Title='Sales' Subtitle='by region' GroupTitle='Region' DataTitle='Amount' /></ChartStyle.TextOptions></ChartStyle>",
                "<DBField Name='Region' TableAlias='Customer' /><DBField Name='Year' TableAlias='Orders' />",
                "<SummaryField Name='Total' Operation='crSummaryOperationSum'><SummaryField.SummarizedField>" + Amount + "</SummaryField.SummarizedField></SummaryField>");

            Chart2DGroup group = chart.ChartGroups2D.Group0;
            // The category group takes the field's name as its name and the bracketed field name
            // as its expression.
            Assert.Equal(new[] { "Region", "[Region]" }, new[] { group.ChartData.CategoryGroups.Single().Name, group.ChartData.CategoryGroups.Single().GroupExpression });
            Assert.Equal("[Year]", group.ChartData.SeriesGroups.Single().GroupExpression);
            ChartSeries series = group.ChartData.SeriesValues.Single();
            // A Sum summary over Amount becomes the value expression Sum([Amount]), while the
            // series label is a single space.
            Assert.Equal(new[] { " ", "Sum([Amount])" }, new[] { series.Label, series.DataValues.Single().ValueExpression });
            Assert.Equal(ChartSeriesDisplay.Both, series.Display);
            // crChartDataPointShowValue is expected to give a visible data label showing the Y
            // value.
            Assert.Equal(new[] { "{%YVAL:0}", "True" }, new[] { series.DataLabel.Text, series.DataLabel.Visible.ToString() });

            Assert.Equal(new object[] { Chart2DType.Bar, true, true, true }, new object[] { group.ChartType, group.Stacked, group.Is100Percent, chart.ChartArea2D.Inverted });
            Assert.Equal(ChartVisualizationType.Visual2D, chart.VisualizationType);
            // Title and subtitle are joined by CRLF, and the header is as wide as the 3600-wide
            // chart object.
            Assert.Equal("Sales\r\nby region", chart.Header.Text);
            Assert.Contains("Sales", chart.Header.Rtf);
            Assert.Contains("by region", chart.Header.Rtf);
            Assert.Equal(3600, chart.Header.Size.Width);
            Assert.Equal(new[] { "Region", "Amount" }, new[] { chart.ChartArea2D.AxisX.Title, chart.ChartArea2D.AxisY.Title });
            // crNumberFormatCurrencyTwoDecimal maps to "$0.00". With YAutoScale off, YMaxValue 500
            // becomes the axis maximum. The unset minimum becomes 0 with AutoMin off.
            Assert.Equal(new object[] { "$0.00", 500d, 0d, false }, new object[] { chart.ChartArea2D.AxisY.AnnoFormatString, chart.ChartArea2D.AxisY.Max, chart.ChartArea2D.AxisY.Min, chart.ChartArea2D.AxisY.AutoMin });
            Assert.False(chart.Legend.Visible);
            // The legend's compass follows LegendPosition even though ShowLegend hides the legend.
            Assert.Equal(ChartCompass.West, chart.Legend.Compass);
            Chart3DView view = chart.ChartArea3D.View;
            // The 3D view numbers for crViewingAngleFewSeriesView are filled in although this bar
            // chart is shown in 2D.
            Assert.Equal(new[] { 75d, 315, 2, 0.5, 10 }, new[] { view.RotationX, view.RotationZ, view.XScale, view.YScale, view.Perspective });
        }

        /// <summary>
        /// Subtype 62 is the third entry in the 3D surface block that starts at 60, and it is
        /// expected to give a zoned contour group.
        /// </summary>
        [Fact]
        public void ASurfaceChartIsThreeDimensionalAndEachSeriesTakesItsShareOfTheDataFields()
        {
            var chart = ImportChart(
                "<ChartStyle Type='crChartStyleType3DSurface' Subtype='62'><ChartStyle.TextOptions><ChartTextOptions GroupTitle='Month' SeriesTitle='Region' DataTitle='Sales' /></ChartStyle.TextOptions></ChartStyle>",
                "<DBField Name='Month' TableAlias='Orders' />",
                Amount + "<SummaryField Name='Average' Operation='crSummaryOperationNthLargest' OperationParameter='3'><SummaryField.SummarizedField>" + Amount + "</SummaryField.SummarizedField></SummaryField>");

            Assert.Equal(ChartVisualizationType.Visual3D, chart.VisualizationType);
            Chart3DGroup group = chart.ChartGroups3D.Group0;
            Assert.Equal(Chart3DType.ZAsContour, group.ChartType);
            Assert.True(group.Contour.IsZoned);
            // Each data field becomes its own series. The plain field gives [Amount]. The
            // NthLargest summary with OperationParameter 3 gives NthLargest([Amount], 3), labelled
            // from the operation rather than from the summary's name 'Average'.
            Assert.Equal(new[] { "[Amount]", "NthLargest([Amount], 3)" }, group.ChartData.SeriesValues.Select(series => series.DataValues.Single().ValueExpression));
            Assert.Equal(new[] { null, "Nth largest (N = 3) of Amount" }, group.ChartData.SeriesValues.Select(series => series.Label));
            // The series go only into the 3D group, so the 2D group stays empty.
            Assert.Empty(chart.ChartGroups2D.Group0.ChartData.SeriesValues);
            // Group, series and data titles become the X, Y and Z axis titles of the 3D area.
            Assert.Equal(new[] { "Month", "Region", "Sales" }, new[] { chart.ChartArea3D.AxisX.Title, chart.ChartArea3D.AxisY.Title, chart.ChartArea3D.AxisZ.Title });
        }

        /// <summary>
        /// Builds a subreport document whose SubreportLocation is its name plus ".rpt".
        /// </summary>
        private static string Subreport(string name, string parts)
        {
            return "<SubreportClientDocument Name='" + name + "' SubreportLocation='" + name + ".rpt'>" + parts + "</SubreportClientDocument>";
        }

        /// <summary>
        /// 'Lines' is embedded, 'Top' is on demand, and 'Ghost' names a subreport that the document
        /// does not contain. 'Order Lines' carries a record filter on Order ID and itself holds a
        /// nested subreport object.
        /// </summary>
        [Fact]
        public void EmbeddedSubreportsAreImportedWithTheirFilterAndOnDemandOnesBecomeLinks()
        {
            string subreportObjects =
                "<SubreportObject Name='Lines' SectionName='ReportFooterSection1' SubreportName='Order Lines' />" +
                "<SubreportObject Name='Top' SectionName='ReportFooterSection1' SubreportName='Top Products' EnableOnDemand='True' />" +
                "<SubreportObject Name='Ghost' SectionName='ReportFooterSection1' SubreportName='Missing' />";
            string orderLines = Subreport("Order Lines",
                "<SubreportClientDocument.DataDefinition><DataDefinition><DataDefinition.RecordFilter><Filter><Filter.FilterItems>" +
                "<FieldRangeFilterItem Operation='crSelectionOperationEqual'><FieldRangeFilterItem.RangeField><DBField Name='Order ID' TableAlias='Lines' /></FieldRangeFilterItem.RangeField>" +
                "<FieldRangeFilterItem.Values><ConstantValue Value='{}{?Pm-Orders.Order ID}' /></FieldRangeFilterItem.Values></FieldRangeFilterItem>" +
                "</Filter.FilterItems></Filter></DataDefinition.RecordFilter></DataDefinition></SubreportClientDocument.DataDefinition>" +
                "<SubreportClientDocument.ReportDefinition><ReportDefinition>" + Area("DetailArea", Section("DetailSection1",
                    "<SubreportObject Name='Nested' SectionName='DetailSection1' SubreportName='Top Products' />")) + "</ReportDefinition></SubreportClientDocument.ReportDefinition>");
            string topProducts = Subreport("Top Products", "<SubreportClientDocument.SummaryInfo><SummaryInfo Title='Best sellers' /></SubreportClientDocument.SummaryInfo>");

            var filter = Import(Write(Area("ReportFooterArea", Section("ReportFooterSection1", subreportObjects)),
                document: "<ReportClientDocument.Subreports>" + orderLines + topProducts + "</ReportClientDocument.Subreports>"));

            // Reports[0] is the main report and the subreports follow in document order. A
            // subreport with a SummaryInfo title is named by that title, otherwise by its own
            // name.
            Assert.Equal(new[] { "Order Lines", "Best sellers" }, filter.Reports.Skip(1).Select(report => report.ReportName));
            C1FlexReport main = filter.Reports[0];
            var lines = (SubreportField)main.Field("Lines");
            Assert.Same(filter.Reports[1], lines.Subreport);
            // The record filter's constant parameter value becomes the parameter reference
            // [Pm-Orders.Order ID] in a string expression, the form SubreportFilterConverter
            // builds.
            Assert.Equal("=\"\" & \"[Order ID] = \" & [Pm-Orders.Order ID] ", lines.SubreportFilter);
            // A subreport object inside a subreport is not imported as a subreport; it becomes a
            // text field naming the object kind and the object.
            Assert.Equal("Untranslated crReportObjectKindSubreport: Nested", ((TextField)filter.Reports[1].Field("Nested")).Text);

            // An on-demand subreport becomes a link-styled text field: the subreport's name,
            // underlined and blue.
            var top = (TextField)main.Field("Top");
            Assert.Equal("Top Products", top.Text);
            Assert.True(top.Font.Underline);
            Assert.Equal(System.Drawing.Color.Blue, top.ForeColor);
            // A subreport object whose subreport is missing stays a subreport field with no
            // subreport attached.
            Assert.Null(((SubreportField)main.Field("Ghost")).Subreport);

            // Two warnings are expected. The first quotes the record filter in Crystal syntax, and
            // the second names the missing subreport.
            Assert.Equal(2, filter.Messages.Count);
            Assert.All(filter.Messages, message => Assert.Equal(ImportMessageType.Warning, message.Type));
            Assert.Contains("\"{Lines.Order ID} = {?Pm-Orders.Order ID}\"", filter.Messages[0].Text);
            Assert.Contains("Missing", filter.Messages[1].Text);
        }
    }
}
