// Stand-in for Crystal's RAS assembly CrystalDecisions.ReportAppServer.Controllers: the controllers
// through which a client document hands out its parts, and the subreport's client document. The
// parts are what the stand-in report file holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

[assembly: XmlnsDefinition("urn:crystal-ras-stand-in", "CrystalDecisions.ReportAppServer.Controllers")]

namespace CrystalDecisions.ReportAppServer.Controllers
{
    /// <summary>The parts that a report and each of its subreports hold.</summary>
    public class ClientDocument
    {
        public SummaryInfo SummaryInfo { get; set; } = new SummaryInfo();
        public Database Database { get; set; } = new Database();
        public DataDefinition DataDefinition { get; set; } = new DataDefinition();
        public ReportDefinition ReportDefinition { get; set; } = new ReportDefinition();

        public DatabaseController DatabaseController { get { return new DatabaseController(this); } }
        public DataDefController DataDefController { get { return new DataDefController(this); } }
        public ReportDefController ReportDefController { get { return new ReportDefController(this); } }
    }

    /// <summary>A controller of one client document.</summary>
    public abstract class DocumentController
    {
        protected DocumentController(ClientDocument document)
        {
            Document = document;
        }

        protected ClientDocument Document { get; private set; }
    }

    public class DatabaseController : DocumentController
    {
        public DatabaseController(ClientDocument document) : base(document)
        {
        }

        public Database Database { get { return Document.Database; } }
    }

    public class DataDefController : DocumentController
    {
        public DataDefController(ClientDocument document) : base(document)
        {
        }

        public DataDefinition DataDefinition { get { return Document.DataDefinition; } }

        /// <summary>
        /// The field of the document whose formula form is the formula: database fields of every
        /// table, then formula, parameter, running total, summary, group name and special fields.
        /// Null when none is.
        /// </summary>
        public ISCRField FindFieldByFormulaForm(string formula)
        {
            var dataDef = Document.DataDefinition;
            return Document.Database.Tables.SelectMany(table => table.DataFields)
                .Concat(dataDef.FormulaFields).Concat(dataDef.ParameterFields).Concat(dataDef.RunningTotalFields)
                .Concat(dataDef.SummaryFields).Concat(dataDef.GroupNameFields).Concat(dataDef.SpecialFields)
                .FirstOrDefault(field => field.FormulaForm == formula);
        }
    }

    public class ReportDefController : DocumentController
    {
        public ReportDefController(ClientDocument document) : base(document)
        {
        }

        public ReportDefinition ReportDefinition { get { return Document.ReportDefinition; } }
    }

    public class PrintOutputController
    {
        private readonly PrintOptions _printOptions;

        public PrintOutputController(PrintOptions printOptions)
        {
            _printOptions = printOptions;
        }

        public PrintOptions GetPrintOptions()
        {
            return _printOptions;
        }
    }

    public interface ISCRSubreportClientDocument
    {
        ClientDocument Document { get; }
        string SubreportLocation { get; }
        DatabaseController DatabaseController { get; }
        DataDefController DataDefController { get; }
        ReportDefController ReportDefController { get; }
    }

    /// <summary>A subreport held inside the main report's file; SubreportLocation is the file it was saved from.</summary>
    public class SubreportClientDocument : ClientDocument, ISCRSubreportClientDocument
    {
        public string Name { get; set; }
        public string SubreportLocation { get; set; }

        public ClientDocument Document { get { return this; } }
    }

    public class SubreportController
    {
        private readonly IEnumerable<SubreportClientDocument> _subreports;

        public SubreportController(IEnumerable<SubreportClientDocument> subreports)
        {
            _subreports = subreports;
        }

        /// <summary>The subreport of that name; throws when the report holds none.</summary>
        public SubreportClientDocument GetSubreport(string name)
        {
            var subreport = _subreports.FirstOrDefault(candidate => candidate.Name == name);
            if (subreport == null)
            {
                throw new ArgumentException("The report has no subreport named " + name + ".");
            }
            return subreport;
        }
    }
}
