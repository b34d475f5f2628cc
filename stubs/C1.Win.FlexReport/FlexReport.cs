// Stand-in for the report model C1.Win.FlexReport: the report, its layout, sections and
// subsections, groups, data sources, parameters and fields, as plain classes that hold what the
// importer sets. Back references are get-only, so System.Xaml.XamlServices.Save can write a report.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using C1.Win.C1Document;
using C1.Win.Interop;

namespace C1.Win.FlexReport.Barcode
{
    /// <summary>A bar code; the library names the namespace but uses nothing of it.</summary>
    public class BarCodeField : FieldBase
    {
    }
}

namespace C1.Win.FlexReport
{
    public enum SectionTypeEnum
    {
        Detail = 0,
        Header,
        Footer,
        PageHeader,
        PageFooter,
        GroupHeader1,
        GroupFooter1,
        GroupHeader2,
        GroupFooter2,
        GroupHeader3,
        GroupFooter3,
        GroupHeader4,
        GroupFooter4,
    }

    public enum OrientationEnum { Auto = 0, Portrait, Landscape }
    public enum SortEnum { NoSort = 0, Ascending, Descending }
    public enum KeepTogetherEnum { None = 0, KeepFirstDetail, KeepWholeGroup }
    public enum SplitBehavior { SplitIfNeeded = 0, SplitIfLarge, NoSplit, RepeatOnFollowingPages }
    public enum ForcePageBreakEnum { None = 0, Before, After, BeforeAndAfter }
    public enum AutoSizeBehavior { None = 0, CanGrow, CanShrink, CanGrowAndShrink }
    public enum FieldAlignEnum { General = 0, LeftTop, CenterTop, RightTop, JustTop }
    public enum RunningSumEnum { None = 0, Group, Overall }
    public enum PictureScaleEnum { Clip = 0, Stretch, Scale }
    public enum AnchorEnum { None = 0, Top, Bottom }
    public enum DataProvider { OleDb = 0, Jet }
    public enum ParameterType { String = 0, Integer, Float, Boolean, Date, DateTime, Time }

    public class Layout
    {
        public double Width { get; set; }
        public OrientationEnum Orientation { get; set; }
        public double MarginLeft { get; set; }
        public double MarginTop { get; set; }
        public double MarginRight { get; set; }
        public double MarginBottom { get; set; }
        public PaperKind PaperSize { get; set; } = PaperKind.Letter;
    }

    public class FontHolder
    {
        public string Name { get; set; } = "Arial";
        public float Size { get; set; } = 10;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public byte GdiCharSet { get; set; } = 1;

        public FontHolder Clone()
        {
            return (FontHolder)MemberwiseClone();
        }
    }

    public class Borders
    {
        public Color Color { get; set; }
        public double Width { get; set; }
        public DashStyle Style { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Line Left { get; set; } = new Line();
        public Line Top { get; set; } = new Line();
        public Line Right { get; set; } = new Line();
        public Line Bottom { get; set; } = new Line();
    }

    /// <summary>A script value: fixed text, or an expression worked out when the report runs.</summary>
    public class ScriptStringValue
    {
        public string Value { get; set; }
        public string Expression { get; set; }
    }

    public abstract class ReportLinkTarget
    {
    }

    public class ReportLinkTargetUrl : ReportLinkTarget
    {
        public ReportLinkTargetUrl()
        {
        }

        public ReportLinkTargetUrl(string url)
        {
            Url.Value = url;
        }

        public ScriptStringValue Url { get; set; } = new ScriptStringValue();
    }

    public class Hyperlink
    {
        public ReportLinkTarget LinkTarget { get; set; } = new ReportLinkTargetUrl(string.Empty);
    }

    /// <summary>A picture: an image, kept as PNG bytes in base64, or an expression that gives one.</summary>
    public class PictureHolder
    {
        public string Expression { get; set; }
        public string ImageData { get; set; }

        public Image Image
        {
            get { return ImageData == null ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(ImageData))); }
        }

        public static implicit operator PictureHolder(string expression)
        {
            return new PictureHolder { Expression = expression };
        }

        public static implicit operator PictureHolder(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return new PictureHolder { ImageData = Convert.ToBase64String(stream.ToArray()) };
            }
        }
    }

    public abstract class FieldBase
    {
        public string Name { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public int ZOrder { get; set; }
        public bool Visible { get; set; } = true;
        public AutoSizeBehavior AutoHeight { get; set; }
        public SplitBehavior SplitVertBehavior { get; set; }
        public SplitBehavior SplitHorzBehavior { get; set; }
        public BordersSplitMode BordersSplitVertMode { get; set; }
        public AnchorEnum Anchor { get; set; }
        public Color BackColor { get; set; } = Color.Transparent;
        public Borders Border { get; set; } = new Borders();
        public Hyperlink Hyperlink { get; set; } = new Hyperlink();
    }

    /// <summary>What fields that show text share.</summary>
    public abstract class TextFieldBase : FieldBase
    {
        public string Text { get; set; }
        public string Format { get; set; }
        public FieldAlignEnum Align { get; set; }
        public FontHolder Font { get; set; } = new FontHolder();
        public Color ForeColor { get; set; } = Color.Black;
    }

    /// <summary>The legacy field, with hide-duplicates, running sums and calculated text.</summary>
    public class Field : TextFieldBase
    {
        public bool Calculated { get; set; }
        public bool HideDuplicates { get; set; }
        public RunningSumEnum RunningSum { get; set; }
    }

    /// <summary>A text field; text that starts with "=" is an expression.</summary>
    public class TextField : TextFieldBase
    {
    }

    public abstract class ParagraphItem
    {
    }

    public class ParagraphText : ParagraphItem
    {
        public string Text { get; set; }
        public string Format { get; set; }
        public FontHolder Font { get; set; } = new FontHolder();
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class ParagraphField : FieldBase
    {
        public FieldAlignEnum Align { get; set; }
        public FontHolder Font { get; set; } = new FontHolder();
        public Color ForeColor { get; set; } = Color.Black;
        public List<ParagraphItem> Content { get; } = new List<ParagraphItem>();
    }

    public class ShapeField : FieldBase
    {
        private ShapeType _shapeType;

        /// <summary>Setting the type makes the matching shape: a line gets a LineShape.</summary>
        public ShapeType ShapeType
        {
            get { return _shapeType; }
            set
            {
                _shapeType = value;
                Shape = value == ShapeType.Line ? new LineShape() : null;
            }
        }

        public ShapeBase Shape { get; set; }
        public Line Line { get; set; } = new Line();
    }

    public class ImageField : FieldBase
    {
        public PictureHolder Picture { get; set; }
        public PictureScaleEnum PictureScale { get; set; }
    }

    public class SubreportField : FieldBase
    {
        public C1FlexReport Subreport { get; set; }
        public string SubreportFilter { get; set; }
    }

    public class FieldCollection : List<FieldBase>
    {
        /// <summary>Adds a legacy field with that name and text, at that place.</summary>
        public Field Add(string name, string text, Rect rect)
        {
            var field = new Field { Name = name, Text = text, Left = rect.Left, Top = rect.Top, Width = rect.Width, Height = rect.Height };
            Add(field);
            return field;
        }
    }

    /// <summary>Adds fields to a section's first subsection; not a collection, so XAML writes the fields once, with the subsection.</summary>
    public class SectionFields
    {
        private readonly SubSection _subSection;

        internal SectionFields(SubSection subSection)
        {
            _subSection = subSection;
        }

        public Field Add(string name, string text, Rect rect)
        {
            return _subSection.Fields.Add(name, text, rect);
        }
    }

    public class SubSection
    {
        public string Name { get; set; }
        public double Height { get; set; }
        public bool Visible { get; set; } = true;
        public AutoSizeBehavior AutoHeight { get; set; }
        public SplitBehavior SplitBehavior { get; set; }
        public bool PrintAtPageBottom { get; set; }
        public Color BackColor { get; set; } = Color.Transparent;
        public ForcePageBreakEnum ForcePageBreak { get; set; }
        public FieldCollection Fields { get; } = new FieldCollection();
        public Section ParentSection { get; internal set; }
    }

    public class SubSectionCollection : List<SubSection>
    {
        private readonly Section _section;

        internal SubSectionCollection(Section section)
        {
            _section = section;
        }

        /// <summary>Adds a subsection at the end of the section.</summary>
        public SubSection Add()
        {
            var subSection = new SubSection { Name = _section.Name + "_" + Count, ParentSection = _section };
            Add(subSection);
            return subSection;
        }
    }

    public class Section
    {
        public Section()
        {
            SubSections = new SubSectionCollection(this);
        }

        internal Section(string name, SectionTypeEnum type) : this()
        {
            Name = name;
            Type = type;
            SubSections.Add().Name = name;
        }

        public string Name { get; set; }
        public SectionTypeEnum Type { get; set; }
        public bool Visible { get; set; } = true;
        public bool Repeat { get; set; }
        public SplitBehavior SplitBehavior { get; set; }
        public ForcePageBreakEnum ForcePageBreak { get; set; }
        public string OnFormat { get; set; } = "";
        public SubSectionCollection SubSections { get; private set; }

        /// <summary>Adds fields to the section's first subsection.</summary>
        public SectionFields Fields { get { return new SectionFields(SubSections[0]); } }
    }

    public class SectionCollection : List<Section>
    {
        public Section this[SectionTypeEnum type]
        {
            get { return this.FirstOrDefault(section => section.Type == type); }
        }

        public Section Header { get { return this[SectionTypeEnum.Header]; } }
        public Section PageHeader { get { return this[SectionTypeEnum.PageHeader]; } }
        public Section Detail { get { return this[SectionTypeEnum.Detail]; } }
        public Section PageFooter { get { return this[SectionTypeEnum.PageFooter]; } }
        public Section Footer { get { return this[SectionTypeEnum.Footer]; } }
    }

    public class Group
    {
        public string Name { get; set; }
        public string GroupBy { get; set; }
        public SortEnum Sort { get; set; }
        public string SortExpression { get; set; }
        public KeepTogetherEnum KeepTogether { get; set; }
        public Section SectionHeader { get; internal set; }
        public Section SectionFooter { get; internal set; }
    }

    public class GroupCollection : List<Group>
    {
        private readonly C1FlexReport _report;

        internal GroupCollection(C1FlexReport report)
        {
            _report = report;
        }

        /// <summary>Adds a group with its header and footer sections, typed GroupHeaderN and GroupFooterN = GroupHeaderN + 1.</summary>
        public Group Add(string name, string groupBy, SortEnum sort)
        {
            var headerType = SectionTypeEnum.GroupHeader1 + 2 * Count;
            var group = new Group
            {
                Name = name,
                GroupBy = groupBy,
                Sort = sort,
                SectionHeader = new Section("GroupHeader" + (Count + 1), headerType),
                SectionFooter = new Section("GroupFooter" + (Count + 1), headerType + 1),
            };
            _report.Sections.Add(group.SectionHeader);
            _report.Sections.Add(group.SectionFooter);
            Add(group);
            return group;
        }
    }

    public class DataSource
    {
        public string Name { get; set; } = "Main";
        public DataProvider DataProvider { get; set; }
        public string ConnectionString { get; set; }
        public string RecordSource { get; set; }
    }

    public class ReportLabeledValue
    {
        public ReportLabeledValue()
        {
        }

        public ReportLabeledValue(object value, string label)
        {
            Value = value;
            Label = label;
        }

        public object Value { get; set; }
        public string Label { get; set; }
    }

    public class ReportLabeledValues : List<ReportLabeledValue>
    {
    }

    public class AllowedValuesDefinition
    {
        public ReportLabeledValues Values { get; } = new ReportLabeledValues();
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public string Prompt { get; set; }
        public ParameterType DataType { get; set; }
        public bool MultiValue { get; set; }
        public AllowedValuesDefinition AllowedValuesDefinition { get; set; } = new AllowedValuesDefinition();
    }

    /// <summary>A report: a new one has the sections Header, PageHeader, Detail, PageFooter and Footer, each with one subsection, and one data source.</summary>
    public class C1FlexReport
    {
        public C1FlexReport()
        {
            Groups = new GroupCollection(this);
            Sections.Add(new Section("Header", SectionTypeEnum.Header));
            Sections.Add(new Section("PageHeader", SectionTypeEnum.PageHeader));
            Sections.Add(new Section("Detail", SectionTypeEnum.Detail));
            Sections.Add(new Section("PageFooter", SectionTypeEnum.PageFooter));
            Sections.Add(new Section("Footer", SectionTypeEnum.Footer));
            DataSources.Add(new DataSource());
        }

        public string ReportName { get; set; }
        public string GlobalScripts { get; set; } = "";
        public Layout Layout { get; set; } = new Layout();
        public SectionCollection Sections { get; } = new SectionCollection();
        public GroupCollection Groups { get; private set; }
        public List<DataSource> DataSources { get; } = new List<DataSource>();
        public List<ReportParameter> Parameters { get; } = new List<ReportParameter>();
    }
}
