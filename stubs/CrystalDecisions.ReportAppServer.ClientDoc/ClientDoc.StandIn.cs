// Stand-in for Crystal's RAS assembly CrystalDecisions.ReportAppServer.ClientDoc: the report's client
// document, the root of a stand-in report file (XAML), with its print options and subreports.
using System.Collections.Generic;
using System.Windows.Markup;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

[assembly: XmlnsDefinition("urn:crystal-ras-stand-in", "CrystalDecisions.ReportAppServer.ClientDoc")]

namespace CrystalDecisions.ReportAppServer.ClientDoc
{
    public interface ISCDReportClientDocument
    {
        int MajorVersion { get; }
        SummaryInfo SummaryInfo { get; }
        DatabaseController DatabaseController { get; }
        DataDefController DataDefController { get; }
        ReportDefController ReportDefController { get; }
        PrintOutputController PrintOutputController { get; }
        SubreportController SubreportController { get; }
    }

    public class ReportClientDocument : ClientDocument, ISCDReportClientDocument
    {
        public int MajorVersion { get; set; }
        public PrintOptions PrintOptions { get; set; } = new PrintOptions();
        public List<SubreportClientDocument> Subreports { get; } = new List<SubreportClientDocument>();

        public PrintOutputController PrintOutputController { get { return new PrintOutputController(PrintOptions); } }
        public SubreportController SubreportController { get { return new SubreportController(Subreports); } }
    }
}
