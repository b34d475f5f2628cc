/*
 * Stands in for report objects that cannot be converted. After the base import it fills a text
 * field with "Untranslated <kind>: <name>", aligned like the source object. The field gets a light
 * blue background and a dashed black border, and the kind is also written to the console.
 */
using System;

namespace C1.Win.OblaRex.Converters
{
    internal class UnsupportedObjectConverter : ReportObjectConverter
    {
        internal UnsupportedObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override C1.Win.FlexReport.FieldBase CreateField()
        {
            return new C1.Win.FlexReport.TextField();
        }

        public override void ImportReportObject(C1.Win.FlexReport.SubSection flexSubSection, C1.Win.FlexReport.FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);
            C1.Win.FlexReport.TextField text = flexField as C1.Win.FlexReport.TextField;

            Console.WriteLine(CrObject.Kind);

            text.Align = Utils.ConvertAlignmentEnum(CrObject.Format.HorizontalAlignment);
            // Kind.ToString gives the enum member name; for example, a crosstab named CT1 shows
            // "Untranslated crReportObjectKindCrosstab: CT1".
            text.Text = "Untranslated " + CrObject.Kind.ToString() + ": " + CrObject.Name;
            text.BackColor = Interop.C1Colors.FromRgb(173, 216, 230); //lightblue
            text.Border.Style = C1.Win.C1Document.DashStyle.Dash;
            text.Border.Color = Interop.C1Colors.Black;
        }
    }//end of UnsupportedObjectConverter
}//end of namespace
