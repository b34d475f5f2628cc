using System;
using System.IO;
using System.Linq;
using C1.Win.FlexReport;
using CrystalDecisions.CrystalReports.Engine;
using Xunit;

namespace C1.Win.OblaRex.Tests
{
    /// <summary>
    /// Writes small report files in the stand-in's format (XAML of the RAS stand-in classes) from
    /// the fragments a test gives, and imports them as a caller does.
    /// </summary>
    internal static class ReportFiles
    {
        public static string Write(string reportDefinition = "", string dataDefinition = "", string database = "", string document = "")
        {
            string path = Path.Combine(Path.GetTempPath(), "oblarex-" + Guid.NewGuid().ToString("N") + ".xaml");
            File.WriteAllText(path,
                "<ReportClientDocument xmlns='urn:crystal-ras-stand-in' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" + document +
                "<ReportClientDocument.Database><Database>" + database + "</Database></ReportClientDocument.Database>" +
                "<ReportClientDocument.DataDefinition><DataDefinition>" + dataDefinition + "</DataDefinition></ReportClientDocument.DataDefinition>" +
                "<ReportClientDocument.ReportDefinition><ReportDefinition>" + reportDefinition + "</ReportDefinition></ReportClientDocument.ReportDefinition>" +
                "</ReportClientDocument>");
            return path;
        }

        /// <summary>Imports the report file, which must succeed.</summary>
        public static CrystalFilter Import(string path)
        {
            var filter = new CrystalFilter();
            ImportErrorCode result = filter.Import(path);
            Assert.True(result == ImportErrorCode.Success, result + ": " + string.Join("; ", filter.Messages));
            return filter;
        }

        /// <summary>Imports a report whose detail area has one section holding the objects, and returns the main report.</summary>
        public static C1FlexReport ImportDetail(string objects, string dataDefinition = "", string database = "")
        {
            return Import(Write(Area("DetailArea", Section("DetailSection1", objects)), dataDefinition, database)).Reports[0];
        }

        public static string Area(string property, string sections, string format = "")
        {
            return Areas(property, "<Area>" + format + "<Area.Sections>" + sections + "</Area.Sections></Area>");
        }

        /// <summary>Areas of a list, such as GroupHeaderAreas, each given whole.</summary>
        public static string Areas(string property, params string[] areas)
        {
            return "<ReportDefinition." + property + ">" + string.Concat(areas) + "</ReportDefinition." + property + ">";
        }

        public static string Section(string name, string objects = "", string attributes = "Height='600'")
        {
            // Mono's XAML reader sets an empty property element to null, so an empty list is left out.
            return "<Section Name='" + name + "' " + attributes + ">" + (objects == "" ? "" : "<Section.ReportObjects>" + objects + "</Section.ReportObjects>") + "</Section>";
        }

        /// <summary>A table whose connection names the server and database (none when empty), with database fields of the given names.</summary>
        public static string Table(string name, string server, string database, params string[] fields)
        {
            return "<Table Name='" + name + "' Alias='" + name + "'><Table.ConnectionInfo><ConnectionInfo><ConnectionInfo.Attributes><PropertyBag>" +
                (server == "" ? "" : "<x:String x:Key='Server Name'>" + server + "</x:String>") +
                (database == "" ? "" : "<x:String x:Key='Database Name'>" + database + "</x:String>") +
                "</PropertyBag></ConnectionInfo.Attributes></ConnectionInfo></Table.ConnectionInfo><Table.DataFields>" +
                string.Concat(fields.Select(field => "<DBField Name='" + field + "' TableAlias='" + name + "' UseCount='1' />")) +
                "</Table.DataFields></Table>";
        }

        /// <summary>An import context on a report file with those parts, as the filter makes one.</summary>
        public static MainReportImportContext Context(string dataDefinition = "", string database = "", string reportDefinition = "")
        {
            var document = new ReportDocument();
            document.Load(Write(reportDefinition, dataDefinition, database));
            return new MainReportImportContext(new CrystalFilter(), "Test", 0, document);
        }

        public static FieldBase Field(this C1FlexReport report, string name)
        {
            return report.Sections.SelectMany(section => section.SubSections).SelectMany(subSection => subSection.Fields).First(field => field.Name == name);
        }
    }
}
