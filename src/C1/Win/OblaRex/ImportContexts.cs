/*
 * Supplies the two concrete import contexts. MainReportImportContext reads every RAS part from the
 * main report's client document. SubReportImportContext reads them from a subreport's client
 * document, but takes the filter and the major version from its parent context. Both look fields
 * up by formula form through their own data-definition controller, and both give null for a null
 * formula. A subreport context can only be built once its parent context exists, since its
 * constructor reads the parent's Filter.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace C1.Win.OblaRex
{
    internal partial class MainReportImportContext : ImportContext
    {
        public MainReportImportContext(CrystalFilter filter, string reportName, short printJob, ReportDocument report)
            : base(filter, reportName, printJob)
        {
            this._report = report;
            // The client document is read once and kept; every RAS property below except
            // MajorVersion goes through this stored instance.
            this._crDocument = this._report.ReportClientDocument;
            // Any failure while reading the version is swallowed, so MajorVersion stays 0 instead
            // of the whole import failing here.
            try
            {
                this._majorVersion = this._report.ReportClientDocument.MajorVersion;
            }
            catch
            {
            }
        }

        public override CrystalDecisions.ReportAppServer.ClientDoc.ISCDReportClientDocument CrDocument
        {
            get
            {
                return this._crDocument;
            }
        }
        public override CrystalDecisions.ReportAppServer.DataDefModel.ISCRSummaryInfo CrSummaryInfo
        {
            get
            {
                return this._crDocument.SummaryInfo;
            }
        }
        public override CrystalDecisions.ReportAppServer.DataDefModel.ISCRDatabase CrDatabase
        {
            get
            {
                return this._crDocument.DatabaseController.Database;
            }
        }
        public override CrystalDecisions.ReportAppServer.DataDefModel.ISCRDataDefinition CrDataDef
        {
            get
            {
                return this._crDocument.DataDefController.DataDefinition;
            }
        }
        public override CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportDefinition CrReportDef
        {
            get
            {
                return this._crDocument.ReportDefController.ReportDefinition;
            }
        }
        public override bool IsSubReport
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A null formula gives null without asking the controller, which the base class then
        /// treats as no field found.
        /// </summary>
        protected override CrystalDecisions.ReportAppServer.DataDefModel.ISCRField FindFieldByFormula(string formula)
        {
            if (formula == null)
            {
                return null;
            }
            return this._crDocument.DataDefController.FindFieldByFormulaForm(formula);
        }

        public override int MajorVersion
        {
            get
            {
                return this._majorVersion;
            }
        }
        public override ReportDocument ReportDocument
        {
            get
            {
                return this._report;
            }
        }
    }
}
namespace C1.Win.OblaRex
{
    internal partial class SubReportImportContext : ImportContext
    {
        /// <summary>
        /// Because the filter comes from the parent, a subreport's warnings and errors land in the
        /// same Messages collection as the main report's.
        /// </summary>
        public SubReportImportContext(ImportContext parentContext, string reportName, short printJob, ReportDocument subReport, ISCRSubreportClientDocument crSubDocument)
            : base(parentContext.Filter, reportName, printJob)
        {
            this._parentContext = parentContext;
            this._subReport = subReport;
            this._crSubDocument = crSubDocument;
        }

        public override ISCDReportClientDocument CrDocument
        {
            get
            {
                // A subreport has no ISCDReportClientDocument of its own, so this is always null;
                // its summary, database, data and report definitions come from the subreport
                // client document instead.
                return null;
            }
        }
        public override ISCRSummaryInfo CrSummaryInfo
        {
            get
            {
                // Summary info is the one part reached through the subreport's Document rather
                // than through a controller.
                return this._crSubDocument.Document.SummaryInfo;
            }
        }
        public override ISCRDatabase CrDatabase
        {
            get
            {
                return this._crSubDocument.DatabaseController.Database;
            }
        }
        public override ISCRDataDefinition CrDataDef
        {
            get
            {
                return this._crSubDocument.DataDefController.DataDefinition;
            }
        }
        public override ISCRReportDefinition CrReportDef
        {
            get
            {
                return this._crSubDocument.ReportDefController.ReportDefinition;
            }
        }
        public override bool IsSubReport
        {
            get
            {
                return true;
            }
        }

        protected override ISCRField FindFieldByFormula(string formula)
        {
            if (formula == null)
            {
                return null;
            }
            return this._crSubDocument.DataDefController.FindFieldByFormulaForm(formula);
        }

        public override int MajorVersion
        {
            get
            {
                // Read from the parent on each call, so every subreport context built from a main
                // context, directly or through other subreport contexts, gives that main context's
                // version, which is 0 if it could not be read.
                return this._parentContext.MajorVersion;
            }
        }
        public override ReportDocument ReportDocument
        {
            get
            {
                return this._subReport;
            }
        }
    }
}
