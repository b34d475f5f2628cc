using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.ClientDoc;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// COM interop view of a report object. Only the members listed here are embedded, each bound
    /// by its DispId. A DispId must match the type library exactly, or calls reach the wrong
    /// member.
    /// </summary>
    [ComImport]
    [Guid("7A21748B-446B-11D3-9333-00A0C9B82A37")]
    [TypeIdentifier]
    public interface ISCRReportObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1003)]
        bool Equals([In, MarshalAs(UnmanagedType.Interface)] ISCRReportObject ReportObject);

        [DispId(1)]
        int SectionCode { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In] set; }

        [DispId(2)]
        CrReportObjectKindEnum Kind { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In] set; }

        [DispId(3)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4)]
        ObjectFormat Format { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(5)]
        Border Border { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(6)]
        int Left { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In] set; }

        [DispId(7)]
        int Top { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] [param: In] set; }

        [DispId(8)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] [param: In] set; }

        [DispId(9)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] [param: In] set; }

        [DispId(12)]
        string SectionName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// Embedded interop view of a section. DispIds 1 and 2 are left out on purpose, and the
    /// remaining ids must stay as they are to keep their dispatch binding.
    /// </summary>
    [ComImport, Guid("29F3A003-414A-11D3-9D7E-00902741EE80"), TypeIdentifier]
    public interface ISCRSection
    {
        [DispId(3)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set; }

        [DispId(5)]
        SectionFormat Format { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(6)]
        ReportObjects ReportObjects { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
namespace CrystalDecisions.ReportAppServer.ReportDefModel
{
    /// <summary>
    /// Embedded interop view of time field formatting. The gaps in the DispIds (56 and 57) are
    /// members that are not used, so the ids must not be renumbered.
    /// </summary>
    [ComImport, Guid("5C045C6E-14D7-4407-8AB9-0E5689AC4CA1"), TypeIdentifier]
    public interface ISCRTimeFieldFormat
    {
        [DispId(51)]
        CrTimeBaseEnum TimeBase { [MethodImpl(MethodImplOptions.InternalCall), DispId(51)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(51)] [param: In] set; }

        [DispId(52)]
        CrAMPMFormatEnum AMPMFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(52)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(52)] [param: In] set; }

        [DispId(53)]
        CrHourFormatEnum HourFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(53)] [param: In] set; }

        [DispId(54)]
        CrMinuteFormatEnum MinuteFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(54)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(54)] [param: In] set; }

        [DispId(55)]
        CrSecondFormatEnum SecondFormat { [MethodImpl(MethodImplOptions.InternalCall), DispId(55)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(55)] [param: In] set; }

        [DispId(58)]
        string MinuteSecondSeparator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(58)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(58)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(59)]
        string HourMinuteSeparator { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(59)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(59)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
namespace C1.Win.OblaRex
{
    internal partial class MainReportImportContext : ImportContext
    {
        /// <summary>
        /// Import context for a top-level report. It reads everything through the report's
        /// ReportClientDocument, which is fetched once in the constructor and cached.
        /// </summary>
        public MainReportImportContext(CrystalFilter filter, string reportName, short printJob, ReportDocument report)
            : base(filter, reportName, printJob)
        {
            this._report = report;
            // The client document is cached here, so every Cr* property below reads from the same
            // document instance that was current when the context was built.
            this._crDocument = this._report.ReportClientDocument;
            try
            {
                // Reading MajorVersion can throw. Any exception is swallowed, so _majorVersion
                // keeps its default of 0 and the context is still built. Callers must treat 0 as
                // "version unknown" rather than as a real version.
                this._majorVersion = this._report.ReportClientDocument.MajorVersion;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The main report exposes its client document directly. The subreport context returns null
        /// for this property, so callers that need a document must check IsSubReport or test for
        /// null first.
        /// </summary>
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
        /// A null formula returns null without calling the data definition controller. Callers
        /// therefore get the same "not found" result for a null formula as for an unmatched one.
        /// </summary>
        protected override CrystalDecisions.ReportAppServer.DataDefModel.ISCRField FindFieldByFormula(string formula)
        {
            if (formula == null)
            {
                return null;
            }
            return this._crDocument.DataDefController.FindFieldByFormulaForm(formula);
        }

        /// <summary>
        /// This is 0 when the version could not be read in the constructor. Subreport contexts
        /// return this same value through their parent.
        /// </summary>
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
        /// Import context for an embedded subreport. It takes its filter from the parent context,
        /// and reads summary, database, data and layout definitions from the subreport's own client
        /// document, not from the main report's.
        /// </summary>
        public SubReportImportContext(ImportContext parentContext, string reportName, short printJob, ReportDocument subReport, ISCRSubreportClientDocument crSubDocument)
            : base(parentContext.Filter, reportName, printJob)
        {
            this._parentContext = parentContext;
            this._subReport = subReport;
            this._crSubDocument = crSubDocument;
        }

        /// <summary>
        /// A subreport has no ISCDReportClientDocument of its own, so this is always null. Code
        /// that walks CrDocument must handle null for subreports.
        /// </summary>
        public override ISCDReportClientDocument CrDocument
        {
            get
            {
                return null;
            }
        }
        public override ISCRSummaryInfo CrSummaryInfo
        {
            get
            {
                // Summary info is reached through the subreport document's Document property,
                // because the subreport client document exposes it there rather than directly as
                // the main document does.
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

        /// <summary>
        /// Lookups run against the subreport's own data definition controller, so a formula that
        /// refers to a main-report field will not resolve here. A null formula returns null without
        /// calling the controller.
        /// </summary>
        protected override ISCRField FindFieldByFormula(string formula)
        {
            if (formula == null)
            {
                return null;
            }
            return this._crSubDocument.DataDefController.FindFieldByFormulaForm(formula);
        }

        /// <summary>
        /// The version is never read from the subreport itself; it always comes from the parent
        /// context. In a nested chain it resolves up to the main report's value, which is 0 if that
        /// read failed.
        /// </summary>
        public override int MajorVersion
        {
            get
            {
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
