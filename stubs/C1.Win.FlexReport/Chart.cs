// Stand-in for the report model's chart (C1.Win.FlexReport.ChartField and the namespace
// C1.Win.FlexReport.Chart): the chart's data, groups, titles, legend, areas, axes and views as
// plain classes that hold what the importer sets, nothing that draws.
using System.Collections.Generic;
using System.Drawing;
using C1.Win.FlexReport.Chart;

namespace C1.Win.FlexReport.Chart
{
    public enum ChartVisualizationType { Visual2D = 0, Visual3D }
    public enum Chart2DType { Bar = 0, XYPlot, Area, Pie, Radar, Bubble, HiLo, HiLoOpenClose, Gantt, Histogram }
    public enum Chart3DType { XYZBars = 0, ZAsContour }
    public enum Chart3DContourMethod { Distance = 0, Planar }
    public enum Chart3DZoneMethod { ContourData = 0, XData }
    public enum ChartColorSet { Default = 0, RainbowHideLines }
    public enum ChartAxisType { Text = 0, Numeric }
    public enum ChartFormat { General = 0, Decimal1, Date, DateTime }
    public enum ChartAxisLabelsSource { Default = 0, Axis }
    public enum ChartSeriesDisplay { Chart = 0, Legend, Both }
    public enum ChartLinePattern { Solid = 0, None }
    public enum ChartSymbolShape { None = 0, Dot, Box, Triangle, Diamond }
    public enum ChartCompass { East = 0, West, North, South }
    public enum ChartPieLegendLayout { Label = 0, Percent, Value, Custom }
    public enum ChartColorGeneration { Byte = 0, Double }
    public enum ChartColorMode { Default = 0, Series }
    public enum ChartAlignHorz { General = 0, Near, Center, Far }
    public enum ChartRotation { Normal = 0, Flipped }

    public class ChartStyle
    {
        public FontHolder Font { get; set; } = new FontHolder();
        public Color ForeColor { get; set; } = Color.Black;
        public ChartAlignHorz HorizontalAlignment { get; set; }
    }

    /// <summary>A header or footer; Rtf starts as "", since a RichTextBox under Mono takes no null.</summary>
    public class ChartTitle
    {
        public string Text { get; set; }
        public string Rtf { get; set; } = "";
        public C1.Win.Interop.Size Size { get; set; }
        public ChartStyle Style { get; set; } = new ChartStyle();
    }

    public class ChartLegend
    {
        public bool Visible { get; set; }
        public ChartCompass Compass { get; set; }
        public ChartStyle Style { get; set; } = new ChartStyle();
    }

    public class ChartGroup
    {
        public string Name { get; set; }
        public string GroupExpression { get; set; }
    }

    public class ChartGroupCollection : List<ChartGroup>
    {
        public ChartGroup AddNewGroup()
        {
            var group = new ChartGroup();
            Add(group);
            return group;
        }
    }

    public class ChartDataValue
    {
        public string ValueExpression { get; set; }
    }

    public class ChartDataValueCollection : List<ChartDataValue>
    {
        public ChartDataValue AddNewValue()
        {
            var value = new ChartDataValue();
            Add(value);
            return value;
        }
    }

    public class ChartLineStyle
    {
        public ChartLinePattern Pattern { get; set; }
        public int Thickness { get; set; }
    }

    public class ChartSymbolStyle
    {
        public ChartSymbolShape Shape { get; set; }
        public int Size { get; set; }
    }

    public class ChartDataLabel
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
    }

    public class ChartSeries
    {
        public string Label { get; set; }
        public ChartSeriesDisplay Display { get; set; }
        public ChartDataValueCollection DataValues { get; } = new ChartDataValueCollection();
        public ChartLineStyle LineStyle { get; set; } = new ChartLineStyle();
        public ChartSymbolStyle SymbolStyle { get; set; } = new ChartSymbolStyle();
        public ChartDataLabel DataLabel { get; set; } = new ChartDataLabel();
    }

    public class ChartSeriesCollection : List<ChartSeries>
    {
        public ChartSeries AddNewSeries()
        {
            var series = new ChartSeries();
            Add(series);
            return series;
        }
    }

    /// <summary>Where the chart's values come from: the first category group gives X, series groups and values give the series.</summary>
    public class ChartData
    {
        public bool IsForEachRecord { get; set; }
        public ChartColorMode ColorMode { get; set; }
        public ChartGroupCollection CategoryGroups { get; } = new ChartGroupCollection();
        public ChartGroupCollection SeriesGroups { get; } = new ChartGroupCollection();
        public ChartSeriesCollection SeriesValues { get; } = new ChartSeriesCollection();
    }

    public class ChartPie
    {
        public ChartPieLegendLayout LegendLayout { get; set; }
        public int OtherOffset { get; set; }
        public int InnerRadius { get; set; }
    }

    public class ChartBar
    {
        public int ClusterWidth { get; set; }
        public int ClusterOverlap { get; set; }
    }

    public class ChartGantt
    {
        public ChartAxisLabelsSource AxisLabelsSource { get; set; }
    }

    public class ChartRadar
    {
        public bool Filled { get; set; }
    }

    public class ChartBubble
    {
        public float MaximumSize { get; set; }
        public float MinimumSize { get; set; }
    }

    public class Chart2DGroup
    {
        public Chart2DType ChartType { get; set; }
        public ChartAxisType AxisXType { get; set; }
        public bool Stacked { get; set; }
        public bool Is100Percent { get; set; }
        public bool Use3D { get; set; }
        public ChartData ChartData { get; set; } = new ChartData();
        public ChartPie Pie { get; set; } = new ChartPie();
        public ChartBar Bar { get; set; } = new ChartBar();
        public ChartGantt Gantt { get; set; } = new ChartGantt();
        public ChartRadar Radar { get; set; } = new ChartRadar();
        public ChartBubble Bubble { get; set; } = new ChartBubble();
    }

    public class Chart2DGroups
    {
        public Chart2DGroup Group0 { get; set; } = new Chart2DGroup();
    }

    public class Chart3DElevation
    {
        public Color ShadedBottomColor { get; set; }
        public Color ShadedTopColor { get; set; }
    }

    public class Chart3DContour
    {
        public Chart3DContourMethod ContourMethod { get; set; }
        public bool IsZoned { get; set; }
        public Chart3DZoneMethod ZoneMethod { get; set; }
    }

    public class Chart3DGroup
    {
        public Chart3DType ChartType { get; set; }
        public ChartData ChartData { get; set; } = new ChartData();
        public Chart3DElevation Elevation { get; set; } = new Chart3DElevation();
        public Chart3DContour Contour { get; set; } = new Chart3DContour();
    }

    public class ChartContourStyles
    {
        public ChartColorSet ColorSet { get; set; }
    }

    public class Chart3DGroups
    {
        public Chart3DGroup Group0 { get; set; } = new Chart3DGroup();
        public ChartContourStyles ContourStyles { get; set; } = new ChartContourStyles();
    }

    public class ChartGrid
    {
        public bool Visible { get; set; }
    }

    /// <summary>What 2D and 3D axes share: title, range and annotation format.</summary>
    public abstract class ChartAxis
    {
        public string Title { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
        public bool AutoMax { get; set; } = true;
        public bool AutoMin { get; set; } = true;
        public ChartFormat AnnoFormat { get; set; }
        public string AnnoFormatString { get; set; }
    }

    public class Chart2DAxis : ChartAxis
    {
        public FontHolder Font { get; set; } = new FontHolder();
        public Color ForeColor { get; set; } = Color.Black;
        public bool NoAnnoOverlap { get; set; }
        public ChartGrid GridMajor { get; set; } = new ChartGrid();
        public ChartGrid GridMinor { get; set; } = new ChartGrid();
        public ChartRotation Rotation { get; set; }
    }

    public class Chart3DGrid
    {
        public bool IsOnXYPlane { get; set; }
        public bool IsOnXZPlane { get; set; }
        public bool IsOnYZPlane { get; set; }
    }

    public class Chart3DAxis : ChartAxis
    {
        public Chart3DGrid MajorGrid { get; set; } = new Chart3DGrid();
    }

    public class ChartView3D
    {
        public int Depth { get; set; }
        public int Elevation { get; set; }
        public int Rotation { get; set; }
    }

    public class ChartPlotArea
    {
        public ChartView3D View3D { get; set; } = new ChartView3D();
    }

    public class ChartArea2D
    {
        public bool Inverted { get; set; }
        public Chart2DAxis AxisX { get; set; } = new Chart2DAxis();
        public Chart2DAxis AxisY { get; set; } = new Chart2DAxis();
        public Chart2DAxis AxisY2 { get; set; } = new Chart2DAxis();
        public ChartPlotArea PlotArea { get; set; } = new ChartPlotArea();
    }

    public class Chart3DView
    {
        public int RotationX { get; set; }
        public int RotationY { get; set; }
        public int RotationZ { get; set; }
        public double XScale { get; set; } = 1;
        public double YScale { get; set; } = 1;
        public double Perspective { get; set; }
    }

    public class ChartArea3D
    {
        public Chart3DAxis AxisX { get; set; } = new Chart3DAxis();
        public Chart3DAxis AxisY { get; set; } = new Chart3DAxis();
        public Chart3DAxis AxisZ { get; set; } = new Chart3DAxis();
        public Chart3DView View { get; set; } = new Chart3DView();
    }
}

namespace C1.Win.FlexReport
{
    public class ChartField : FieldBase
    {
        public ChartVisualizationType VisualizationType { get; set; }
        public bool UseGrayscale { get; set; }
        public ChartColorGeneration ColorGeneration { get; set; }
        public Chart2DGroups ChartGroups2D { get; set; } = new Chart2DGroups();
        public Chart3DGroups ChartGroups3D { get; set; } = new Chart3DGroups();
        public ChartTitle Header { get; set; } = new ChartTitle();
        public ChartTitle Footer { get; set; } = new ChartTitle();
        public ChartLegend Legend { get; set; } = new ChartLegend();
        public ChartArea2D ChartArea2D { get; set; } = new ChartArea2D();
        public ChartArea3D ChartArea3D { get; set; } = new ChartArea3D();
    }
}
