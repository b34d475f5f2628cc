/*
 * Maps a report object's kind to the converter that handles it. Fields, text, lines, boxes,
 * pictures, blob fields and charts each get their own converter. A subreport is converted only
 * when the current context is not itself a subreport. Everything else gets the placeholder
 * converter. Every branch returns a new converter, so callers never receive null.
 */
using System;
using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace C1.Win.OblaRex.Converters
{
    /// <summary>
    ///  This class is responsible for creating the appropriate converter for a specific Report Object
    /// </summary>
    internal class ReportObjectConverterFactory
    {
        public static ReportObjectConverter GetReportObjectConverter(ImportContext context, ISCRReportObject crObject)
        {
            switch (crObject.Kind)
            {
                case CrReportObjectKindEnum.crReportObjectKindField:
                    return new FieldObjectConverter(context, crObject);

                // Field headings fall through to the text converter, so they are converted the
                // same way as plain text objects.
                case CrReportObjectKindEnum.crReportObjectKindFieldHeading:
                case CrReportObjectKindEnum.crReportObjectKindText:
                    return new TextObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindLine:
                    return new LineObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindBox:
                    return new BoxObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindSubreport:
                    // A subreport found inside a subreport becomes placeholder text, so nesting is
                    // converted to one level only.
                    if (context.IsSubReport)
                        return new UnsupportedObjectConverter(context, crObject);
                    else
                        return new SubreportObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindPicture:
                    return new PictureObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindBlobField:
                    return new BlobObjectConverter(context, crObject);

                case CrReportObjectKindEnum.crReportObjectKindChart:
                    return new ChartObjectConverter(context, crObject);

                // Unknown, crosstab, OLE and OLAP grid objects, plus any kind not listed, all get
                // the placeholder converter.
                case CrReportObjectKindEnum.crReportObjectKindUnknown:
                case CrReportObjectKindEnum.crReportObjectKindCrosstab:
                case CrReportObjectKindEnum.crReportObjectKindOLE:
                case CrReportObjectKindEnum.crReportObjectKindOlapGrid:
                default:
                    return new UnsupportedObjectConverter(context, crObject);
            }
        }
    }//end of class ReportObjectConverterFactory
}//end of namespace
