/*
 * Converts Crystal Reports objects (field objects, text objects, lines and boxes) into FlexReport
 * fields. A caller takes the converter for one Crystal object, calls CreateField to get an empty
 * field of the matching FlexReport type, then calls ImportReportObject to fill that field and,
 * where needed, add shadow fields to the target subsection. The base class copies the name,
 * geometry and static format flags. It turns conditional formulas that are a single parameter
 * reference into an OnFormat script appended to the parent section, and it imports borders and
 * drop shadows. The shared ImportContext translates expressions and collects state that spans
 * objects, such as percent-of-sum fields grouped by expression and boxes that cross sections.
 */
using C1.Win.FlexReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

namespace C1.Win.OblaRex.Converters
{
    /// <summary>
    /// Each subclass pairs CreateField with ImportReportObject: the override casts flexField with
    /// 'as' to the type its own CreateField returns, so a field of another type becomes null there.
    /// </summary>
    internal abstract class ReportObjectConverter
    {
        /// <summary>
        /// Border width that CreateShadowField gives the shadow shape; only its right and bottom
        /// sides get a visible style.
        /// </summary>
        protected const int c_dropShadowBorderWidth = 60;

        /// <summary>
        /// Set once in the constructor; it supplies expression translation, value types and the
        /// collections shared across converters.
        /// </summary>
        protected ImportContext Context { get; private set; } 

        /// <summary>
        /// Subclasses cast this with 'as' to the concrete Crystal type they handle (FieldObject,
        /// TextObject, LineObject, BoxObject).
        /// </summary>
        protected CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject CrObject { get; private set; }

        /// <summary>
        /// Returns a new, unconfigured field; its runtime type is what ImportReportObject later
        /// casts flexField to.
        /// </summary>
        public abstract FieldBase CreateField();

        protected ReportObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
        {
            this.Context = context;
            this.CrObject = crObject;
        }

        /// <summary>
        /// True only when the formula starts with "{?" and its first closing brace is the last
        /// character: "{?Region}" qualifies, while "{?A} and {?B}" fails because the first '}'
        /// comes earlier. Callers check for null before calling, and an empty string fails the
        /// StartsWith test.
        /// </summary>
        private static bool ContainsSingleParameterOnly(string formula)
        {
            return formula.StartsWith("{?") && formula.IndexOf('}') == formula.Length - 1;
        }

        /// <summary>
        /// Only formulas that are exactly one parameter reference are translated. The parameter
        /// name comes from Substring(2, Length - 3), which strips the leading "{?" and the trailing
        /// "}", so "{?ShowTotals}" gives "ShowTotals", written as "[ShowTotals]". Formulas of any
        /// other shape are skipped, and the static value set in ImportReportObject stays in effect.
        /// </summary>
        private void ImportFormatConditionFormula(SubSection flexSubSection, FieldBase flexField)
        {
            var formulas = this.CrObject.Format.ConditionFormulas;
            // With no condition formulas the section's OnFormat is left untouched.
            if (formulas.Count == 0)
            {
                return;
            }
            // Collects one "Name.Property=..." statement per line, each ended by CRLF, so the
            // statements from many fields can share one section script.
            var onFormatScript = new StringBuilder();

            var enableSuppress = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeEnableSuppress];
            // Suppress true means hidden, so the parameter is negated: for field "Price" and
            // "{?Hide}" the line is "Price.Visible=Not [Hide]".
            if (enableSuppress != null && enableSuppress.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(enableSuppress.Text))
            {
                onFormatScript.Append(flexField.Name);
                onFormatScript.Append(".Visible=Not ");
                onFormatScript.Append("[" + enableSuppress.Text.Substring(2, enableSuppress.Text.Length - 3) + "]");
                onFormatScript.Append("\r\n");
            }

            var enableAutoHeight = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeEnableCanGrow];
            if (enableAutoHeight != null && enableAutoHeight.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(enableAutoHeight.Text))
            {
                onFormatScript.Append(flexField.Name);
                // The enum values are written as integers inside an Iif: CanGrow when the
                // parameter is true, None otherwise, the same mapping the static EnableCanGrow
                // flag uses.
                onFormatScript.Append(string.Format(".AutoHeight=Iif([{0}],{1},{2})", enableAutoHeight.Text.Substring(2, enableAutoHeight.Text.Length - 3), (int)AutoSizeBehavior.CanGrow, (int)AutoSizeBehavior.None));
                onFormatScript.Append("\r\n");
            }

            var enableCloseAtPageBreak = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeEnableCloseAtPageBreak];
            if (enableCloseAtPageBreak != null && enableCloseAtPageBreak.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(enableCloseAtPageBreak.Text))
            {
                onFormatScript.Append(flexField.Name);
                // Clone when the parameter is true and Hidden when false, matching the static
                // EnableCloseAtPageBreak mapping in ImportReportObject.
                onFormatScript.Append(string.Format(".BordersSplitVertMode=Iif([{0}],{1},{2})", enableCloseAtPageBreak.Text.Substring(2, enableCloseAtPageBreak.Text.Length - 3), (int)C1.Win.C1Document.BordersSplitMode.Clone, (int)C1.Win.C1Document.BordersSplitMode.Hidden));
                onFormatScript.Append("\r\n");
            }

            var enableKeepTogether = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeEnableKeepTogether];
            if (enableKeepTogether != null && enableKeepTogether.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(enableKeepTogether.Text))
            {
                onFormatScript.Append(flexField.Name);
                // Keep-together true maps to SplitIfLarge and false to SplitIfNeeded, as in the
                // static mapping.
                onFormatScript.Append(string.Format(".SplitVertBehavior=Iif([{0}],{1},{2})", enableKeepTogether.Text.Substring(2, enableKeepTogether.Text.Length - 3), (int)SplitBehavior.SplitIfLarge, (int)SplitBehavior.SplitIfNeeded));
                onFormatScript.Append("\r\n");
            }

            var horizontalAlignment = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeHorizontalAlignment];
            if (horizontalAlignment != null && horizontalAlignment.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(horizontalAlignment.Text))
            {
                onFormatScript.Append(flexField.Name);
                // The parameter value is assigned to Align with no conversion, unlike the static
                // alignment, which goes through Utils.ConvertAlignmentEnum.
                onFormatScript.Append(".Align=");
                onFormatScript.Append("[" + horizontalAlignment.Text.Substring(2, horizontalAlignment.Text.Length - 3) + "]");
                onFormatScript.Append("\r\n");
            }

            var trueForHyperlink = formulas[CrystalDecisions.ReportAppServer.ReportDefModel.CrObjectFormatConditionFormulaTypeEnum.crObjectFormatConditionFormulaTypeHyperlink];
            // The hyperlink formula does not go into the script; it becomes the Url expression of
            // the existing LinkTarget, cast to ReportLinkTargetUrl, the type ImportReportObject
            // assigns when HyperlinkText is not empty.
            if (trueForHyperlink != null && trueForHyperlink.Text != null && ReportObjectConverter.ContainsSingleParameterOnly(trueForHyperlink.Text))
            {
                ((ReportLinkTargetUrl)flexField.Hyperlink.LinkTarget).Url.Expression = "[" + trueForHyperlink.Text.Substring(2, trueForHyperlink.Text.Length - 3) + "]";
            }
 
            // The += makes scripts from every object in the section build up in one OnFormat
            // string; when nothing matched, an empty string is appended.
            flexSubSection.ParentSection.OnFormat += onFormatScript.ToString();
        }

        /// <summary>
        /// Shared import for every object kind. Overrides call it first (BoxObjectConverter calls
        /// it from its two helpers), then set kind-specific properties. Position and size are
        /// copied without scaling.
        /// </summary>
        public virtual void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            flexField.Name = this.CrObject.Name;

            flexField.Left = this.CrObject.Left;
            flexField.Top = this.CrObject.Top;
            flexField.Width = this.CrObject.Width;
            flexField.Height = this.CrObject.Height;

            // These static flags are the defaults; ImportFormatConditionFormula, called below, may
            // add script that resets them at run time from a parameter.
            CrystalDecisions.ReportAppServer.ReportDefModel.ObjectFormat objectFormat = this.CrObject.Format;
            flexField.Visible = !objectFormat.EnableSuppress;
            flexField.AutoHeight = objectFormat.EnableCanGrow ? AutoSizeBehavior.CanGrow : AutoSizeBehavior.None;
            flexField.SplitVertBehavior = objectFormat.EnableKeepTogether ? SplitBehavior.SplitIfLarge : SplitBehavior.SplitIfNeeded;
            flexField.BordersSplitVertMode = objectFormat.EnableCloseAtPageBreak ? C1.Win.C1Document.BordersSplitMode.Clone : C1.Win.C1Document.BordersSplitMode.Hidden;

            // A URL link target is created only when the hyperlink text is non-empty.
            if (string.IsNullOrEmpty(objectFormat.HyperlinkText) == false)
            {
                flexField.Hyperlink.LinkTarget = new ReportLinkTargetUrl(objectFormat.HyperlinkText);
            }

            // The condition formulas come after the hyperlink step because the hyperlink case
            // reads the LinkTarget created above. The border comes last because a drop shadow
            // copies the field's final name and bounds.
            this.ImportFormatConditionFormula(flexSubSection, flexField);
            this.ImportFieldBorder(flexSubSection, flexField);
        }

        /// <summary>
        /// Lines and boxes return early because their converters draw their outline and shadow
        /// themselves. For other kinds, every side gets the same colour, while style and width are
        /// set per side from each Crystal line style.
        /// </summary>
        protected void ImportFieldBorder(SubSection flexSubSection, FieldBase flexField)
        {
            if (CrObject.Kind == CrystalDecisions.ReportAppServer.ReportDefModel.CrReportObjectKindEnum.crReportObjectKindLine || CrObject.Kind == CrystalDecisions.ReportAppServer.ReportDefModel.CrReportObjectKindEnum.crReportObjectKindBox)
            {
                return;
            }

            var crBorder = this.CrObject.Border;
            var fillColor = Utils.ConvertColorFromUint(crBorder.BackgroundColor);
            // White is treated as no fill, so BackColor keeps its default; any other colour,
            // including near-white, is copied.
            if (fillColor.ToArgb() != Color.White.ToArgb())
            {
                flexField.BackColor = fillColor;
            }
            var lineColor = Utils.ConvertColorFromUint(crBorder.BorderColor);
            flexField.Border.Color = lineColor;
            flexField.Border.Left.Style = Utils.ConvertLineStyle(crBorder.LeftLineStyle);
            flexField.Border.Left.Width = Utils.GetLineWidth(crBorder.LeftLineStyle);
            flexField.Border.Top.Style = Utils.ConvertLineStyle(crBorder.TopLineStyle);
            flexField.Border.Top.Width = Utils.GetLineWidth(crBorder.TopLineStyle);
            flexField.Border.Right.Style = Utils.ConvertLineStyle(crBorder.RightLineStyle);
            flexField.Border.Right.Width = Utils.GetLineWidth(crBorder.RightLineStyle);
            flexField.Border.Bottom.Style = Utils.ConvertLineStyle(crBorder.BottomLineStyle);
            flexField.Border.Bottom.Width = Utils.GetLineWidth(crBorder.BottomLineStyle);

            // The shadow is added to the subsection as a separate sibling field, not as part of
            // flexField.
            if (crBorder.HasDropShadow)
            {
                flexSubSection.Fields.Add(this.CreateShadowField(flexField, lineColor));
            }
        }

        /// <summary>
        /// Copies flexField's bounds shifted 30 right and 30 down. A field at (100, 200) sized 1000
        /// x 300 gets a shadow at (130, 230) of the same size, named with "sh" appended.
        /// </summary>
        protected FieldBase CreateShadowField(FieldBase flexField, Color borderColor)
        {
            var rect = new C1.Win.Interop.Rect(flexField.Left, flexField.Top, flexField.Width, flexField.Height);
            rect.Offset(30, 30);

            var shadowField = new ShapeField();
            shadowField.Name = flexField.Name + "sh";
            shadowField.Left = rect.Left;
            shadowField.Top = rect.Top;
            shadowField.Width = rect.Width;
            shadowField.Height = rect.Height;
            // One z-level below the source field, so the field is drawn over its shadow.
            shadowField.ZOrder = flexField.ZOrder - 1;

            shadowField.Border.Color = borderColor;
            // The width applies to the whole border, but only the right and bottom sides get a
            // Solid style, so the other two sides show no line.
            shadowField.Border.Width = c_dropShadowBorderWidth;
            shadowField.Border.Right.Style = C1.Win.C1Document.DashStyle.Solid;
            shadowField.Border.Bottom.Style = C1.Win.C1Document.DashStyle.Solid;

            return shadowField;
        }
    }

    /// <summary>
    /// Chooses between the legacy Field and TextField once, in the constructor, so CreateField and
    /// ImportReportObject always agree on the type.
    /// </summary>
    internal class FieldObjectConverter : ReportObjectConverter
    {
        private readonly bool _createLegacyField;
 
        internal FieldObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
            //  Use the legacy 'Field' for 'RunningSum's and 'PercentOfSum's because the new 'TextField' doesn't support the Running/PercentOfSum
            var fieldObj = crObject as CrystalDecisions.ReportAppServer.ReportDefModel.FieldObject;
            // Any one of the three conditions selects the legacy Field; the constructor's 'as'
            // cast assumes crObject is a FieldObject.
            _createLegacyField = IsHideDuplicates(fieldObj) || IsRunningSum(fieldObj) || IsPercentOfSum(fieldObj);
        }

        public override FieldBase CreateField()
        {
            // The cast to FieldBase gives both branches of the conditional a common type.
            return _createLegacyField ? (FieldBase)new Field() : new TextField();
        }

        public override void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            // The base import runs first so the name, geometry, flags and borders are already set
            // before the type-specific import.
            base.ImportReportObject(flexSubSection, flexField);

            if (_createLegacyField)
            {
                ImportReportObjectAsLegacyField(flexSubSection, flexField);
            }
            else
            {
                ImportReportObjectAsTextField(flexSubSection, flexField);
            }

        }

        /// <summary>
        /// Fills a legacy Field; the 'as' casts rely on CreateField having returned a Field for
        /// this converter.
        /// </summary>
        private void ImportReportObjectAsLegacyField(SubSection flexSubSection, FieldBase flexField)
        {
            var legacyField = flexField as Field;
            var crFieldObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.FieldObject;

            legacyField.Align = Utils.ConvertAlignmentEnum(crFieldObj.Format.HorizontalAlignment);

            Utils.ConvertFont(crFieldObj.FontColor.Font, legacyField.Font);
            legacyField.ForeColor = Utils.ConvertColorFromUint(crFieldObj.FontColor.Color);

            // The legacy Field gets the translated expression without a leading "=" and is marked
            // Calculated, while the TextField path prefixes "=" instead.
            legacyField.Text = this.Context.GetExpression(crFieldObj.DataSource);
            legacyField.Calculated = true;
            legacyField.Format = Utils.GetFormat(crFieldObj.FieldValueType, crFieldObj.FieldFormat);

            if (IsHideDuplicates(crFieldObj))
            {
                legacyField.HideDuplicates = true;
            }

            // Removes the "{#" and "}" delimiters: "{#Total}" gives "Total", which is then looked
            // up by name.
            if (IsRunningSum(crFieldObj))
            {
                var runningSumExpression = crFieldObj.DataSource.Substring(2, crFieldObj.DataSource.Length - 3);

                // a field could also have a format {#...} that isn't a RunningSum.  we need to check to see if the object name is actually in the
                // RunningTotal fields collection
                var fieldIndex = this.Context.CrDataDef.RunningTotalFields.Find(runningSumExpression, CrystalDecisions.ReportAppServer.DataDefModel.CrFieldDisplayNameTypeEnum.crFieldDisplayNameName, CrystalDecisions.ReportAppServer.DataDefModel.CeLocale.ceLocaleUserDefault);
                // Only a name found among the running total fields (index >= 0) gets RunningSum
                // Overall; any other "{#...}" source stays a plain calculated field, though the
                // legacy type was still chosen for it.
                if (fieldIndex >= 0)
                {
                    legacyField.RunningSum = RunningSumEnum.Overall;
                }
            }

            // Groups fields by their translated expression text in Context.PercentOfSumFields: the
            // first field with an expression creates the list, and later ones with the same text
            // join it.
            if (IsPercentOfSum(crFieldObj))
            {
                List<Field> fields;
                if (this.Context.PercentOfSumFields.TryGetValue(legacyField.Text, out fields))
                {
                    fields.Add(legacyField);
                }
                else
                {
                    this.Context.PercentOfSumFields.Add(legacyField.Text, new List<Field>() { legacyField });
                }
            }
        }

        /// <summary>
        /// TextField path, used when none of the legacy conditions hold.
        /// </summary>
        private void ImportReportObjectAsTextField(SubSection flexSubSection, FieldBase flexField)
        {
            var textField = flexField as TextField;
            var crFieldObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.FieldObject;

            textField.Align = Utils.ConvertAlignmentEnum(crFieldObj.Format.HorizontalAlignment);

            Utils.ConvertFont(crFieldObj.FontColor.Font, textField.Font);
            textField.ForeColor = Utils.ConvertColorFromUint(crFieldObj.FontColor.Color);
            // The "=" prefix makes the text an expression rather than literal text.
            textField.Text = "=" + this.Context.GetExpression(crFieldObj.DataSource);
            textField.Format = Utils.GetFormat(crFieldObj.FieldValueType, crFieldObj.FieldFormat);
        }

        private bool IsHideDuplicates(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRFieldObject crFieldObject)
        {
            // Crystal's suppress-if-duplicated flag, used both to choose the legacy Field and to
            // set HideDuplicates on it.
            return crFieldObject.FieldFormat.CommonFormat.EnableSuppressIfDuplicated;
        }

        private bool IsRunningSum(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRFieldObject crFieldObject)
        {
            // Matches any source that starts with "{#" and ends with "}", such as "{#Total}";
            // whether it is really a running total is checked later against RunningTotalFields.
            return crFieldObject.DataSource.StartsWith("{#") && crFieldObject.DataSource.EndsWith("}");
        }

        private bool IsPercentOfSum(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRFieldObject crFieldObject)
        {
            //  CR uses a {PercentOfSum(formula)} function to calculate a percent of sum expression
            return crFieldObject.DataSource.StartsWith("PercentOfSum");
        }
    }

    /// <summary>
    /// Builds one ParagraphField whose content items come from the text object's paragraphs and
    /// their elements, in order.
    /// </summary>
    internal class TextObjectConverter : ReportObjectConverter
    {
        internal TextObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override FieldBase CreateField()
        {
            return new ParagraphField();
        }

        public override void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            var flexPara = flexField as ParagraphField;
            var crTextObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.TextObject;

            flexPara.Align = Utils.ConvertAlignmentEnum(crTextObj.Format.HorizontalAlignment);

            Utils.ConvertFont(crTextObj.FontColor.Font, flexPara.Font);
            flexPara.ForeColor = Utils.ConvertColorFromUint(crTextObj.FontColor.Color);

            // A newline item goes before every paragraph except the first, so n paragraphs give n
            // - 1 separators: paragraphs "A", "B" and "C" give A, newline, B, newline, C.
            bool firstParagraph = true;
            foreach (CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraph crParagraph in crTextObj.Paragraphs)
            {
                if (firstParagraph)
                {
                    firstParagraph = false;
                }
                else
                {
                    flexPara.Content.Add(CreateNewLineItem());
                }

                foreach (CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphElement crParElement in crParagraph.ParagraphElements)
                {
                    // Field, text and tab elements each add one ParagraphText item. The invalid
                    // kind adds nothing, and the switch has no default, so other kinds add nothing
                    // either.
                    switch (crParElement.Kind)
                    {
                        case (CrystalDecisions.ReportAppServer.ReportDefModel.CrParagraphElementKindEnum.crParagraphElementKindField):
                            CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphFieldElement crFieldElement = crParElement as CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphFieldElement;
                            flexPara.Content.Add(ImportParagraphFieldElement(crFieldElement));
                            break;

                        case (CrystalDecisions.ReportAppServer.ReportDefModel.CrParagraphElementKindEnum.crParagraphElementKindText):
                            CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphTextElement crTextElement = crParElement as CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphTextElement;
                            flexPara.Content.Add(ImportParagraphTextElement(crTextElement));
                            break;

                        case (CrystalDecisions.ReportAppServer.ReportDefModel.CrParagraphElementKindEnum.crParagraphElementKindTab):
                            flexPara.Content.Add(ImportParagraphTabElement(crParElement));
                            break;

                        case (CrystalDecisions.ReportAppServer.ReportDefModel.CrParagraphElementKindEnum.crParagraphElementKindInvalid):
                            break;
                    }
                }
            }
            
        }


        private ParagraphItem CreateNewLineItem()
        {
            // The leading "=" makes the item an expression, as with the field elements, here
            // evaluating vbNewLine.
            return new ParagraphText() { Text = "=vbNewLine" };
        }

        /// <summary>
        /// Copies the element's font and colour, sets its text to the translated expression, and
        /// takes the format from the value type the context reports for that data source.
        /// </summary>
        private ParagraphItem ImportParagraphFieldElement(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphFieldElement crParFieldElement)
        {
            var textCell = new ParagraphText();
            ImportParagraphElement(crParFieldElement, textCell);

            textCell.Text = "=" + this.Context.GetExpression(crParFieldElement.DataSource);

            CrystalDecisions.ReportAppServer.DataDefModel.CrFieldValueTypeEnum fieldValueType = this.Context.GetExpressionValueType(crParFieldElement.DataSource);

            textCell.Format = Utils.GetFormat(fieldValueType, crParFieldElement.FieldFormat);

            return textCell;
        }

        private ParagraphItem ImportParagraphTextElement(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphTextElement crParTextElement)
        {
            var textCell = new ParagraphText();
            ImportParagraphElement(crParTextElement, textCell);
            // Literal text is copied as is, without an "=" prefix.
            textCell.Text = crParTextElement.Text;
            return textCell;
        }

        /// <summary>
        /// Each tab becomes a vbTab expression item; the element's font and colour are not applied,
        /// and the parameter is not read.
        /// </summary>
        private ParagraphItem ImportParagraphTabElement(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphElement crParElement)
        {
            var tabItem = new ParagraphText();
            tabItem.Text = "=vbTab";
            return tabItem;
        }

        /// <summary>
        /// Per-element font and colour, which may differ from the paragraph-level values set on
        /// flexPara.
        /// </summary>
        private void ImportParagraphElement(CrystalDecisions.ReportAppServer.ReportDefModel.ISCRParagraphElement crParElement, ParagraphText item)
        {
            Utils.ConvertFont(crParElement.FontColor.Font, item.Font);
            item.ForeColor = Utils.ConvertColorFromUint(crParElement.FontColor.Color);
        }
    }

    /// <summary>
    /// Converts a Crystal line into a ShapeField of line type.
    /// </summary>
    internal class LineObjectConverter : ReportObjectConverter
    {
        internal LineObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override FieldBase CreateField()
        {
            return new ShapeField();
        }

        public override void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            // For a line, ImportFieldBorder returns early, so the base call adds no border or
            // shadow.
            base.ImportReportObject(flexSubSection, flexField);                       
            
            var crLineObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.LineObject;
            var flexShape = flexField as ShapeField;
            flexShape.ShapeType = C1.Win.C1Document.ShapeType.Line;
            var shape = flexShape.Shape as C1.Win.C1Document.LineShape;
            // The slant is always BottomLeftToTopRight; the line runs across the field bounds
            // copied in the base import.
            shape.LineSlant = C1.Win.C1Document.LineSlantEnum.BottomLeftToTopRight;
            flexShape.Line.Color = Utils.ConvertColorFromUint(crLineObj.LineColor);
            // A thickness of 0 becomes 5; any other value is copied unchanged.
            flexShape.Line.Width = crLineObj.LineThickness == 0 ? 5 : crLineObj.LineThickness;
            flexShape.Line.Style = Utils.ConvertLineStyle(crLineObj.LineStyle);
        }
    }

    /// <summary>
    /// Converts a Crystal box into a ShapeField, split into pieces when the box spans several
    /// sections.
    /// </summary>
    internal class BoxObjectConverter : ReportObjectConverter
    {
        internal BoxObjectConverter(ImportContext context, CrystalDecisions.ReportAppServer.ReportDefModel.ISCRReportObject crObject)
            : base(context, crObject)
        {
        }

        public override FieldBase CreateField()
        {
            return new ShapeField();
        }

        public override void ImportReportObject(SubSection flexSubSection, FieldBase flexField)
        {
            var crBoxObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.BoxObject;
            // A box whose start and end section names differ is imported as a cross-section piece
            // for this subsection; otherwise as a single box.
            if (crBoxObj.SectionName != crBoxObj.EndSectionName)
            {
                this.ImportCrossSectionBox(flexSubSection, flexField);
                return;
            }

            this.ImportSingleSectionBox(flexSubSection, flexField);
        }

        /// <summary>
        /// The base import runs first; ImportFieldBorder skips boxes, so the outline, fill and
        /// shadow are all set below.
        /// </summary>
        private void ImportSingleSectionBox(SubSection flexSubSection, FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);

            var crBoxObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.BoxObject;
            var flexShape = flexField as ShapeField;
            // A ZOrder of -1 places the box beneath fields that have a higher ZOrder.
            flexShape.ZOrder = -1;

            var fillColor = Utils.ConvertColorFromUint(crBoxObj.FillColor);
            // A transparent fill leaves BackColor at its default.
            if (fillColor.ToArgb() != Color.Transparent.ToArgb())
            {
                flexShape.BackColor = fillColor;
            }

            // stretch box to bottom of section
            if (crBoxObj.EnableExtendToBottomOfSection)
            {
                // Anchoring to the bottom ties the box's lower edge to the bottom of the section.
                flexShape.Anchor = AnchorEnum.Bottom;
            }

            var lineColor = Utils.ConvertColorFromUint(crBoxObj.LineColor);
            var lineThickness = crBoxObj.LineThickness == 0 ? 5 : crBoxObj.LineThickness;
            var lineStyle = Utils.ConvertLineStyle(crBoxObj.LineStyle);
            // When both corner ellipse sizes are zero, the Line draws a plain rectangle and the
            // Border is cleared; otherwise the Border draws a rounded outline.
            if (crBoxObj.CornerEllipseHeight == 0 && crBoxObj.CornerEllipseWidth == 0)
            {
                // draw a rectangle when no rounded corners
                flexShape.ShapeType = C1.Win.C1Document.ShapeType.Rectangle;
                flexShape.Border.Width = 0;
                flexShape.Border.Style = C1.Win.C1Document.DashStyle.None;
                flexShape.Line.Color = lineColor;
                flexShape.Line.Width = lineThickness;
                flexShape.Line.Style = lineStyle;
            }
            else
            {
                // draw a rounded rectangle when rounded corners
                flexShape.Border.Color = lineColor;
                flexShape.Border.Width = lineThickness;
                flexShape.Border.Style = lineStyle;
                // Each radius is half the smaller of the box size and the ellipse size, rounded
                // down. Width 1000 with ellipse width 300 gives 150; ellipse width 2500 on width
                // 1000 gives 500.
                flexShape.Border.CornerRadius = new C1.Win.C1Document.CornerRadius(
                    Math.Floor(Math.Min(crBoxObj.Width, crBoxObj.CornerEllipseWidth) / 2d),
                    Math.Floor(Math.Min(crBoxObj.Height, crBoxObj.CornerEllipseHeight) / 2d)
                );
            }

            // The box's shadow is added here because ImportFieldBorder returns early for boxes; it
            // uses the line colour.
            if (crBoxObj.Border.HasDropShadow)
            {
                flexSubSection.Fields.Add(this.CreateShadowField(flexField, lineColor));
            }
        }

        /// <summary>
        /// Imports one subsection's piece of a box that spans sections. The piece depends on
        /// whether flexSubSection's name matches the box's start section, its end section, or
        /// neither (a section in between).
        /// </summary>
        public void ImportCrossSectionBox(SubSection flexSubSection, FieldBase flexField)
        {
            base.ImportReportObject(flexSubSection, flexField);
            var crBoxObj = this.CrObject as CrystalDecisions.ReportAppServer.ReportDefModel.BoxObject;
            var flexShape = flexField as ShapeField;

            flexShape.ZOrder = -1;

            var fillColor = Utils.ConvertColorFromUint(crBoxObj.FillColor);
            if (fillColor.ToArgb() != Color.Transparent.ToArgb())
            {
                flexShape.BackColor = fillColor;
            }

            var lineColor = Utils.ConvertColorFromUint(crBoxObj.LineColor);
            var lineThickness = crBoxObj.LineThickness == 0 ? 5 : crBoxObj.LineThickness;
            var lineStyle = Utils.ConvertLineStyle(crBoxObj.LineStyle);
            // Left and right sides share one Line. Only the start piece gets a top side and only
            // the end piece a bottom side, so the stacked pieces form one outline.
            flexShape.ShapeType = C1.Win.C1Document.ShapeType.Border;
            var lineStyleBorder = new C1.Win.C1Document.Line(lineThickness, lineColor, lineStyle);
            flexShape.Border.Left = lineStyleBorder;
            flexShape.Border.Right = lineStyleBorder;
            
            if (crBoxObj.SectionName == flexSubSection.Name)
            {
                flexShape.Border.Top = lineStyleBorder;
                // The start piece runs from the box top to the section bottom: a subsection of
                // height 1440 with Top 400 gives height 1040.
                flexShape.Height = flexSubSection.Height - flexShape.Top;
                flexShape.Anchor = AnchorEnum.Top;
            }
            else if (crBoxObj.EndSectionName == flexSubSection.Name)
            {
                flexShape.Border.Bottom = lineStyleBorder;
                flexShape.Top = 0;
                // The end piece starts at the section top and ends at the box's Bottom value.
                flexShape.Height = crBoxObj.Bottom;
                flexShape.Anchor = crBoxObj.EnableExtendToBottomOfSection ? AnchorEnum.Bottom : AnchorEnum.None;
            }
            else
            {   
                // Pieces in between fill the whole section height, with no top or bottom side.
                flexShape.Top = 0;                 
                flexShape.Height = flexSubSection.Height;
                flexShape.Anchor = AnchorEnum.Bottom;                
            }

            if (crBoxObj.Border.HasDropShadow)
            {
                // The shadow is offset 30 down. Start piece: height H - 30 puts its bottom at Top
                // + 30 + H - 30, the section bottom. End piece: height H + 30 reaches 30 below the
                // box. The start and in-between pieces hide their bottom side, so the shadow edge
                // runs on between sections.
                var shadowFlexField = CreateShadowField(flexField, lineColor);
                // The section suffix keeps the shadow names different across the subsections that
                // share one box.
                shadowFlexField.Name += "_" + flexSubSection.Name;

                if (crBoxObj.SectionName == flexSubSection.Name)
                {
                    shadowFlexField.Height = flexShape.Height - 30;
                    shadowFlexField.Anchor = AnchorEnum.Top;
                    shadowFlexField.Border.Bottom.Style = C1.Win.C1Document.DashStyle.None;
                }
                else if (crBoxObj.EndSectionName == flexSubSection.Name)
                {
                    shadowFlexField.Top = 0;
                    shadowFlexField.Height = flexShape.Height + 30;
                    shadowFlexField.Anchor = crBoxObj.EnableExtendToBottomOfSection ? AnchorEnum.Bottom : AnchorEnum.None;
                }
                else
                {
                    shadowFlexField.Top = 0;
                    shadowFlexField.Height = flexSubSection.Height;
                    shadowFlexField.Anchor = AnchorEnum.Bottom;
                    shadowFlexField.Border.Bottom.Style = C1.Win.C1Document.DashStyle.None;
                }

                flexSubSection.Fields.Add(shadowFlexField);
            }


            // The box is renamed after its shadow was created, so box "Box1" in "Details" becomes
            // "Box1_Details" and its shadow "Box1sh_Details".
            flexShape.Name += "_" + flexSubSection.Name;

            // Records each cross-section box in the context only once, even though each of its
            // pieces passes through here.
            if (this.Context.CrossSectionObjects.Contains(crBoxObj) == false)
            {
                this.Context.CrossSectionObjects.Add(crBoxObj);
            }
        }
    }
}
