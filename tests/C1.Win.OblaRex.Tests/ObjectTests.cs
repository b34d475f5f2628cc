/*
 * Imports report objects placed in DetailSection1 and checks the FlexReport fields they become.
 * Field objects become text fields, or legacy Field objects when they hide duplicates or refer to
 * a running total. Text objects become paragraph fields, lines and boxes become shapes, pictures
 * and blob fields become image fields, and objects with no converter become placeholders. Most
 * tests go through ImportDetail with the OrdersTable database and look fields up by name. The
 * asserts also check fields the import adds by itself: drop shadows, a hidden grand total, and one
 * piece of a box per subsection it spans. The condition-formula test checks the generated section
 * script and hyperlink targets.
 */
using System.Drawing;
using System.Linq;
using C1.Win.C1Document;
using C1.Win.FlexReport;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class ObjectTests
    {
        /// <summary>
        /// Gives Orders.Customer a string type and Orders.Amount a number type, for the field
        /// objects that refer to them.
        /// </summary>
        private const string OrdersTable = "<Database.Tables><Table Name='Orders' Alias='Orders'><Table.DataFields>" +
            "<DBField Name='Customer' TableAlias='Orders' Type='crFieldValueTypeStringField' /><DBField Name='Amount' TableAlias='Orders' Type='crFieldValueTypeNumberField' />" +
            "</Table.DataFields></Table></Database.Tables>";

        /// <summary>
        /// Two decimals with a lead zero and no negative style. Where this is the expected format
        /// below, it gives "#,##0.00;#,##0.00", whose negative section has no sign.
        /// </summary>
        private const string TwoDecimals = "<FieldFormat><FieldFormat.NumericFormat><NumericFieldFormat NDecimalPlaces='2' EnableUseLeadZero='True' /></FieldFormat.NumericFormat></FieldFormat>";

        /// <summary>
        /// Always places the object in DetailSection1. The attributes are pasted inside the start
        /// tag and the content between the tags, both as given, so values must not contain a single
        /// quote.
        /// </summary>
        private static string FieldObject(string name, string dataSource, string attributes = "", string content = "")
        {
            return "<FieldObject Name='" + name + "' SectionName='DetailSection1' DataSource='" + dataSource + "' " + attributes + ">" + content + "</FieldObject>";
        }

        [Fact]
        public void FieldObjectsBecomeTextFieldsWithExpressionFormatFontColorsAndAlignment()
        {
            // The currency value type with a fixed symbol and two decimals gives "C2". The
            // position attributes are copied as the field's left, top, width and height.
            var field = (TextField)ImportDetail(FieldObject("Amount", "{}{Orders.Amount}", "Left='100' Top='20' Width='1440' Height='240' FieldValueType='crFieldValueTypeCurrencyField'",
                "<FieldObject.Format><ObjectFormat HorizontalAlignment='crAlignmentRight' EnableCanGrow='True' EnableSuppress='True' /></FieldObject.Format>" +
                "<FieldObject.FontColor><FontColor Color='255'><FontColor.Font><Font Name='Courier New' Size='12' Weight='700' Italic='True' /></FontColor.Font></FontColor></FieldObject.FontColor>" +
                "<FieldObject.FieldFormat><FieldFormat><FieldFormat.NumericFormat><NumericFieldFormat NDecimalPlaces='2' CurrencySymbolFormat='crCurrencySymbolFixedSymbol' />" +
                "</FieldFormat.NumericFormat></FieldFormat></FieldObject.FieldFormat>" +
                "<FieldObject.Border><Border BackgroundColor='65280' BorderColor='16711680' BottomLineStyle='crLineStyleDouble' /></FieldObject.Border>"), database: OrdersTable).Field("Amount");

            Assert.Equal("=[Amount]", field.Text);
            Assert.Equal("C2", field.Format);
            Assert.Equal(new[] { 100d, 20, 1440, 240 }, new[] { field.Left, field.Top, field.Width, field.Height });
            // Right alignment maps to RightTop, suppress hides the field, and can-grow sets
            // AutoHeight.
            Assert.Equal(FieldAlignEnum.RightTop, field.Align);
            Assert.False(field.Visible);
            Assert.Equal(AutoSizeBehavior.CanGrow, field.AutoHeight);
            // Weight 700 is read as bold. The colours 255, 65280 and 16711680 are expected as red,
            // lime and blue, for the font, background and border respectively.
            Assert.Equal(new object[] { "Courier New", 12f, true, true }, new object[] { field.Font.Name, field.Font.Size, field.Font.Bold, field.Font.Italic });
            Assert.Equal(Color.Red.ToArgb(), field.ForeColor.ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), field.BackColor.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), field.Border.Color.ToArgb());
            // A double bottom line becomes one solid line of width 30. The top edge, given no
            // style, stays Empty.
            Assert.Equal(DashStyle.Solid, field.Border.Bottom.Style);
            Assert.Equal(30, field.Border.Bottom.Width);
            Assert.Equal(DashStyle.Empty, field.Border.Top.Style);
        }

        [Fact]
        public void HideDuplicatesAndRunningTotalsUseTheLegacyField()
        {
            // Customer suppresses duplicates. Total refers to the running total defined on
            // Orders.Amount. NotATotal refers to a running total that has no definition.
            var report = ImportDetail(
                FieldObject("Customer", "{}{Orders.Customer}", "", "<FieldObject.FieldFormat><FieldFormat><FieldFormat.CommonFormat>" +
                    "<CommonFieldFormat EnableSuppressIfDuplicated='True' /></FieldFormat.CommonFormat></FieldFormat></FieldObject.FieldFormat>") +
                FieldObject("Total", "{}{#Total}", "FieldValueType='crFieldValueTypeNumberField'", "<FieldObject.FieldFormat>" + TwoDecimals + "</FieldObject.FieldFormat>") +
                FieldObject("NotATotal", "{}{#Other}"),
                "<DataDefinition.RunningTotalFields><RunningTotalField Name='Total'><RunningTotalField.SummarizedField>" +
                "<DBField Name='Amount' TableAlias='Orders' /></RunningTotalField.SummarizedField></RunningTotalField></DataDefinition.RunningTotalFields>",
                OrdersTable);

            // Hiding duplicates gives a calculated legacy Field whose text is the bare expression,
            // without a leading "=".
            var customer = (Field)report.Field("Customer");
            Assert.True(customer.HideDuplicates);
            Assert.True(customer.Calculated);
            Assert.Equal("[Customer]", customer.Text);
            // The defined running total shows its summarized field, with RunningSum Overall and
            // the TwoDecimals format. The undefined one is only bracketed and has no running sum.
            var total = (Field)report.Field("Total");
            Assert.Equal(new[] { "[Amount]", "#,##0.00;#,##0.00" }, new[] { total.Text, total.Format });
            Assert.Equal(RunningSumEnum.Overall, total.RunningSum);
            var other = (Field)report.Field("NotATotal");
            Assert.Equal("[Other]", other.Text);
            Assert.Equal(RunningSumEnum.None, other.RunningSum);
        }

        [Fact]
        public void PercentOfSumFieldsAreDividedByOneHiddenGrandTotalInTheReportFooter()
        {
            // Both fields use the same PercentOfSum. Fields.Single on the first report footer
            // subsection shows that they share one added total.
            const string percent = "PercentOfSum ({Orders.Amount}, {Orders.Customer})";
            var report = ImportDetail(FieldObject("Share", percent) + FieldObject("Share2", percent), database: OrdersTable);

            // The added total is named with a GrandTotalField_ prefix. It is hidden and
            // calculated, and it sums Amount with the group-by argument dropped.
            var total = (Field)report.Sections.Footer.SubSections[0].Fields.Single();
            Assert.StartsWith("GrandTotalField_", total.Name);
            Assert.Equal("Sum([Amount])", total.Text);
            Assert.True(total.Calculated);
            Assert.False(total.Visible);
            foreach (var share in new[] { (Field)report.Field("Share"), (Field)report.Field("Share2") })
            {
                // Each share divides its own sum by the total's Value, referring to the total by
                // its name, and uses the Percent format.
                Assert.Equal("Sum([Amount])/" + total.Name + ".Value", share.Text);
                Assert.Equal("Percent", share.Format);
            }
        }

        [Fact]
        public void TextObjectsBecomeParagraphsOfTextFieldTabAndNewLineItems()
        {
            // One paragraph holds bold red text, a tab and the Amount field. A second paragraph
            // holds plain text.
            var field = (ParagraphField)ImportDetail(
                "<TextObject Name='Note' SectionName='DetailSection1'><TextObject.Format><ObjectFormat HorizontalAlignment='crAlignmentHorizontalCenter' /></TextObject.Format>" +
                "<TextObject.Paragraphs><Paragraph><Paragraph.ParagraphElements>" +
                "<ParagraphTextElement Text='Total:'><ParagraphTextElement.FontColor><FontColor Color='255'><FontColor.Font><Font Bold='True' /></FontColor.Font></FontColor></ParagraphTextElement.FontColor></ParagraphTextElement>" +
                "<ParagraphTabElement /><ParagraphFieldElement DataSource='{}{Orders.Amount}'><ParagraphFieldElement.FieldFormat>" + TwoDecimals + "</ParagraphFieldElement.FieldFormat></ParagraphFieldElement>" +
                "</Paragraph.ParagraphElements></Paragraph><Paragraph><Paragraph.ParagraphElements><ParagraphTextElement Text='Thank you' /></Paragraph.ParagraphElements></Paragraph>" +
                "</TextObject.Paragraphs></TextObject>", database: OrdersTable).Field("Note");

            Assert.Equal(FieldAlignEnum.CenterTop, field.Align);
            var items = field.Content.Cast<ParagraphText>().ToList();
            // The items keep element order. A tab becomes "=vbTab" and a field becomes its "="
            // expression. A single "=vbNewLine" goes between the two paragraphs and none follows
            // the last.
            Assert.Equal(new[] { "Total:", "=vbTab", "=[Amount]", "=vbNewLine", "Thank you" }, items.Select(item => item.Text));
            Assert.True(items[0].Font.Bold);
            Assert.Equal(Color.Red.ToArgb(), items[0].ForeColor.ToArgb());
            // The second paragraph's text is not bold, so each element keeps its own font and
            // nothing carries over from earlier elements.
            Assert.False(items[4].Font.Bold);
            Assert.Equal("#,##0.00;#,##0.00", items[2].Format);
        }

        [Fact]
        public void LinesAndBoxesBecomeShapes()
        {
            // A dashed red line with no thickness. A box that extends to the bottom of its
            // section, with thickness 20 and a lime fill. A 1000 by 200 blue box with 400 by 400
            // corner ellipses and a drop shadow.
            var report = ImportDetail(
                "<LineObject Name='Rule' SectionName='DetailSection1' LineColor='255' LineStyle='crLineStyleDashed' />" +
                "<BoxObject Name='Frame' SectionName='DetailSection1' EndSectionName='DetailSection1' LineThickness='20' FillColor='65280' EnableExtendToBottomOfSection='True' />" +
                "<BoxObject Name='Badge' SectionName='DetailSection1' EndSectionName='DetailSection1' Left='100' Top='100' Width='1000' Height='200' LineColor='16711680' " +
                "CornerEllipseWidth='400' CornerEllipseHeight='400'><BoxObject.Border><Border HasDropShadow='True' /></BoxObject.Border></BoxObject>");

            var rule = (ShapeField)report.Field("Rule");
            Assert.Equal(ShapeType.Line, rule.ShapeType);
            Assert.Equal(LineSlantEnum.BottomLeftToTopRight, ((LineShape)rule.Shape).LineSlant);
            // With no thickness given, the line is expected to be 5 wide.
            Assert.Equal(new object[] { 5d, DashStyle.Dash, Color.Red.ToArgb() }, new object[] { rule.Line.Width, rule.Line.Style, rule.Line.Color.ToArgb() });

            var frame = (ShapeField)report.Field("Frame");
            Assert.Equal(ShapeType.Rectangle, frame.ShapeType);
            // The line thickness goes to the shape's line, not to the field border, which stays 0.
            // Extending to the section bottom anchors the box to the bottom, and the box is
            // expected at ZOrder -1.
            Assert.Equal(new object[] { 20d, 0d, -1, AnchorEnum.Bottom }, new object[] { frame.Line.Width, frame.Border.Width, frame.ZOrder, frame.Anchor });
            Assert.Equal(Color.Lime.ToArgb(), frame.BackColor.ToArgb());

            var badge = (ShapeField)report.Field("Badge");
            Assert.Equal(Color.Blue.ToArgb(), badge.Border.Color.ToArgb());
            // The 400 by 400 corner ellipse on the 1000 by 200 box is expected to give radii of
            // 200 and 100.
            Assert.Equal(new[] { 200d, 100 }, new[] { badge.Border.CornerRadius.RadiusX, badge.Border.CornerRadius.RadiusY });
            // The shadow is a separate field named after the box plus "sh". It keeps the box's
            // size, is offset 30 right and down from 100 to 130, and has a 60-wide solid right and
            // bottom border. It sits at ZOrder -2.
            var shadow = (ShapeField)report.Field("Badgesh");
            Assert.Equal(new[] { 130d, 130, 1000, 200, 60 }, new[] { shadow.Left, shadow.Top, shadow.Width, shadow.Height, shadow.Border.Width });
            Assert.Equal(new[] { DashStyle.Solid, DashStyle.Solid }, new[] { shadow.Border.Right.Style, shadow.Border.Bottom.Style });
            Assert.Equal(-2, shadow.ZOrder);
        }

        [Fact]
        public void ABoxSpanningSectionsIsCutIntoOnePiecePerSubsection()
        {
            // The box starts in the group header and ends in the group footer, so it spans the
            // detail section too. Its Bottom of 200 is the end point inside the footer.
            var report = Import(Write(
                Area("GroupHeaderAreas", Section("GroupHeaderSection1", "<BoxObject Name='Frame' SectionName='GroupHeaderSection1' EndSectionName='GroupFooterSection1' " +
                    "Left='50' Top='100' Width='2000' Height='500' Bottom='200' LineStyle='crLineStyleSingle'><BoxObject.Border><Border HasDropShadow='True' /></BoxObject.Border></BoxObject>")) +
                Area("DetailArea", Section("DetailSection1")) +
                Area("GroupFooterAreas", Section("GroupFooterSection1", attributes: "Height='300'")),
                "<DataDefinition.Groups><Group><Group.ConditionField><DBField Name='Country' TableAlias='Customer' /></Group.ConditionField></Group></DataDefinition.Groups>")).Reports[0];

            var start = (ShapeField)report.Field("Frame_GroupHeaderSection1");
            var middle = (ShapeField)report.Field("Frame_DetailSection1");
            var end = (ShapeField)report.Field("Frame_GroupFooterSection1");
            // The start piece keeps its top of 100 and height of 500. The middle piece runs from 0
            // with a height of 600. The end piece runs from 0 down to the Bottom of 200.
            Assert.Equal(new[] { 100d, 500, 0, 600, 0, 200 }, new[] { start.Top, start.Height, middle.Top, middle.Height, end.Top, end.Height });
            // Only the start piece draws the top edge and only the end piece the bottom edge. The
            // middle piece is a Border shape with no top line, anchored to the bottom.
            Assert.Equal(new[] { AnchorEnum.Top, AnchorEnum.Bottom, AnchorEnum.None }, new[] { start.Anchor, middle.Anchor, end.Anchor });
            Assert.Equal(ShapeType.Border, middle.ShapeType);
            Assert.Equal(new[] { DashStyle.Solid, DashStyle.None, DashStyle.None }, new[] { start.Border.Top.Style, middle.Border.Top.Style, end.Border.Top.Style });
            Assert.Equal(DashStyle.Solid, end.Border.Bottom.Style);
            // The shadow pieces use the same subsection names. The start shadow is 30 shorter (500
            // to 470) because it is offset down by 30. The end shadow is 30 taller (200 to 230),
            // and the middle one is unchanged.
            Assert.Equal(new[] { 470d, 600, 230 }, new[] { "GroupHeaderSection1", "DetailSection1", "GroupFooterSection1" }
                .Select(section => report.Field("Framesh_" + section).Height));
            // After splitting, no field named Frame remains in any subsection.
            Assert.DoesNotContain(report.Sections.SelectMany(section => section.SubSections).SelectMany(subSection => subSection.Fields), field => field.Name == "Frame");
        }

        [Fact]
        public void PicturesKeepTheirBytesAndBlobFieldsTheirExpression()
        {
            // Logo carries its image bytes as Base64. Empty has no picture data. Photo is a blob
            // field object that refers to Orders.Photo.
            var report = ImportDetail(
                "<PictureObject Name='Logo' SectionName='DetailSection1'><PictureObject.PictureData><ByteArrayClass " +
                "Base64='iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGM4IScHRww4OQD1xwwxB+utmQAAAABJRU5ErkJggg==' /></PictureObject.PictureData></PictureObject>" +
                "<PictureObject Name='Empty' SectionName='DetailSection1' />" +
                "<BlobFieldObject Name='Photo' SectionName='DetailSection1' DataSourceName='{}{Orders.Photo}' />");

            var logo = (ImageField)report.Field("Logo");
            // The decoded bytes are expected to give a 4 by 3 image, stretched to fit.
            Assert.Equal(new Size(4, 3), logo.Picture.Image.Size);
            Assert.Equal(PictureScaleEnum.Stretch, logo.PictureScale);
            // A picture object with no data gives an image field whose Picture is null.
            Assert.Null(((ImageField)report.Field("Empty")).Picture);
            var photo = (ImageField)report.Field("Photo");
            // The blob field's data source becomes the picture expression, stretched like the
            // static picture.
            Assert.Equal("[Photo]", photo.Picture.Expression);
            Assert.Equal(PictureScaleEnum.Stretch, photo.PictureScale);
        }

        [Fact]
        public void ObjectsWithNoConverterBecomePlaceholders()
        {
            // An OLE object becomes a placeholder TextField that names the kind and the object. It
            // has a light blue background and a dashed border.
            var field = (TextField)ImportDetail("<ReportObject Name='Contract' Kind='crReportObjectKindOLE' SectionName='DetailSection1' />" +
                "<ReportObject Name='Matrix' Kind='crReportObjectKindCrosstab' SectionName='DetailSection1' />").Field("Contract");

            Assert.Equal("Untranslated crReportObjectKindOLE: Contract", field.Text);
            Assert.Equal(Color.FromArgb(173, 216, 230), field.BackColor);
            Assert.Equal(DashStyle.Dash, field.Border.Style);
        }

        [Fact]
        public void SingleParameterConditionFormulasBecomeSectionScriptAndHyperlinksUrlTargets()
        {
            // Each entry is "type:text", and the type completes the ConditionFormula type name.
            // The text is split off at the first colon only, so any colon inside the formula stays
            // with the text.
            string formulas = string.Concat(new[]
            {
                "EnableSuppress:{}{?Hide}", "EnableCanGrow:{}{?Grow}", "EnableCloseAtPageBreak:{}{?Close}", "EnableKeepTogether:{}{?Keep}",
                "HorizontalAlignment:{}{?A} and {?B}", "Hyperlink:{}{?Link}",
            }.Select(formula => "<ConditionFormula FormulaType='crObjectFormatConditionFormulaType" + formula.Split(':')[0] + "' Text='" + formula.Split(new[] { ':' }, 2)[1] + "' />"));
            var report = ImportDetail(
                FieldObject("Site", "{}{Orders.Customer}", "", "<FieldObject.Format><ObjectFormat HyperlinkText='https://example.com/'><ObjectFormat.ConditionFormulas>" +
                    "<ObjectFormatConditionFormulas>" + formulas + "</ObjectFormatConditionFormulas></ObjectFormat.ConditionFormulas></ObjectFormat></FieldObject.Format>") +
                FieldObject("Linked", "{}{Orders.Customer}", "", "<FieldObject.Format><ObjectFormat><ObjectFormat.ConditionFormulas><ObjectFormatConditionFormulas>" +
                    "<ConditionFormula FormulaType='crObjectFormatConditionFormulaTypeHyperlink' Text='{}{?SiteLink}' /></ObjectFormatConditionFormulas></ObjectFormat.ConditionFormulas></ObjectFormat></FieldObject.Format>") +
                FieldObject("Plain", "{}{Orders.Customer}"));

            // Each single-parameter condition becomes one line of the Detail section's OnFormat
            // script, and every line ends in "\r\n". Suppress becomes Not [Hide]. The others
            // become Iif, with the enum values written as integers. The alignment formula names
            // two parameters and adds no line.
            Assert.Equal(
                "Site.Visible=Not [Hide]\r\n" +
                "Site.AutoHeight=Iif([Grow]," + (int)AutoSizeBehavior.CanGrow + "," + (int)AutoSizeBehavior.None + ")\r\n" +
                "Site.BordersSplitVertMode=Iif([Close]," + (int)BordersSplitMode.Clone + "," + (int)BordersSplitMode.Hidden + ")\r\n" +
                "Site.SplitVertBehavior=Iif([Keep]," + (int)SplitBehavior.SplitIfLarge + "," + (int)SplitBehavior.SplitIfNeeded + ")\r\n",
                report.Sections.Detail.OnFormat);
            // The hyperlink formula goes to the URL target rather than the script. HyperlinkText
            // becomes its Value and [Link] its Expression.
            var url = ((ReportLinkTargetUrl)report.Field("Site").Hyperlink.LinkTarget).Url;
            Assert.Equal(new[] { "https://example.com/", "[Link]" }, new[] { url.Value, url.Expression });
            url = ((ReportLinkTargetUrl)report.Field("Linked").Hyperlink.LinkTarget).Url;
            Assert.Equal(new[] { "", "[SiteLink]" }, new[] { url.Value, url.Expression });
            // A field with no hyperlink at all still gets a URL target, with an empty Value and a
            // null Expression.
            url = ((ReportLinkTargetUrl)report.Field("Plain").Hyperlink.LinkTarget).Url;
            Assert.Equal(new[] { "", null }, new[] { url.Value, url.Expression });
        }
    }
}
