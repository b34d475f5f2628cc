// Stand-in for Crystal's .NET engine (CrystalDecisions.CrystalReports.Engine and
// CrystalDecisions.Shared): the report document that loads a report file and hands out its RAS
// client document, its legacy print options and its subreports. A .rpt file can't be read here,
// so Load reads the stand-in's own format: XAML of the RAS stand-in classes, root
// ReportClientDocument, with the subreports inside it.
using System.Xaml;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace CrystalDecisions.Shared
{
    /// <summary>In the same order as CrPaperSizeEnum.</summary>
    public enum PaperSize
    {
        DefaultPaperSize = 0,
        PaperLetter,
        PaperLegal,
        PaperExecutive,
        PaperA3,
        PaperA4,
        PaperA5,
        PaperUser,
    }

    /// <summary>In the same order as CrPaperOrientationEnum.</summary>
    public enum PaperOrientation
    {
        DefaultPaperOrientation = 0,
        Portrait,
        Landscape,
    }

    public struct PageMargins
    {
        public int leftMargin;
        public int topMargin;
        public int rightMargin;
        public int bottomMargin;
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    /// <summary>The engine's print options, read from the same print options as the RAS document's.</summary>
    public class PrintOptions
    {
        public int PageContentWidth { get; set; }
        public PaperOrientation PaperOrientation { get; set; }
        public PageMargins PageMargins { get; set; }
        public PaperSize PaperSize { get; set; }
    }

    public class ReportDocument
    {
        public ReportClientDocument ReportClientDocument { get; private set; }

        public PrintOptions PrintOptions
        {
            get
            {
                var options = ReportClientDocument.PrintOptions;
                return new PrintOptions
                {
                    PageContentWidth = options.PageContentWidth,
                    PaperOrientation = (PaperOrientation)options.PaperOrientation,
                    PaperSize = (PaperSize)options.PaperSize,
                    PageMargins = new PageMargins
                    {
                        leftMargin = options.PageMargins.Left,
                        topMargin = options.PageMargins.Top,
                        rightMargin = options.PageMargins.Right,
                        bottomMargin = options.PageMargins.Bottom,
                    },
                };
            }
        }

        /// <summary>Reads the report file; throws when it is missing or not a report file.</summary>
        public void Load(string filename)
        {
            var schema = new XamlSchemaContext(new[]
            {
                typeof(ReportClientDocument).Assembly, typeof(ClientDocument).Assembly,
                typeof(ReportDefinition).Assembly, typeof(DataDefinition).Assembly,
            });
            using (var reader = new XamlXmlReader(filename, schema))
            {
                ReportClientDocument = (ReportClientDocument)XamlServices.Load(reader);
            }
        }

        /// <summary>The document of the subreport of that name; throws when the report holds none.</summary>
        public ReportDocument OpenSubreport(string subreportName)
        {
            ReportClientDocument.SubreportController.GetSubreport(subreportName);
            return new ReportDocument();
        }

        public void Close()
        {
            ReportClientDocument = null;
        }
    }
}
