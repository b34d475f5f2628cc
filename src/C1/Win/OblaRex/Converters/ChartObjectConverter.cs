/*
 * Converts a Crystal chart report object into a FlexReport ChartField, carrying over its data
 * bindings, titles, axes, legend, chart type and styling. ImportReportObject first works out
 * whether the chart is one of the two 3D types and stores that in _is3D. Nearly every later step
 * reads that flag to choose between the 2D and 3D parts of the ChartField. ImportChartDefinition
 * builds category groups, series groups and series values from the condition and data fields,
 * turning summary fields into aggregate expressions. Header, footer and axis titles follow, and a
 * final style pass maps chart type, subtype, axes, legend, colors, sizes and data labels through a
 * set of enum lookup tables.
 */
using System;
using System.Text;
using C1.Win.FlexReport;
using C1.Win.FlexReport.Chart;
using C1.Win.Interop;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace C1.Win.OblaRex.Converters
{
    /// <summary>
    /// Imports one chart object. The base class holds Context and CrObject, which the methods here
    /// read, and this class adds only the 2D/3D flag as its own state.
    /// </summary>
    internal class ChartObjectConverter : ReportObjectConverter
    {
        /// <summary>
        /// True when the Crystal chart style type is 3DRiser or 3DSurface. It is set once in
        /// ImportReportObject before any other import step, then read to pick ChartGroups3D and
        /// ChartArea3D over their 2D counterparts.
        /// </summary>
        private bool _is3D;

        /// <summary>
        /// Passes the import context and the Crystal report object to the base converter; no chart
        /// state is set up until ImportReportObject runs.
        /// </summary>
        internal ChartObjectConverter(ImportContext context, ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        /// <summary>
        /// Supplies the FlexReport field type for this converter. ImportReportObject casts its
        /// flexField argument to ChartField, so the field it receives must be the kind created
        /// here.
        /// </summary>
        public override FieldBase CreateField()
        {
            return new ChartField();
        }

        /// <summary>
        /// Runs the base import for the common object properties first, then the chart-specific
        /// import. Requires CrObject to be a ChartObject whose ChartStyle implements
        /// ISCRChartStyleInternal.
        /// </summary>
        public override void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            ChartObject crChartObject = CrObject as ChartObject;
            ChartField chartField = flexField as ChartField;
            ISCRChartStyleInternal crChartStyle = crChartObject.ChartStyle as ISCRChartStyleInternal;

            // Must be computed before ImportChartField, because the definition, title, axis and
            // type steps all branch on _is3D.
            _is3D = Is3DChartType(crChartStyle.Type);

            // Only the 3D switch is set here; a 2D chart keeps the field's default visualization.
            if (_is3D)
                chartField.VisualizationType = ChartVisualizationType.Visual3D;

            ImportChartField(crChartObject, chartField);
        }
        #region Chart Field

        /// <summary>
        /// Order matters here. ImportChartDefinition creates the series, and the style pass that
        /// follows loops over SeriesValues to set markers, lines and data labels; run first, that
        /// pass would find no series to update.
        /// </summary>
        private void ImportChartField(ChartObject crChartObject, ChartField chartField)
        {
            ImportChartDefinition(crChartObject, chartField);
            ImportChartHeaderFooter(crChartObject, chartField);
            ImportChartStyle(crChartObject, chartField);
        }

        /// <summary>
        /// Maps the chart definition onto the FlexReport chart data. The first condition field
        /// becomes the category group, and each further condition field becomes a series group. The
        /// data fields are split into consecutive runs of valueLength fields, one run per series.
        /// Example: a bubble chart (3 values per series) with 6 data fields and 2 condition fields
        /// gives one category group, one series group and 2 series, reading fields 0-2 and 3-5.
        /// Because of integer division, data fields beyond a whole multiple of valueLength are not
        /// read.
        /// </summary>
        private void ImportChartDefinition(ChartObject crChartObject, ChartField chartField)
        {
            var crChartStyle = crChartObject.ChartStyle as ISCRChartStyleInternal;
            // In 3D mode the 3D group's chart data is filled instead, so only one of the two
            // groups receives the definition.
            var chartData = !_is3D ? chartField.ChartGroups2D.Group0.ChartData : chartField.ChartGroups3D.Group0.ChartData;
            var crChartDef = crChartObject.ChartDefinition;
            var conditionFieldsCount = crChartDef.ConditionFields.Count;
            var valueLength = GetValueLength(crChartStyle);
            var seriesCount = crChartDef.DataFields.Count / valueLength;
            // True when there is exactly one condition field and several series. Each series is
            // then labelled from its first value's summary description further down.
            var isReplicatedSeries = conditionFieldsCount == 1 && seriesCount > 1;

            #region Charts using IsForEachRecord.

            // Only charts with no condition field and an open print job query the print engine.
            // When the call returns true, IsForEachRecord is set from the result, and
            // GetValueExpression reads that flag to skip aggregation.
            if (conditionFieldsCount == 0 && Context.PrintJob > 0)
            {
                // Any exception from the native query is swallowed and leaves IsForEachRecord
                // unchanged, so the import continues without it.
                try
                {
                    PrintEngine.GraphDataInfo graphDataInfo = new PrintEngine.GraphDataInfo();
                    // StructSize carries the structure's marshaled size into the native call.
                    graphDataInfo.StructSize = (short)System.Runtime.InteropServices.Marshal.SizeOf(graphDataInfo);

                    if (PrintEngine.GetGraphDataInfo(Context.PrintJob, (short)crChartObject.SectionCode, Utils.GetElementIndex(Context, crChartObject), ref graphDataInfo))
                        chartData.IsForEachRecord = graphDataInfo.ForEachRecord != 0;
                }
                catch { }
            }

            #endregion

            #region CategoryGroups

            // Only ConditionFields[0] becomes a category group. Its formula is translated through
            // the context, and the group keeps the Crystal field name.
            if (conditionFieldsCount > 0)
            {
                var group = chartData.CategoryGroups.AddNewGroup();
                var field = crChartDef.ConditionFields[0];
                group.GroupExpression = Context.GetExpression(field.FormulaForm);
                group.Name = field.Name;
            }

            #endregion

            #region SeriesGroups

            // Starts at 1 because index 0 was used for the category group. Each remaining
            // condition field adds one series group, in order.
            for (var i = 1; i < conditionFieldsCount; i++)
            {
                var field = crChartDef.ConditionFields[i];
                var group = chartData.SeriesGroups.AddNewGroup();
                group.GroupExpression = Context.GetExpression(field.FormulaForm);
                group.Name = field.Name;
            }

            #endregion

            #region SeriesValues

            // Adds one series for each run of valueLength data fields.
            for (var j = 0; j < seriesCount; j++)
            {
                var dataValue = chartData.SeriesValues.AddNewSeries();

                // Computed per series, but depends only on chart type and counts. It is true for
                // pie and doughnut charts, and for charts with more than one condition field and a
                // single series.
                var hasReplicatedCategory = crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypePie ||
                    crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypeDoughnut ||
                    (conditionFieldsCount > 1 && seriesCount == 1);

                if (hasReplicatedCategory)
                {
                    //prevent AS showing series name in addition to categories
                    dataValue.Label = " ";
                }
                dataValue.Display = ChartSeriesDisplay.Both;

                for (var k = 0; k < valueLength; k++)
                {
                    // The index j * valueLength + k walks the runs in order; with valueLength 2,
                    // series 1 reads fields 2 and 3.
                    var field = crChartDef.DataFields[j * valueLength + k];

                    var value = dataValue.DataValues.AddNewValue();
                    string dataDescription;
                    // dataDescription is filled only for summary fields that get aggregated; plain
                    // fields and per-record charts give an empty string.
                    value.ValueExpression = GetValueExpression(field, chartData.IsForEachRecord, out dataDescription);

                    // Only the first value of a series names it, and only when the label was not
                    // already blanked for replicated categories. Example: one condition field and
                    // two Sum series whose expressions are [Amount] and [Cost] yield the labels
                    // "Sum of Amount" and "Sum of Cost".
                    if (!hasReplicatedCategory && isReplicatedSeries && k == 0 && !String.IsNullOrEmpty(dataDescription))
                        dataValue.Label = dataDescription;
                }
            }

            #endregion
        }

        /// <summary>
        /// Builds the value expression for one data field and reports a readable description
        /// through summaryDescription. A plain field is passed through Context.GetExpression. A
        /// summary field in a per-record chart uses its summarized field without aggregation.
        /// Otherwise the summary becomes an aggregate call, shaped by the argument count that
        /// GetAggregate reports.
        /// </summary>
        private String GetValueExpression(ISCRField crDataField, Boolean isForEachRecord, out String summaryDescription)
        {
            // Starts empty so that both early returns hand back an empty description.
            summaryDescription = "";

            var crSummaryField = crDataField as ISCRSummaryField;
            if (crSummaryField == null)
                return Context.GetExpression(crDataField.FormulaForm);

            if (isForEachRecord)
                return Context.GetExpression(crSummaryField.SummarizedField.FormulaForm);

            var stringBuilder = new StringBuilder();

            var crOperation = crSummaryField.Operation;
            var argsCount = 0;

            // GetAggregate gives the function name and a short description. Both are empty, with
            // argsCount 1, for an operation it does not list.
            var aggregate = GetAggregate(crOperation, out argsCount, out summaryDescription);
            var summarizedField = Context.GetExpression(crSummaryField.SummarizedField.FormulaForm);

            // rawName is the summarized expression with one enclosing pair of square brackets
            // removed, used only in the description text. "[Amount]" becomes "Amount"; an
            // expression not wrapped in brackets is kept as is.
            var rawName = summarizedField;
            if (rawName.StartsWith("[") && rawName.EndsWith("]"))
                rawName = rawName.Substring(1, rawName.Length - 2);

            // One-argument aggregates wrap the summarized expression directly. Example: Sum over
            // [Amount] gives "Sum([Amount])" and the description "Sum of Amount".
            if (argsCount == 1)
            {
                stringBuilder.AppendFormat("{0}({1})", aggregate, summarizedField);

                // A percentage summary divides by the same aggregate scoped to a group name, then
                // scales by 100. With SecondGroup null and a chart named Chart1, Sum over [Amount]
                // becomes "Sum([Amount])/Sum([Amount], "Chart1")*100", described as "Percentage of
                // Sum of Amount".
                if (crSummaryField.IsPercentageSummary)
                {
                    summaryDescription = "Percentage of " + summaryDescription;
                    stringBuilder.Append("/");
                    // The group name comes from the second group's condition field when there is
                    // one, otherwise from the report object's own name.
                    var groupField = crSummaryField.SecondGroup == null ? CrObject.Name : crSummaryField.SecondGroup.ConditionField.Name;
                    stringBuilder.AppendFormat("{0}({1}, \"{2}\")", aggregate, summarizedField, groupField);
                    stringBuilder.Append("*100");
                }
                summaryDescription += " of " + rawName;
            }
            else if (argsCount == 2 &&
                (crOperation == CrSummaryOperationEnum.crSummaryOperationNthLargest || crOperation == CrSummaryOperationEnum.crSummaryOperationNthSmallest ||
                crOperation == CrSummaryOperationEnum.crSummaryOperationPercentile || crOperation == CrSummaryOperationEnum.crSummaryOperationNthMostFrequent))
            {
                // Operations with a numeric parameter pass it as the second argument. Example:
                // NthLargest with parameter 5 over [Amount] gives "NthLargest([Amount], 5)" and
                // the description "Nth largest (N = 5) of Amount". A percentile uses "P" instead
                // of "N" in the description.
                var argument = crSummaryField.OperationParameter;
                summaryDescription += String.Format(" ({0} = {1}) of {2}",
                    crOperation == CrSummaryOperationEnum.crSummaryOperationPercentile ? "P" : "N",
                    argument,
                    rawName);
                stringBuilder.AppendFormat("{0}({1}, {2})", aggregate, summarizedField, argument);
            }
            else if (argsCount == 2 &&
                (crOperation == CrSummaryOperationEnum.crSummaryOperationCovariance || crOperation == CrSummaryOperationEnum.crSummaryOperationCorrelation ||
                crOperation == CrSummaryOperationEnum.crSummaryOperationWeightedAvg))
            {
                // The second field of these two-field summaries is not available here. A warning
                // is logged and the summarized field is used for both arguments, for example
                // "Covariance([Amount], [Amount])".
                Context.Filter.Messages.Add(ImportMessageType.Warning, String.Format("Cannot get the second field for {0}'s {1} summary value.", CrObject.Name, aggregate));
                summaryDescription += String.Format(" of {0} with {1}", rawName, rawName);
                stringBuilder.AppendFormat("{0}({1}, {2})", aggregate, summarizedField, summarizedField);
            }

            return stringBuilder.ToString();
        }

        #endregion

        #region Chart Header/Footer

        /// <summary>
        /// Fills the header, footer, axis titles and legend font. The header gets both a plain Text
        /// value and RTF; the footer gets plain text only. Both helpers skip titles that are null
        /// or empty.
        /// </summary>
        private void ImportChartHeaderFooter(ChartObject crChartObject, ChartField chartField)
        {
            var crTextOptions = crChartObject.ChartStyle.TextOptions;

            //Header
            ImportChartTitleText(chartField, chartField.Header, crTextOptions.Title, crTextOptions.TitleFont, ChartAlignHorz.Center);
            // A subtitle without a title takes the title's place, with the subtitle font. When a
            // title is present, the subtitle is appended to the header text after a line break and
            // keeps the title's font and style.
            if (!String.IsNullOrEmpty(crTextOptions.Subtitle))
            {
                if (String.IsNullOrEmpty(crTextOptions.Title))
                {
                    ImportChartTitleText(chartField, chartField.Header, crTextOptions.Subtitle, crTextOptions.SubtitleFont, ChartAlignHorz.Center);
                }
                else
                {
                    chartField.Header.Text += "\r\n" + crTextOptions.Subtitle;
                }
            }
            // The RTF version holds the title and subtitle as separate centered paragraphs, each
            // with its own font and color.
            AppendChartTitleRtf(chartField.Header, crTextOptions.Title, crTextOptions.TitleFont, System.Windows.Forms.HorizontalAlignment.Center);
            AppendChartTitleRtf(chartField.Header, crTextOptions.Subtitle, crTextOptions.SubtitleFont, System.Windows.Forms.HorizontalAlignment.Center);

            //Footer
            ImportChartTitleText(chartField, chartField.Footer, crTextOptions.Footnote, crTextOptions.FootnoteFont, ChartAlignHorz.Far);

            //Axis title
            if (_is3D)
                ImportChartAxisTitle3D(crChartObject, chartField);
            else
                ImportChartAxisTitle2D(crChartObject, chartField);

            //Legend title
            var style = chartField.Legend.Style;
            // ConvertFont is applied to a clone of the legend font, which is then assigned back
            // through the Font setter.
            var font = style.Font.Clone();
            Utils.ConvertFont(crTextOptions.LegendFont.Font, font);
            style.Font = font;
            style.ForeColor = Utils.ConvertColorFromUint(crTextOptions.LegendFont.Color);
        }

        /// <summary>
        /// On a 2D chart, the group title goes to the X axis, the data title to Y and the series
        /// title to Y2, each with the matching label font and color.
        /// </summary>
        private void ImportChartAxisTitle2D(ChartObject crChartObject, ChartField chartField)
        {
            var crTextOptions = crChartObject.ChartStyle.TextOptions;

            //X group title
            var xaxis = chartField.ChartArea2D.AxisX;
            xaxis.Title = crTextOptions.GroupTitle;
            var xfont = xaxis.Font.Clone();
            Utils.ConvertFont(crTextOptions.GroupLabelFont.Font, xfont);
            xaxis.Font = xfont;
            xaxis.ForeColor = Utils.ConvertColorFromUint(crTextOptions.GroupLabelFont.Color);

            //Y Data title
            var yaxis = chartField.ChartArea2D.AxisY;
            yaxis.Title = crTextOptions.DataTitle;
            var yfont = yaxis.Font.Clone();
            Utils.ConvertFont(crTextOptions.DataLabelFont.Font, yfont);
            yaxis.Font = yfont;
            yaxis.ForeColor = Utils.ConvertColorFromUint(crTextOptions.DataLabelFont.Color);

            //Y2 Data title
            var y2axis = chartField.ChartArea2D.AxisY2;
            y2axis.Title = crTextOptions.SeriesTitle;
            var y2font = y2axis.Font.Clone();
            Utils.ConvertFont(crTextOptions.SeriesLabelFont.Font, y2font);
            y2axis.Font = y2font;
            y2axis.ForeColor = Utils.ConvertColorFromUint(crTextOptions.SeriesLabelFont.Color);
        }

        /// <summary>
        /// On a 3D chart, X takes the group title, Y the series title and Z the data title. Only
        /// the titles are set here, not fonts or colors.
        /// </summary>
        private void ImportChartAxisTitle3D(ChartObject crChartObject, ChartField chartField)
        {
            var crTextOptions = crChartObject.ChartStyle.TextOptions;

            chartField.ChartArea3D.AxisX.Title = crTextOptions.GroupTitle;
            chartField.ChartArea3D.AxisY.Title = crTextOptions.SeriesTitle;
            chartField.ChartArea3D.AxisZ.Title = crTextOptions.DataTitle;
        }

        #endregion
        #region Chart Style

        /// <summary>
        /// The type step runs first because SetChartDataLabel, called from
        /// ImportChartMiscProperties, reads the ChartType and Is100Percent that the type step sets.
        /// Returns without any styling if the style does not implement the internal interface.
        /// </summary>
        private void ImportChartStyle(ChartObject crChartObject, ChartField chartField)
        {
            var crChartStyle = crChartObject.ChartStyle as ISCRChartStyleInternal;
            if (crChartStyle == null)
                return;

            ImportChartType(crChartStyle, chartField);
            ImportChartAxes(crChartObject, chartField);
            ImportChartLegend(crChartStyle, chartField);
            ImportChartMiscProperties(crChartStyle, chartField);
        }

        private void ImportChartAxes(ChartObject crChartObject, ChartField chartField)
        {
            if (_is3D)
                ImportChart3DAxes(crChartObject, chartField);
            else
                ImportChart2DAxes(crChartObject, chartField);
        }

        /// <summary>
        /// Maps gridlines, ranges and number formats onto the 2D X, Y and Y2 axes. The X axis gets
        /// gridlines and the no-overlap setting only; range and format apply to Y and Y2.
        /// </summary>
        private void ImportChart2DAxes(ChartObject crChartObject, ChartField chartField)
        {
            var crChartStyle = crChartObject.ChartStyle as ISCRChartStyleInternal;
            if (crChartStyle == null)
                return;

            #region AxisX

            var axis = chartField.ChartArea2D.AxisX;
            ImportChart2DAxisGridLine(axis, crChartStyle.GroupAxisXGridLine);

            //Citing Radar A3 in C1FR Demos
            axis.NoAnnoOverlap = true;
            // A radar chart always shows the X major grid, whatever gridline type the style sets.
            if (crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypeRadar)
                axis.GridMajor.Visible = true;
            #endregion

            #region AxisY

            axis = chartField.ChartArea2D.AxisY;
            ImportChart2DAxisGridLine(axis, crChartStyle.AxisYGridLine);

            ImportChart2DAxis(axis, crChartStyle.YAutoRange, crChartStyle.YAutoScale, crChartStyle.YMaxValue, crChartStyle.YMinValue, crChartStyle.YNumberFormat);

            // These chart-type adjustments come after ImportChart2DAxis so that they override it.
            // A Gantt chart's date annotation replaces the General format set there, and a radar
            // chart's Y minimum is forced to 0.
            if (crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypeGantt)
                axis.AnnoFormat = ChartFormat.Date;
            else if (crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypeRadar)
                axis.Min = 0;

            #endregion

            #region AxisY2

            axis = chartField.ChartArea2D.AxisY2;
            ImportChart2DAxisGridLine(axis, crChartStyle.AxisY2GridLine);

            ImportChart2DAxis(axis, crChartStyle.Y2AutoRange, crChartStyle.Y2AutoScale, crChartStyle.Y2MaxValue, crChartStyle.Y2MinValue, crChartStyle.Y2NumberFormat);

            #endregion
        }

        /// <summary>
        /// On a 3D chart the Crystal Y value settings go to the Z axis. Only that axis gets range
        /// and number format; X and Y get gridlines only.
        /// </summary>
        private void ImportChart3DAxes(ChartObject crChartObject, ChartField chartField)
        {
            var crChartStyle = crChartObject.ChartStyle as ISCRChartStyleInternal;
            if (crChartStyle == null)
                return;

            Chart3DAxis axis = null;

            #region Group Axis X

            axis = chartField.ChartArea3D.AxisX;
            ImportChart3DAxisGridLine(axis, crChartStyle.GroupAxisXGridLine);

            #endregion

            #region Series Axis

            axis = chartField.ChartArea3D.AxisY;
            ImportChart3DAxisGridLine(axis, crChartStyle.SeriesAxisGridLine);

            #endregion

            #region Axis Y

            axis = chartField.ChartArea3D.AxisZ;
            ImportChart3DAxisGridLine(axis, crChartStyle.AxisYGridLine);
            ImportChart3DAxis(axis, crChartStyle.YAutoRange, crChartStyle.YMaxValue, crChartStyle.YMinValue, crChartStyle.YNumberFormat);

            #endregion
        }

        /// <summary>
        /// Copies range and format into a 2D axis. AutoMax follows auto-range; AutoMin is on only
        /// when auto-range is set and the minimum is nonzero; with auto-scale off, the minimum is
        /// pinned at 0. Example: auto-range on, min 0 and max 500 give AutoMax true, AutoMin false,
        /// Min 0. The same with min 50 gives AutoMin true. Auto-scale off always ends with AutoMin
        /// false and Min 0.
        /// </summary>
        private void ImportChart2DAxis(Chart2DAxis axis, Boolean crAutoRange, Boolean crAutoScale, Double crMaxValue, Double crMinValue, CrNumberFormatEnum crNumberFormat)
        {
            axis.NoAnnoOverlap = true;
            axis.Max = crMaxValue;
            axis.Min = crMinValue;
            axis.AutoMax = crAutoRange;
            axis.AutoMin = crAutoRange && crMinValue != 0;
            //AutoScale corresponding to min = 0;
            if (!crAutoScale)
            {
                axis.AutoMin = false;
                axis.Min = 0;
            }

            // GetChartNumberFormatString never returns null or empty, falling back to "0", so the
            // General format with a format string is always applied here.
            var formatString = GetChartNumberFormatString(crNumberFormat);
            if (!String.IsNullOrEmpty(formatString))
            {
                axis.AnnoFormat = ChartFormat.General;
                axis.AnnoFormatString = formatString;
            }
        }

        /// <summary>
        /// Grid types other than major, minor or both leave the axis grids as they were.
        /// </summary>
        private void ImportChart2DAxisGridLine(Chart2DAxis axis, CrGridTypeEnum crGridType)
        {
            switch (crGridType)
            {
                case CrGridTypeEnum.crGridTypeMajor:
                    axis.GridMajor.Visible = true;
                    break;
                case CrGridTypeEnum.crGridTypeMinor:
                    axis.GridMinor.Visible = true;
                    break;
                case CrGridTypeEnum.crGridTypeBoth:
                    axis.GridMajor.Visible = true;
                    axis.GridMinor.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Unlike the 2D version, AutoMin follows auto-range alone, and no auto-scale rule applies.
        /// </summary>
        private void ImportChart3DAxis(Chart3DAxis axis, Boolean crAutoRange, Double crMaxValue, Double crMinValue, CrNumberFormatEnum crNumberFormat)
        {
            axis.Max = crMaxValue;
            axis.Min = crMinValue;
            axis.AutoMax = crAutoRange;
            axis.AutoMin = crAutoRange;

            var formatString = GetChartNumberFormatString(crNumberFormat);
            if (!String.IsNullOrEmpty(formatString))
            {
                axis.AnnoFormat = ChartFormat.General;
                axis.AnnoFormatString = formatString;
            }
        }

        /// <summary>
        /// Only the major grid is handled for 3D axes. Major and both switch it on for all three
        /// planes; minor and other values change nothing.
        /// </summary>
        private void ImportChart3DAxisGridLine(Chart3DAxis axis, CrGridTypeEnum crGridType)
        {
            switch (crGridType)
            {
                case CrGridTypeEnum.crGridTypeMajor:
                case CrGridTypeEnum.crGridTypeBoth:
                    axis.MajorGrid.IsOnXYPlane = true;
                    axis.MajorGrid.IsOnXZPlane = true;
                    axis.MajorGrid.IsOnYZPlane = true;
                    break;
            }
        }
        #region Legend

        /// <summary>
        /// Sets legend visibility and position. The pie legend layout is written to the 2D group
        /// even for a 3D chart.
        /// </summary>
        private void ImportChartLegend(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var legend = chartField.Legend;

            legend.Visible = crChartStyle.ShowLegend;
            legend.Compass = GetChartLegendCompass(crChartStyle.LegendPosition);
            chartField.ChartGroups2D.Group0.Pie.LegendLayout = GetChartPieLegendLayout(crChartStyle.LegendLayout);
        }

        #endregion

        /// <summary>
        /// Sets colors, pie and bar sizing, 3D view angles and data labels. Grayscale is on only
        /// for the black-and-white color setting. Color generation is Byte when
        /// Context.MajorVersion is 10 or lower, otherwise Double. Example: bar size small gives
        /// ClusterWidth 50 and ClusterOverlap -60.
        /// </summary>
        private void ImportChartMiscProperties(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            chartField.UseGrayscale = GetChartUseGrayscale(crChartStyle.ChartColor);
            chartField.ColorGeneration = (Context.MajorVersion <= 10 ? ChartColorGeneration.Byte : ChartColorGeneration.Double);

            var group = chartField.ChartGroups2D.Group0;
            group.ChartData.ColorMode = ChartColorMode.Series;

            //PIE
            group.Pie.OtherOffset = GetChartPieOtherOffset(crChartStyle.PieSize);

            //Bar / Histogram / Funnel
            group.Bar.ClusterWidth = GetChartBarClusterWidth(crChartStyle.BarSize);
            var isHistogram = crChartStyle.Type == CrChartStyleTypeEnum.crChartStyleTypeNumeric;
            // The numeric chart type, flagged here as isHistogram, fully overlaps its bars at 100;
            // other types take the overlap from the bar size.
            group.Bar.ClusterOverlap = isHistogram ? 100 : GetChartBarClusterOverlap(crChartStyle.BarSize);

            var group3d = chartField.ChartGroups3D.Group0;
            group3d.ChartData.ColorMode = ChartColorMode.Series;

            // The six 3D view settings are copied from the state that GetViewAngleState picks for
            // the viewing angle.
            var viewAngleState = GetViewAngleState(crChartStyle.ViewingAngle);
            var view3d = chartField.ChartArea3D.View;
            view3d.RotationX = viewAngleState.RotateX;
            view3d.RotationY = viewAngleState.RotateY;
            view3d.RotationZ = viewAngleState.RotateZ;
            view3d.XScale = viewAngleState.ScaleX;
            view3d.YScale = viewAngleState.ScaleY;
            view3d.Perspective = viewAngleState.Perspective;

            // Runs last so that the label template sees the chart type and stacking already set by
            // ImportChartType.
            SetChartDataLabel(crChartStyle, chartField);
        }

        #endregion

        #region Chart Type

        private void ImportChartType(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            if (_is3D)
                ImportChart3DType(crChartStyle, chartField);
            else
                ImportChart2DType(crChartStyle, chartField);
        }

        /// <summary>
        /// Sets the 2D chart type from the Crystal style type and hands subtype details to a
        /// helper. The X axis is set to text first; the bubble, XY scatter and numeric helpers
        /// switch it to numeric afterwards, so this default must stay before the switch.
        /// </summary>
        private void ImportChart2DType(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;
            group.AxisXType = ChartAxisType.Text;

            switch (crChartStyle.Type)
            {
                #region crChartStyleTypeBar

                case CrChartStyleTypeEnum.crChartStyleTypeBar:
                    group.ChartType = Chart2DType.Bar;
                    ImportChartBarSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeLine

                case CrChartStyleTypeEnum.crChartStyleTypeLine:
                    group.ChartType = Chart2DType.XYPlot;
                    ImportChartLineSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeArea

                case CrChartStyleTypeEnum.crChartStyleTypeArea:
                    group.ChartType = Chart2DType.Area;
                    ImportChartAreaSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypePie

                case CrChartStyleTypeEnum.crChartStyleTypePie:
                    group.ChartType = Chart2DType.Pie;
                    ImportChartPieSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeDoughnut

                case CrChartStyleTypeEnum.crChartStyleTypeDoughnut:
                    group.ChartType = Chart2DType.Pie;
                    ImportChartDoughnutSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeXYScatter

                case CrChartStyleTypeEnum.crChartStyleTypeXYScatter:
                    group.ChartType = Chart2DType.XYPlot;
                    ImportChartXYScatterSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeRadar

                case CrChartStyleTypeEnum.crChartStyleTypeRadar:
                    group.ChartType = Chart2DType.Radar;
                    ImportChartRadarSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeBubble

                case CrChartStyleTypeEnum.crChartStyleTypeBubble:
                    group.ChartType = Chart2DType.Bubble;
                    ImportChartBubbleSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeStocked

                // Stocked and numeric types get their ChartType from their subtype helper rather
                // than here.
                case CrChartStyleTypeEnum.crChartStyleTypeStocked:
                    ImportChartStockedSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeNumeric

                case CrChartStyleTypeEnum.crChartStyleTypeNumeric:
                    ImportChartNumericSubtype(crChartStyle, chartField);
                    break;

                #endregion
                #region crChartStyleTypeGantt

                // Gantt charts are drawn inverted like horizontal bars, with their axis labels
                // source set to Axis.
                case CrChartStyleTypeEnum.crChartStyleTypeGantt:
                    group.ChartType = Chart2DType.Gantt;
                    group.Gantt.AxisLabelsSource = ChartAxisLabelsSource.Axis;
                    SetChartAreaInverted(chartField);
                    break;

                #endregion
                #region crChartStyleTypeHistogram

                case CrChartStyleTypeEnum.crChartStyleTypeHistogram:
                    group.ChartType = Chart2DType.Histogram;
                    break;

                #endregion
                #region crChartStyleTypeFunnel

                // Funnel maps to Pie, with no subtype handling.
                case CrChartStyleTypeEnum.crChartStyleTypeFunnel:
                    group.ChartType = Chart2DType.Pie;
                    break;

                #endregion
                #region Unsupported types

                case CrChartStyleTypeEnum.crChartStyleTypeGauge:
                case CrChartStyleTypeEnum.crChartStyleTypeOrganizational:
                case CrChartStyleTypeEnum.crChartStyleTypeUserDefined:
                case CrChartStyleTypeEnum.crChartStyleTypeUnknown:
                    group.ChartType = Chart2DType.Bar; // arbitrary
                    break;

                // These two types set _is3D, so ImportChartType sends them to ImportChart3DType
                // and this method is not reached for them.
                case CrChartStyleTypeEnum.crChartStyleType3DRiser:
                case CrChartStyleTypeEnum.crChartStyleType3DSurface:
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Sets the shared 3D rotation, elevation shading colors and planar contour method, then
        /// the 3D chart type. Riser becomes XYZ bars; surface becomes Z-as-contour and goes on to
        /// its subtype.
        /// </summary>
        private void ImportChart3DType(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups3D.Group0;

            //Citing Cone in C1FR Demos
            chartField.ChartArea3D.View.RotationZ = 315;

            var elevation = chartField.ChartGroups3D.Group0.Elevation;
            elevation.ShadedBottomColor = C1Colors.FromRgb(173, 216, 230);
            elevation.ShadedTopColor = C1Colors.FromRgb(255, 228, 225);

            chartField.ChartGroups3D.Group0.Contour.ContourMethod = Chart3DContourMethod.Planar;

            switch (crChartStyle.Type)
            {
                case CrChartStyleTypeEnum.crChartStyleType3DRiser:
                    group.ChartType = Chart3DType.XYZBars;
                    break;

                case CrChartStyleTypeEnum.crChartStyleType3DSurface:
                    group.ChartType = Chart3DType.ZAsContour;
                    ImportChart3DSurfaceSubType(crChartStyle, chartField);
                    break;
            }
        }

        private void ImportChart3DSurfaceSubType(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups3D.Group0;

            // Only subtype 62 changes the contours, switching to the rainbow color set without
            // lines, zoned by X data. Other surface subtypes keep the defaults.
            if (crChartStyle.Subtype == 62)
            {
                chartField.ChartGroups3D.ContourStyles.ColorSet = ChartColorSet.RainbowHideLines;
                group.Contour.IsZoned = true;
                group.Contour.ZoneMethod = Chart3DZoneMethod.XData;
            }
        }

        /// <summary>
        /// Numeric charts plot against a numeric X axis. Line subtypes become XY plots with markers
        /// and solid lines, while area and bar subtypes keep their own type. Date subtypes annotate
        /// X as DateTime and number subtypes use one decimal. Unlisted subtypes fall to the
        /// default: a bar chart with Decimal1.
        /// </summary>
        private void ImportChartNumericSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var axis = chartField.ChartArea2D.AxisX;
            var group = chartField.ChartGroups2D.Group0;
            group.AxisXType = ChartAxisType.Numeric;
            switch ((CrNumericChartStyleSubtypeEnumInternal)crChartStyle.Subtype)
            {
                case CrNumericChartStyleSubtypeEnumInternal.CrNumericChartStyleSubtypeLineDate:
                    group.ChartType = Chart2DType.XYPlot;
                    SetChartMarker(crChartStyle, chartField);
                    SetChartLine(chartField);
                    axis.AnnoFormat = ChartFormat.DateTime;
                    break;

                case CrNumericChartStyleSubtypeEnumInternal.CrNumericChartStyleSubtypeLineNumber:
                    group.ChartType = Chart2DType.XYPlot;
                    SetChartMarker(crChartStyle, chartField);
                    SetChartLine(chartField);
                    axis.AnnoFormat = ChartFormat.Decimal1;
                    break;

                case CrNumericChartStyleSubtypeEnumInternal.CrNumericChartStyleSubtypeAreaDate:
                    group.ChartType = Chart2DType.Area;
                    axis.AnnoFormat = ChartFormat.DateTime;
                    break;

                case CrNumericChartStyleSubtypeEnumInternal.CrNumericChartStyleSubtypeAreaNumber:
                    group.ChartType = Chart2DType.Area;
                    axis.AnnoFormat = ChartFormat.Decimal1;
                    break;

                case CrNumericChartStyleSubtypeEnumInternal.CrNumericChartStyleSubtypeBarDate:
                    group.ChartType = Chart2DType.Bar;
                    axis.AnnoFormat = ChartFormat.DateTime;
                    break;

                default:
                    group.ChartType = Chart2DType.Bar;
                    axis.AnnoFormat = ChartFormat.Decimal1;
                    break;
            }
        }

        /// <summary>
        /// Styles each series line and symbol, then chooses the type. Subtype 101, which
        /// GetValueLength gives 4 fields per series, becomes HiLoOpenClose. Any other subtype
        /// becomes HiLo, with 2 fields per series.
        /// </summary>
        private void ImportChartStockedSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            SetChartStockedLineSymbol(chartField);

            if (crChartStyle.Subtype == 101)
                group.ChartType = Chart2DType.HiLoOpenClose;
            else
                group.ChartType = Chart2DType.HiLo;
        }

        /// <summary>
        /// Bubbles use a numeric X axis, sized markers and no connecting lines.
        /// </summary>
        private void ImportChartBubbleSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            chartField.ChartGroups2D.Group0.AxisXType = ChartAxisType.Numeric;

            SetBubbleChartMarker(crChartStyle, chartField);
            ClearChartLine(chartField);
        }

        /// <summary>
        /// Subtype 81 is a filled radar, which is also stacked; other subtypes keep the plain
        /// radar.
        /// </summary>
        private void ImportChartRadarSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            if (crChartStyle.Subtype == 81) //Filled
            {
                group.Stacked = true;
                group.Radar.Filled = true;
            }
        }

        /// <summary>
        /// Scatter points get markers without connecting lines. The label subtypes add data labels
        /// here, and ImportChartMiscProperties sets them again later from the same style settings.
        /// </summary>
        private void ImportChartXYScatterSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            chartField.ChartGroups2D.Group0.AxisXType = ChartAxisType.Numeric;

            SetChartMarker(crChartStyle, chartField);
            ClearChartLine(chartField);

            var subtype = (CrXYScatterChartStyleSubtypeEnum)crChartStyle.Subtype;
            if (subtype == CrXYScatterChartStyleSubtypeEnum.crXYScatterChartStyleSubtype_showLabel
                || subtype == CrXYScatterChartStyleSubtypeEnum.crXYScatterChartStyleSubtype_showLabelAndValue)
            {
                SetChartDataLabel(crChartStyle, chartField);
            }
        }

        /// <summary>
        /// A doughnut is a pie with an inner radius of 70. Only the two 3D subtypes listed add the
        /// 3D view.
        /// </summary>
        private void ImportChartDoughnutSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            group.Pie.InnerRadius = 70;

            var subtype = (CrDoughnutChartStyleSubtypeEnum)crChartStyle.Subtype;

            if (subtype == CrDoughnutChartStyleSubtypeEnum.crDoughnutChartStyleSubtype_3D_showValue
                || subtype == CrDoughnutChartStyleSubtypeEnum.crDoughnutChartStyleSubtype_3D_showLabelAndValue)
                SetChartView3D(chartField);
        }

        /// <summary>
        /// The 3D and lift subtypes switch on SetChartView3D; all other pie subtypes keep the flat
        /// view.
        /// </summary>
        private void ImportChartPieSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var subtype = (CrPieChartStyleSubtypeEnum)crChartStyle.Subtype;
            if (subtype == CrPieChartStyleSubtypeEnum.crPieChartStyleSubtype_3D
                || subtype == CrPieChartStyleSubtypeEnum.crPieChartStyleSubtype_lift3D
                || subtype == CrPieChartStyleSubtypeEnum.crPieChartStyleSubtype_lift)
            {
                SetChartView3D(chartField);
            }
        }

        /// <summary>
        /// Stacked and percent subtypes stack the group, and percent ones also scale to 100
        /// percent. Faked 3D subtypes add the shallow 3D view. The absolute subtype and unlisted
        /// ones leave stacking off.
        /// </summary>
        private void ImportChartAreaSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            switch ((CrAreaChartStyleSubtypeEnum)crChartStyle.Subtype)
            {
                case CrAreaChartStyleSubtypeEnum.crAreaChartStyleSubtypeStacked:
                    group.Stacked = true;
                    break;

                case CrAreaChartStyleSubtypeEnum.crAreaChartStyleSubtypePercent:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    break;

                case CrAreaChartStyleSubtypeEnum.crAreaChartStyleSubtypeFaked3DAbsolute:
                    SetChartFakeView3D(chartField);
                    break;

                case CrAreaChartStyleSubtypeEnum.crAreaChartStyleSubtypeFaked3DStacked:
                    group.Stacked = true;
                    SetChartFakeView3D(chartField);
                    break;

                case CrAreaChartStyleSubtypeEnum.crAreaChartStyleSubtypeFaked3DPercent:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    SetChartFakeView3D(chartField);
                    break;
            }
        }

        /// <summary>
        /// A bar that is not vertical is drawn by inverting the chart area. The subtype then adds
        /// stacking, 100 percent scaling or the faked 3D view.
        /// </summary>
        private void ImportChartBarSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            if (!crChartStyle.IsVerticalBar)
                SetChartAreaInverted(chartField);

            switch ((CrBarChartStyleSubtypeEnum)crChartStyle.Subtype)
            {
                case CrBarChartStyleSubtypeEnum.crBarChartStyleSubtypeStacked:
                    group.Stacked = true;
                    break;

                case CrBarChartStyleSubtypeEnum.crBarChartStyleSubtypePercent:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    break;

                case CrBarChartStyleSubtypeEnum.crBarChartStyleSubtypeFaked3DSideBySide:
                    SetChartFakeView3D(chartField);
                    break;

                case CrBarChartStyleSubtypeEnum.crBarChartStyleSubtypeFaked3DStacked:
                    group.Stacked = true;
                    SetChartFakeView3D(chartField);
                    break;

                case CrBarChartStyleSubtypeEnum.crBarChartStyleSubtypeFaked3DPercent:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    SetChartFakeView3D(chartField);
                    break;
            }
        }

        /// <summary>
        /// Plain stacked and percentage lines, and unlisted subtypes, drop markers. The WithMarkers
        /// subtypes take marker shape and size from the style.
        /// </summary>
        private void ImportChartLineSubtype(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            switch ((CrLineChartStyleSubtypeEnum)crChartStyle.Subtype)
            {
                case CrLineChartStyleSubtypeEnum.crLineChartStyleSubtypeStacked:
                    group.Stacked = true;
                    ClearChartMarker(chartField);
                    break;

                case CrLineChartStyleSubtypeEnum.crLineChartStyleSubtypePercentage:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    ClearChartMarker(chartField);
                    break;

                case CrLineChartStyleSubtypeEnum.crLineChartStyleSubtypeWithMarkers:
                    SetChartMarker(crChartStyle, chartField);
                    break;

                case CrLineChartStyleSubtypeEnum.crLineChartStyleSubtypeStackedWithMarkers:
                    group.Stacked = true;
                    SetChartMarker(crChartStyle, chartField);
                    break;

                case CrLineChartStyleSubtypeEnum.crLineChartStyleSubtypePercentageWithMarkers:
                    group.Stacked = true;
                    group.Is100Percent = true;
                    SetChartMarker(crChartStyle, chartField);
                    break;

                default:
                    ClearChartMarker(chartField);
                    break;
            }
        }
        #region * Type related

        /// <summary>
        /// Swaps the axes so that X runs vertically, flipping the X annotations and keeping Y
        /// normal. Used for horizontal bars and Gantt charts.
        /// </summary>
        private static void SetChartAreaInverted(ChartField chartField)
        {
            //Horizontal Bar
            var area = chartField.ChartArea2D;
            area.Inverted = true;
            area.AxisX.Rotation = ChartRotation.Flipped;
            area.AxisY.Rotation = ChartRotation.Normal;
        }

        /// <summary>
        /// Gives every series a solid line of thickness 75 and symbols of size 75, working over the
        /// series created in ImportChartDefinition.
        /// </summary>
        private static void SetChartStockedLineSymbol(ChartField chartField)
        {
            foreach (var series in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                series.LineStyle.Pattern = ChartLinePattern.Solid;
                series.LineStyle.Thickness = 75;
                series.SymbolStyle.Size = 75;
            }
        }

        /// <summary>
        /// Builds one label template and applies it to every 2D series. None returns early.
        /// ShowLabel shows only the label, ShowLabelValue shows both, and any other point setting
        /// shows only the value. Doubled braces are String.Format escapes that produce the
        /// template's literal braces.
        /// </summary>
        private static void SetChartDataLabel(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            if (crChartStyle.ChartDataPoint == CrChartDataPointEnum.crChartDataPointNone)
                return;

            var needLabel = false;
            var needValue = true;
            switch ((CrChartDataPointEnumInternal)crChartStyle.ChartDataPoint)
            {
                case CrChartDataPointEnumInternal.CrChartDataPointInternalShowLabel:
                    needLabel = true;
                    needValue = false;
                    break;

                case CrChartDataPointEnumInternal.CrChartDataPointInternalShowLabelValue:
                    needLabel = true;
                    break;
            }

            var group = chartField.ChartGroups2D.Group0;
            var is100Percent = group.Is100Percent;

            var stringBuilder = new StringBuilder();
            if (needLabel)
                stringBuilder.Append("{#TEXT} ");

            if (needValue)
            {
                var valueFormatString = GetChartNumberFormatString(crChartStyle.DataValueNumberFormat);

                // Example with a two-decimal format: an XY plot gives "({#XVAL}, {#YVAL:0.00})", a
                // bubble "({#XVAL}, {#YVAL}, {#Y1VAL:0.00})", a 100-percent group "{%YVAL:0.00}"
                // and any other type "{#YVAL:0.00}". With ShowLabelValue, "{#TEXT} " comes first.
                if (group.ChartType == Chart2DType.XYPlot)
                    stringBuilder.Append(String.Format("({{#XVAL}}, {{#YVAL:{0}}})", valueFormatString));
                else if (group.ChartType == Chart2DType.Bubble)
                    stringBuilder.Append(String.Format("({{#XVAL}}, {{#YVAL}}, {{#Y1VAL:{0}}})", valueFormatString));
                else
                {
                    var valueString = is100Percent ? "%YVAL" : "#YVAL";
                    stringBuilder.Append(String.Format("{{{0}:{1}}}", valueString, valueFormatString));
                }
            }

            foreach (var dataValue in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                dataValue.DataLabel.Visible = true;
                dataValue.DataLabel.Text = stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Sets the line pattern of every 2D series to none, so only the markers remain.
        /// </summary>
        private static void ClearChartLine(ChartField chartField)
        {
            foreach (var series in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                series.LineStyle.Pattern = ChartLinePattern.None;
            }
        }

        /// <summary>
        /// Gives every 2D series a solid line.
        /// </summary>
        private static void SetChartLine(ChartField chartField)
        {
            foreach (var series in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                series.LineStyle.Pattern = ChartLinePattern.Solid;
            }
        }

        /// <summary>
        /// Removes the marker from every 2D series.
        /// </summary>
        private static void ClearChartMarker(ChartField chartField)
        {
            foreach (var series in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                series.SymbolStyle.Shape = ChartSymbolShape.None;
            }
        }

        /// <summary>
        /// Gives every 2D series the style's marker shape and the size from GetChartSymbolSize.
        /// </summary>
        private static void SetChartMarker(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            foreach (var series in chartField.ChartGroups2D.Group0.ChartData.SeriesValues)
            {
                series.SymbolStyle.Shape = GetChartSymbolShape(crChartStyle.MarkerShape);
                series.SymbolStyle.Size = GetChartSymbolSize(crChartStyle.MarkerSize);
            }
        }

        private static void SetBubbleChartMarker(ISCRChartStyleInternal crChartStyle, ChartField chartField)
        {
            var group = chartField.ChartGroups2D.Group0;

            // Bubble size is scaled by the smaller field dimension. Example: medium markers (180)
            // on a 3600 by 2400 field give MaximumSize 180 * 100 / 2400 = 7.5 and MinimumSize
            // 1.875.
            group.Bubble.MaximumSize = (float)(GetChartSymbolSize(crChartStyle.MarkerSize) * 100f / Math.Min(chartField.Width, chartField.Height));
            group.Bubble.MinimumSize = group.Bubble.MaximumSize / 4;
            foreach (var series in group.ChartData.SeriesValues)
            {
                series.SymbolStyle.Shape = GetChartSymbolShape(crChartStyle.MarkerShape);
            }
        }

        /// <summary>
        /// Faked 3D for 2D bar and area charts: depth 20, elevation 10 and rotation 10, with 3D
        /// drawing switched on for the 2D group.
        /// </summary>
        private static void SetChartFakeView3D(ChartField chartField)
        {
            var view = chartField.ChartArea2D.PlotArea.View3D;
            view.Depth = 20;
            view.Elevation = 10;
            view.Rotation = 10;

            chartField.ChartGroups2D.Group0.Use3D = true;
        }

        /// <summary>
        /// The deeper-angled 3D view used for pies and doughnuts: depth 10, elevation 40 and
        /// rotation 45, with 3D drawing switched on for the 2D group.
        /// </summary>
        private static void SetChartView3D(ChartField chartField)
        {
            var view = chartField.ChartArea2D.PlotArea.View3D;
            view.Depth = 10;
            view.Elevation = 40;
            view.Rotation = 45;

            chartField.ChartGroups2D.Group0.Use3D = true;
        }
        #endregion
        #endregion

        #region Overrided Methods in OOM

        /// <summary>
        /// Left, right, bottom center, top center and upper right map to compass points; any other
        /// position falls back to East.
        /// </summary>
        private static ChartCompass GetChartLegendCompass(CrLegendPositionEnum crLegendPosition)
        {
            switch (crLegendPosition)
            {
                case CrLegendPositionEnum.crLegendPositionLeft:
                    return ChartCompass.West;
                case CrLegendPositionEnum.crLegendPositionRight:
                    return ChartCompass.East;
                case CrLegendPositionEnum.crLegendPositionBottomCenter:
                    return ChartCompass.South;
                case CrLegendPositionEnum.crLegendPositionTopCenter:
                case CrLegendPositionEnum.crLegendPositionUpperRight:
                    return ChartCompass.North;
            }

            return ChartCompass.East;//undefined 0
        }

        /// <summary>
        /// Percentage, amount and custom layouts map directly; every other layout shows labels.
        /// </summary>
        private static ChartPieLegendLayout GetChartPieLegendLayout(CrLegendLayoutEnum crLegendLayout)
        {
            switch (crLegendLayout)
            {
                case CrLegendLayoutEnum.crLegendLayoutPercentage:
                    return ChartPieLegendLayout.Percent;
                case CrLegendLayoutEnum.crLegendLayoutAmount:
                    return ChartPieLegendLayout.Value;
                case CrLegendLayoutEnum.crLegendLayoutCustom:
                    return ChartPieLegendLayout.Custom;
            }
            return ChartPieLegendLayout.Label;
        }

        /// <summary>
        /// Returns a format string for the chart's General format, never empty; unlisted values
        /// give "0". In .NET custom numeric format syntax, each comma just before the end of the
        /// digits divides by 1000. So "0,K" shows 110111.2 as "110K", and "0,,M" divides by a
        /// million.
        /// </summary>
        private static string GetChartNumberFormatString(CrNumberFormatEnum crNumberFormat)
        {
            //Using ChartFormat.General with format string, instead of pre defined format
            //ChartFormat.Custom is not companible with C1FRDocumentSource (old FRViewer)

            switch ((CrNumberFormatEnumInternal)crNumberFormat)
            {
                case CrNumberFormatEnumInternal.CrNumberFormatCurrencyNoDecimal:
                    return "$0";//ChartFormat.Currency      Currency Format with no decimal places.
                case CrNumberFormatEnumInternal.CrNumberFormatCurrencyTwoDecimal:
                    return "$0.00";//ChartFormat.Currency
                case CrNumberFormatEnumInternal.CrNumberFormatNoDecimal:
                    return "0";//ChartFormat.Decimal0
                case CrNumberFormatEnumInternal.CrNumberFormatOneDecimal:
                    return "0.0";//ChartFormat.Decimal1
                case CrNumberFormatEnumInternal.CrNumberFormatTwoDecimal:
                    return "0.00";//ChartFormat.Decimal2
                case CrNumberFormatEnumInternal.CrNumberFormatPercentNoDecimal:
                    return "0%";//ChartFormat.Percent0
                case CrNumberFormatEnumInternal.CrNumberFormatPercentOneDecimal:
                    return "0.0%";//ChartFormat.Percent1
                case CrNumberFormatEnumInternal.CrNumberFormatPercentTwoDecimal:
                    return "0.00%";//ChartFormat.Percent2
                case CrNumberFormatEnumInternal.CrNumberFormatThousandsNoDecimal:
                    return "0,K";

                case CrNumberFormatEnumInternal.CrNumberFormatMillionsNoDecimal:
                    return "0,,M";

                case CrNumberFormatEnumInternal.CrNumberFormatCurrencyThousands:// $110,111.20		$110,K 
                    return "$0,K";
                case CrNumberFormatEnumInternal.CrNumberFormatCurrencyMillions:// $110,111.20	$110,M 
                    return "$0,,M";
            }

            return "0";
        }

        /// <summary>
        /// Sets plain title text with converted font, color and alignment; null or empty text
        /// leaves the title untouched. For alignments other than General and Near, the title is
        /// sized to the field width, passing -1 for the height.
        /// </summary>
        private static void ImportChartTitleText(ChartField chartField, ChartTitle title, String text, FontColor crFontColor, ChartAlignHorz alignment)
        {
            if (String.IsNullOrEmpty(text))
                return;

            title.Text = text;
            var font = title.Style.Font.Clone();
            Utils.ConvertFont(crFontColor.Font, font);
            title.Style.Font = font;
            title.Style.ForeColor = Utils.ConvertColorFromUint(crFontColor.Color);

            title.Style.HorizontalAlignment = alignment;

            if (alignment != ChartAlignHorz.General && alignment != ChartAlignHorz.Near)
            {
                //Resize chart field
                title.Size = new Size(chartField.Width, -1);
            }
        }

        /// <summary>
        /// Appends text as a new paragraph to the title's RTF by loading the current RTF into a
        /// temporary RichTextBox. A line break is added only if the box already holds text. The
        /// selection is then put at the end so that alignment, color and font apply to the new text
        /// only. Both the box and the converted font are disposed.
        /// </summary>
        private static void AppendChartTitleRtf(ChartTitle title, String text, FontColor crFontColor, System.Windows.Forms.HorizontalAlignment alignment)
        {
            if (String.IsNullOrEmpty(text))
                return;

            var font = Utils.ConvertFontFromRASFont(crFontColor.Font);
            var foreColor = Utils.ConvertColorFromUint(crFontColor.Color);
            // Transparent becomes black, and any partial alpha is made fully opaque while keeping
            // the RGB channels.
            if (foreColor == C1Colors.Transparent)
                foreColor = C1Colors.Black;
            else if (foreColor.A != 255)
                foreColor = C1Colors.FromArgb(255, foreColor.R, foreColor.G, foreColor.B);

            var textBox = new System.Windows.Forms.RichTextBox() { Rtf = title.Rtf };
            if (textBox.TextLength > 0)
                textBox.AppendText("\r\n");
            textBox.SelectionStart = textBox.TextLength;
            textBox.SelectionAlignment = alignment;
            textBox.SelectionColor = foreColor;
            textBox.SelectionFont = font;
            textBox.AppendText(text);
            title.Rtf = textBox.Rtf;
            textBox.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Gets the chart symbol size for a marker size.
        /// </summary>
        /// <param name="crMarkerSize">The marker size.</param>
        /// <returns>Symbol Size</returns>
        private static int GetChartSymbolSize(CrMarkerSizeEnum crMarkerSize)
        {
            // Sizes step by 60, from small at 60 to large at 300; unlisted sizes get the medium
            // value 180.
            switch (crMarkerSize)
            {
                case CrMarkerSizeEnum.crMarkerSizeSmall:
                    return 60;
                case CrMarkerSizeEnum.crMarkerSizeMediumSmall:
                    return 120;
                case CrMarkerSizeEnum.crMarkerSizeMedium:
                    return 180;
                case CrMarkerSizeEnum.crMarkerSizeMediumLarge:
                    return 240;
                case CrMarkerSizeEnum.crMarkerSizeLarge:
                    return 300;
            }

            return 180;
        }

        /// <summary>
        /// Gets the chart symbol shape for a marker shape.
        /// </summary>
        /// <param name="crMarkerShape">The marker shape.</param>
        /// <returns>Symbol Shape</returns>
        private static ChartSymbolShape GetChartSymbolShape(CrMarkerShapeEnum crMarkerShape)
        {
            // Circle maps to Dot; diamond, rectangle and triangle map to Diamond, Box and
            // Triangle; other shapes fall back to Box.
            switch (crMarkerShape)
            {
                case CrMarkerShapeEnum.crMarkerShapeCircle:
                    return ChartSymbolShape.Dot;
                case CrMarkerShapeEnum.crMarkerShapeDiamond:
                    return ChartSymbolShape.Diamond;
                case CrMarkerShapeEnum.crMarkerShapeRectangle:
                    return ChartSymbolShape.Box;
                case CrMarkerShapeEnum.crMarkerShapeTriangle:
                    return ChartSymbolShape.Triangle;
            }
            return ChartSymbolShape.Box;
        }

        /// <summary>
        /// Returns the aggregate function name used in expressions and, through description, the
        /// text used in series labels; the two can differ, as with StdDev and StDev, or
        /// DistinctCount and CountDistinct. argsCount is 2 for correlation, covariance, weighted
        /// average, percentile and the three Nth operations, and 1 otherwise. Unlisted operations
        /// return empty strings.
        /// </summary>
        private static String GetAggregate(CrSummaryOperationEnum crSummaryOperation, out Int32 argsCount, out String description)
        {
            argsCount = 1;
            description = "";
            switch (crSummaryOperation)
            {
                case CrSummaryOperationEnum.crSummaryOperationSum:
                    description = "Sum";
                    return "Sum"; // Calculates sum
                case CrSummaryOperationEnum.crSummaryOperationAverage:
                    description = "Avg";
                    return "Avg"; // Calculates average
                case CrSummaryOperationEnum.crSummaryOperationVariance:
                    description = "Var";
                    return "Var"; // Variance
                case CrSummaryOperationEnum.crSummaryOperationStandardDeviation:
                    description = "StdDev";
                    return "StDev"; // Standard deviation
                case CrSummaryOperationEnum.crSummaryOperationMaximum:
                    description = "Max";
                    return "Max"; // Finds maximum values
                case CrSummaryOperationEnum.crSummaryOperationMinimum:
                    description = "Min";
                    return "Min"; // Finds minimum values
                case CrSummaryOperationEnum.crSummaryOperationCount:
                    description = "Count";
                    return "Count"; // Counts records.
                case CrSummaryOperationEnum.crSummaryOperationPopVariance:
                    description = "PopVar";
                    return "VarP"; // Population Variance
                case CrSummaryOperationEnum.crSummaryOperationPopStandardDeviation:
                    description = "PopStdDev";
                    return "StDevP"; // Population Standard Deviation.
                case CrSummaryOperationEnum.crSummaryOperationMedian:
                    description = "Median";
                    return "Median"; // Median.
                case CrSummaryOperationEnum.crSummaryOperationDistinctCount:
                    description = "DistinctCount";
                    return "CountDistinct"; // Counts only unique records.
                case CrSummaryOperationEnum.crSummaryOperationMode:
                    description = "Mode";
                    return "Mode"; // Mode.
                case CrSummaryOperationEnum.crSummaryOperationCorrelation:
                    description = "Cor";
                    argsCount = 2;
                    return "Correlation"; // Calculates correlation
                case CrSummaryOperationEnum.crSummaryOperationCovariance:
                    description = "Cov";
                    argsCount = 2;
                    return "Covariance"; // Calculates covariance
                case CrSummaryOperationEnum.crSummaryOperationWeightedAvg:
                    description = "Weighted avg";
                    argsCount = 2;
                    return "WeightedAvg"; // Weighted average
                case CrSummaryOperationEnum.crSummaryOperationPercentile:
                    description = "Pth percentile";
                    argsCount = 2;
                    return "Percentile"; // Finds the Pth percentile.
                case CrSummaryOperationEnum.crSummaryOperationNthLargest:
                    description = "Nth largest";
                    argsCount = 2;
                    return "NthLargest"; // Finds the Nth largest value.
                case CrSummaryOperationEnum.crSummaryOperationNthSmallest:
                    description = "Nth smallest";
                    argsCount = 2;
                    return "NthSmallest"; // Finds the Nth smallest value.
                case CrSummaryOperationEnum.crSummaryOperationNthMostFrequent:
                    description = "Nth most freq";
                    argsCount = 2;
                    return "NthMostFrequent"; // Finds the Nth most frequent value.
            }
            return "";
        }

        /// <summary>
        /// Smaller pie sizes give a larger offset: min 100, small 80, average 40, large 20, and 0
        /// for anything else.
        /// </summary>
        private static Int32 GetChartPieOtherOffset(CrPieSizeEnum crPieSize)
        {
            switch (crPieSize)
            {
                case CrPieSizeEnum.crPieSizeMin:
                    return 100;
                case CrPieSizeEnum.crPieSizeSmall:
                    return 80;
                case CrPieSizeEnum.crPieSizeAverage:
                    return 40;
                case CrPieSizeEnum.crPieSizeLarge:
                    return 20;
            }
            return 0;
        }

        /// <summary>
        /// Width per bar size: min 40, small 50, large 85, max 95, and 70 for any other size.
        /// </summary>
        private static Int32 GetChartBarClusterWidth(CrBarSizeEnum crBarSize)
        {
            switch (crBarSize)
            {
                case CrBarSizeEnum.crBarSizeMin:
                    return 40;
                case CrBarSizeEnum.crBarSizeSmall:
                    return 50;
                case CrBarSizeEnum.crBarSizeLarge:
                    return 85;
                case CrBarSizeEnum.crBarSizeMax:
                    return 95;
            }
            return 70;
        }

        /// <summary>
        /// Paired with GetChartBarClusterWidth for the same sizes: min -100, small -60, large -20,
        /// max 0, and -40 otherwise.
        /// </summary>
        private static Int32 GetChartBarClusterOverlap(CrBarSizeEnum crBarSize)
        {
            switch (crBarSize)
            {
                case CrBarSizeEnum.crBarSizeMin:
                    return -100;
                case CrBarSizeEnum.crBarSizeSmall:
                    return -60;
                case CrBarSizeEnum.crBarSizeLarge:
                    return -20;
                case CrBarSizeEnum.crBarSizeMax:
                    return 0;
            }
            return -40;
        }

        /// <summary>
        /// Only the black-and-white color setting turns grayscale on.
        /// </summary>
        private static Boolean GetChartUseGrayscale(CrChartColorEnum crChartColor)
        {
            return crChartColor == CrChartColorEnum.crChartColorBW;
        }

        /// <summary>
        /// Only 3DRiser and 3DSurface count as 3D; the result becomes _is3D.
        /// </summary>
        private Boolean Is3DChartType(CrChartStyleTypeEnum crChartStyleType)
        {
            switch (crChartStyleType)
            {
                case CrChartStyleTypeEnum.crChartStyleType3DRiser:
                case CrChartStyleTypeEnum.crChartStyleType3DSurface:
                    return true;
            }
            return false;
        }
        #endregion

        #region Workaround

        /// <summary>
        /// Number of data fields that make up one series, used to split DataFields in
        /// ImportChartDefinition. It is 2 for XY scatter and Gantt, 3 for bubble, 4 for stock
        /// subtype 101, 2 for other stock subtypes and 1 for every other type.
        /// </summary>
        private Int32 GetValueLength(ISCRChartStyleInternal crChartStyle)
        {
            switch (crChartStyle.Type)
            {
                case CrChartStyleTypeEnum.crChartStyleTypeXYScatter:
                case CrChartStyleTypeEnum.crChartStyleTypeGantt:
                    return 2;

                case CrChartStyleTypeEnum.crChartStyleTypeBubble:
                    return 3;

                case CrChartStyleTypeEnum.crChartStyleTypeStocked:
                    if (crChartStyle.Subtype == 101) // StockLine
                        return 4;
                    else //Stock
                        return 2;
            }

            return 1;
        }

        #endregion

        #region Workaround

        /// <summary>
        /// Maps each viewing angle to the ViewAngleState of the same name; unlisted angles get
        /// Standard.
        /// </summary>
        private ViewAngleState GetViewAngleState(CrViewingAngleEnum crViewAngle)
        {
            switch (crViewAngle)
            {
                case CrViewingAngleEnum.crViewingAngleStandard:
                    return ViewAngleState.Standard;
                case CrViewingAngleEnum.crViewingAngleTallView:
                    return ViewAngleState.Tall;
                case CrViewingAngleEnum.crViewingAngleTopView:
                    return ViewAngleState.Top;
                case CrViewingAngleEnum.crViewingAngleDistortedView:
                    return ViewAngleState.Distorted;
                case CrViewingAngleEnum.crViewingAngleShortView:
                    return ViewAngleState.Short;
                case CrViewingAngleEnum.crViewingAngleGroupEyeView:
                    return ViewAngleState.GroupEye;
                case CrViewingAngleEnum.crViewingAngleGroupEmphasisView:
                    return ViewAngleState.GroupEmphasis;
                case CrViewingAngleEnum.crViewingAngleFewSeriesView:
                    return ViewAngleState.FewSeries;
                case CrViewingAngleEnum.crViewingAngleFewGroupsView:
                    return ViewAngleState.FewGroups;
                case CrViewingAngleEnum.crViewingAngleDistortedStdView:
                    return ViewAngleState.DistortedStd;
                case CrViewingAngleEnum.crViewingAngleThickGroupsView:
                    return ViewAngleState.ThickGroups;
                case CrViewingAngleEnum.crViewingAngleShorterView:
                    return ViewAngleState.Shorter;
                case CrViewingAngleEnum.crViewingAngleThickSeriesView:
                    return ViewAngleState.ThickSeries;
                case CrViewingAngleEnum.crViewingAngleThickStdView:
                    return ViewAngleState.ThickStd;
                case CrViewingAngleEnum.crViewingAngleBirdsEyeView:
                    return ViewAngleState.BirdsEye;
                case CrViewingAngleEnum.crViewingAngleMaxView:
                    return ViewAngleState.Max;
            }
            return ViewAngleState.Standard;
        }

        #endregion
    }
}
