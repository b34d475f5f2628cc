/*
 * Converts graphic report objects into image fields. A base converter creates an ImageField and,
 * after the shared base import, sets stretch scaling. Two converters derive from it and fill in
 * the picture. One sets it from an expression that the import context builds from a blob field's
 * data source name. The other loads picture bytes stored on the object, and when there are none it
 * asks the print engine.
 */
namespace C1.Win.OblaRex.Converters
{
    internal class GraphicObjectConverter : ReportObjectConverter
    {
        internal GraphicObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override C1.Win.FlexReport.FieldBase CreateField()
        {
            return new C1.Win.FlexReport.ImageField();
        }

        /// <summary>
        /// The base import runs before the scale is set. The as-cast relies on the field coming
        /// from CreateField above, which returns an ImageField.
        /// </summary>
        public override void ImportReportObject(C1.Win.FlexReport.SubSection flexSubSection, C1.Win.FlexReport.FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            (flexField as C1.Win.FlexReport.ImageField).PictureScale = C1.Win.FlexReport.PictureScaleEnum.Stretch;
        }
    }//end of class GraphicObjectConverter

    internal class BlobObjectConverter : GraphicObjectConverter
    {
        internal BlobObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override void ImportReportObject(C1.Win.FlexReport.SubSection flexSubSection, C1.Win.FlexReport.FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBlobFieldObject crBlob = CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBlobFieldObject;
            C1.Win.FlexReport.ImageField imageField = flexField as C1.Win.FlexReport.ImageField;

            // The picture is taken from the context's expression for the blob's data source name,
            // not from image bytes.
            imageField.Picture = Context.GetExpression(crBlob.DataSourceName);
        }
    }//end of class BlobObjectConverter

    internal class PictureObjectConverter : GraphicObjectConverter
    {
        internal PictureObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override void ImportReportObject(C1.Win.FlexReport.SubSection flexSubSection, C1.Win.FlexReport.FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            CrystalDecisions.ReportAppServer.ReportDefModel.ISCRPictureObject crObject = CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.ISCRPictureObject;
            C1.Win.FlexReport.ImageField image = flexField as C1.Win.FlexReport.ImageField;

            byte[] pictureData = null;

            if (crObject.PictureData != null)
            {
                pictureData = crObject.PictureData.ByteArray;
            }

            // The print engine is queried only when the object carries no bytes and the context
            // holds a positive print job. Any exception is swallowed, so pictureData stays null.
            if (pictureData == null)
            {
                if (Context.PrintJob > 0)
                {
                    try
                    {
                        // The engine call needs the section code narrowed to short plus this
                        // object's element index within the context.
                        pictureData = PrintEngine.GetPictureData(Context.PrintJob, 
                            (short)crObject.SectionCode, 
                            Utils.GetElementIndex(Context, crObject));
                    }
                    catch
                    {
                    }
                }
            }

            // If the bytes cannot be decoded as an image, the exception is swallowed and the field
            // is left without a picture, so the import does not fail.
            if (pictureData != null)
            {
                try
                {
                    System.Drawing.Image picture = System.Drawing.Image.FromStream(new System.IO.MemoryStream(pictureData));
                    image.Picture = picture;
                }
                catch
                {
                }
            }
        }
    }
}
