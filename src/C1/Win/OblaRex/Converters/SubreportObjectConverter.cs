/*
 * Converts a subreport object into either a subreport field or, when the subreport is on demand, a
 * blue underlined text field showing its name. The import first opens the subreport through both
 * the report document and the RAS subreport controller. It then gets a print engine job and builds
 * a child import context. Next it runs a nested RAS converter into a new FlexReport, closing the
 * job afterwards even if that import throws. For the subreport field, the subreport's record
 * filter becomes a linking expression, and a warning is logged for the user.
 */
using System;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportAppServer.DataDefModel;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.ReportDefModel;
using SubreportObject = CrystalDecisions.ReportAppServer.ReportDefModel.SubreportObject;

namespace C1.Win.OblaRex.Converters
{
    internal class SubreportObjectConverter : ReportObjectConverter
    {
        internal SubreportObjectConverter(ImportContext context, ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        /// <summary>
        /// The field type chosen here must match ImportReportObject, whose as-casts expect a
        /// TextField for on-demand subreports and a SubreportField otherwise.
        /// </summary>
        public override C1.Win.FlexReport.FieldBase CreateField()
        {
            if ((CrObject as SubreportObject).EnableOnDemand)
                return new C1.Win.FlexReport.TextField();
            else
                return new C1.Win.FlexReport.SubreportField();
        }

        public override void ImportReportObject(C1.Win.FlexReport.SubSection flexSubSection, C1.Win.FlexReport.FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            if (Context.IsSubReport) // scr includes in subreport code sections by mistake
                return;

            SubreportObject crSubreport = CrObject as SubreportObject;

            C1.Win.FlexReport.C1FlexReport flexSubReport;
            SubReportImportContext subContext;
            // The subreport is opened and converted before the on-demand check, so this work also
            // runs for on-demand subreports, which then show only their name.
            bool isEmbedded = ImportFlexSubReport(crSubreport, out flexSubReport, out subContext);

            if (crSubreport.EnableOnDemand)
            {
                ImportOnDemandSubReportObject(crSubreport, flexField);
                return;
            }

            if (!isEmbedded) // report object encountered error
                return;

            C1.Win.FlexReport.SubreportField subreportField = flexField as C1.Win.FlexReport.SubreportField;

            // subContext is set whenever isEmbedded is true, because ImportFlexSubReport assigns
            // it before returning true.
            if (subContext != null)
                ImportSubReportFilter(subContext, subreportField);

            subreportField.Subreport = flexSubReport;
        }

        /// <summary>
        /// Returns false with both outputs null when any of the three opening steps throws; the
        /// exception is passed to the context as a RAS version warning.
        /// </summary>
        private bool ImportFlexSubReport(SubreportObject crSubreport, out C1.Win.FlexReport.C1FlexReport flexSubReport, out SubReportImportContext subContext)
        {
            flexSubReport = null;
            subContext = null;

            // open RPT subreport
            string subreportName = crSubreport.SubreportName;
            ReportDocument rptSubreport = null;
            SubreportClientDocument crSubDocument = null;
            // The -1 start value never reaches the code after the try block, because any exception
            // raised before the assignment returns false.
            short subReportPrintJob = -1; 
            try
            {
                rptSubreport = this.Context.ReportDocument.OpenSubreport(subreportName);
                crSubDocument = this.Context.CrDocument.SubreportController.GetSubreport(subreportName);
                subReportPrintJob = this.GetSubReportPrintJob(subreportName, crSubDocument.SubreportLocation);
            }
			catch (Exception ex)
			{
                Context.AddWarningRASVersion(ex);                
				return false;
			}

            // The child context is named after the subreport without its extension; for example,
            // Orders.rpt becomes Orders.
            subContext = new SubReportImportContext(this.Context,
                                                    Path.GetFileNameWithoutExtension(subreportName),
                                                    subReportPrintJob,
                                                    rptSubreport,
                                                    crSubDocument);

            ReportRASConverter rasConverter = new ReportRASConverter(subContext);
            flexSubReport = new C1.Win.FlexReport.C1FlexReport();
            // The finally block closes the subreport's print job whether or not the nested import
            // succeeds. An exception from Import still propagates to the caller.
            try
            {
                rasConverter.Import(flexSubReport);
            }
            finally
            {
                PrintEngine.ClosePrintJob(subReportPrintJob);
            }
            return true; // embedded subreport
        }

        private void ImportSubReportFilter(SubReportImportContext subContext, C1.Win.FlexReport.SubreportField field)
        {
            // The filter is converted by a filter converter built on the parent context; an empty
            // or null result leaves the field's SubreportFilter unchanged and logs nothing.
            Filter filter = subContext.CrDataDef.RecordFilter;
            SubreportFilterConverter subFilterConv = new SubreportFilterConverter(this.Context);
            string linkingExpression = subFilterConv.GetFilterExpression(filter);

            if (!String.IsNullOrEmpty(linkingExpression))
            {
                // The linking expression is stored with a leading "="; for example, a result X
                // becomes "=X". The warning quotes the filter's original text.
                field.SubreportFilter = "=" + linkingExpression;
                // A detail field with text, eg {Products.CategoryName}, that you can click and drag from Crystal Report Editor 
                // produces a filter in subreport CrDocument.SubreportController.Subreport.DataDefinition.RecordFilter
                string message = String.Format("The sub report {0} contains filter expression \"{1}\". " + 
                                               "After importing, remember to set the SubreportFilter property to the appropriate linking expression.",
                                               field.Name, filter.ComputeText());
                this.Context.Filter.Messages.Add(ImportMessageType.Warning, message);
            }
        }

        private void ImportOnDemandSubReportObject(SubreportObject crSubreport, C1.Win.FlexReport.FieldBase flexField)
        {
            C1.Win.FlexReport.TextField textField = flexField as C1.Win.FlexReport.TextField;
            // The text takes the subreport object's horizontal alignment and is styled blue and
            // underlined.
            textField.Align = Utils.ConvertAlignmentEnum(crSubreport.Format.HorizontalAlignment);
            textField.Text = crSubreport.SubreportName;
            textField.ForeColor = Interop.C1Colors.Blue;
            textField.Font.Underline = true;
        }

		/// <summary>
		/// Tries three ways to get a print job for the subreport. First it opens the subreport by
		/// name in the parent job. Next it finds the subreport by its index in this object's
		/// section and opens it by the engine's reported name. Last it opens the saved report at
		/// reportLocation.
		/// </summary>
		private short GetSubReportPrintJob(string reportName, string reportLocation)
		{
			// Open from RPT Document
			short jobId = PrintEngine.OpenSubreport(Context.PrintJob, reportName);
			// Only a positive id ends the search here; zero or a negative id moves on to the
			// section lookup.
			if (jobId > 0)
				return jobId;

            short index = Utils.GetSubreportIndex(this.Context, this.CrObject);
            short subreportId = PrintEngine.GetNthSubreportInSection(Context.PrintJob,
                                                                     (short)CrObject.SectionCode,
                                                                     index);
			// A negative id means the engine found no subreport at this index in the section.
			if (subreportId >= 0)
			{
				// Open from PrintEngine Report Object
				PrintEngine.SubreportInfo subreportInfo = new PrintEngine.SubreportInfo();
				// StructSize is set to the struct's marshalled size before the engine call fills
				// in the rest.
				subreportInfo.StructSize = (short)System.Runtime.InteropServices.Marshal.SizeOf(subreportInfo);
				if (PrintEngine.GetSubreportInfo(Context.PrintJob, subreportId, ref subreportInfo))
				{
					jobId = PrintEngine.OpenSubreport(Context.PrintJob, subreportInfo.Name);
				}
			}

			// Only an id of exactly zero leads to the saved-report path; a negative id from the
			// earlier calls is returned as it is.
			if (jobId == 0)
			{
				// Open from Saved Report
				jobId = PrintEngine.OpenPrintJob(reportLocation);
			}
			return jobId;
		}
    }//end of class SubreportObjectConverter
}//end of namespace
