using System.IO;
using System.Linq;
using C1.Win.FlexReport;
using Xunit;

namespace C1.Win.OblaRex.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportNamesTheMainReportFromItsTitleElseFromTheFile()
        {
            string titled = ReportFiles.Write(document: "<ReportClientDocument.SummaryInfo><SummaryInfo Title='Sales' /></ReportClientDocument.SummaryInfo>");
            string untitled = ReportFiles.Write();

            var filter = ReportFiles.Import(titled);
            Assert.Equal("Sales", filter.Reports.Single().ReportName);
            Assert.Empty(filter.Messages);
            Assert.Equal(Path.GetFileNameWithoutExtension(untitled), ReportFiles.Import(untitled).Reports.Single().ReportName);
        }
    }
}
