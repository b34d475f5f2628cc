/*
 * Converts a Crystal Reports RAS report definition, reached through the ImportContext, into a
 * C1FlexReport, covering page layout, a SQL record source, groups, parameters, section areas with
 * their report objects, and two post-processing passes. Import drives the whole run in a fixed
 * order. The data source comes first because it fills _tableAlias, which the ORDER BY builder
 * reads. Groups come next because the group-area loop indexes the FlexReport groups it created.
 * PostImport runs last and consumes lists that object converters left in the context. When a
 * data-source case is unsupported, the method records a warning in the context and stops without
 * setting a record source.
 */
namespace C1.Win.OblaRex
{
    using C1.Win.C1Document;
    using C1.Win.OblaRex.Converters;
    using C1.Win.FlexReport;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using C1.Win.Interop;
    using System.Drawing;
    using C1.Win.FlexReport.Barcode;
    using CrystalDecisions.ReportAppServer.DataDefModel;
    using CrystalDecisions.ReportAppServer.ReportDefModel;
    using Group = C1.Win.FlexReport.Group;
    using Section = C1.Win.FlexReport.Section;


    /// <summary>
    /// One instance serves one Import: _tableAlias only grows, and Dictionary.Add throws
    /// ArgumentException on a repeated alias.
    /// </summary>
    internal class ReportRASConverter
    {
        /// <summary>
        /// The two QE_ keys are read for connections of kind crConnectionInfoKindCRQE, and the two
        /// keys with spaces are read for every other kind. Both pairs feed the connection
        /// comparison and the connection string.
        /// </summary>
        private const string QeServerDescription = "QE_ServerDescription";
        private const string QeDatabaseName = "QE_DatabaseName";
        private const string ConninfoServerName = "Server Name";
        private const string ConninfoDatabaseName = "Database Name";

        private readonly ImportContext _context;
        /// <summary>
        /// Maps table alias to table name. ImportDataSource fills it before it calls
        /// GenerateOrderBy, and GetOrderByFieldName then uses it to turn an alias in a sort field's
        /// text back into a real table name.
        /// </summary>
        private Dictionary<string, string> _tableAlias;

        public ReportRASConverter(ImportContext context)
        {
            _context = context;
            _tableAlias = new Dictionary<string, string>();
        }

        public void Import(C1FlexReport flexReport)
        {
            _context.Filter.Reports.Add(flexReport);
            // The context's report name is the fallback, and a non-empty summary title replaces
            // it.
            flexReport.ReportName = _context.ReportName;
            string crSummaryReportTitle = _context.CrSummaryInfo.Title;

            if (!string.IsNullOrEmpty(crSummaryReportTitle))
            {
                flexReport.ReportName = crSummaryReportTitle;
            }

            // Only a main report takes page layout. InitialLayout repeats the subreport check, but
            // the MissingMethodException fallback exists only here.
            if (!_context.IsSubReport)
            {
                try
                {
                    InitialLayout(flexReport);
                }
                catch (MissingMethodException)
                {
                    // This can occur if the legacy Crystal Reports SDK is installed but only the XI R2 RAS SDK
                    // is used.
                    InitialLayoutLegacy(flexReport);
                }
            }

            // Sections

            ISCRReportDefinition crReportDef = _context.CrReportDef;
            ISCRDataDefinition crDataDef = _context.CrDataDef;

            // ImportDataSource runs before anything else is converted because it sets
            // _context.IsFieldWithTablePrefix and fills _tableAlias. ImportGroup must precede the
            // group loop below, which reads flexReport.Groups by the same index as
            // crDataDef.Groups.
            ImportDataSource(flexReport);
            ImportGroup(flexReport);
            ImportParameterFields(flexReport);

            // Report header and footer are imported for subreports too, while page header and
            // footer are imported only for a main report.
            ImportArea(crReportDef.ReportHeaderArea, flexReport.Sections.Header);
            ImportArea(crReportDef.ReportFooterArea, flexReport.Sections.Footer);

            if (!_context.IsSubReport)
            {
                ImportArea(crReportDef.PageHeaderArea, flexReport.Sections.PageHeader);
                ImportArea(crReportDef.PageFooterArea, flexReport.Sections.PageFooter);
            }

            ImportArea(crReportDef.DetailArea, flexReport.Sections.Detail);

            // This relies on ImportGroup having added exactly one FlexReport group per RAS group,
            // in the same order, so flexReport.Groups[i] pairs with the RAS group areas for index
            // i.
            int groupCount = crDataDef.Groups.Count;
            for (int i = 0; i < groupCount; i++)
            {
                Group flexGroup = flexReport.Groups[i];
                ISCRArea crGroupHeaderArea = crReportDef[i];
                ImportArea(crGroupHeaderArea, flexGroup.SectionHeader);

                ISCRArea crGroupFooterArea = crReportDef.get_GroupFooterArea(i);
                ImportArea(crGroupFooterArea, flexGroup.SectionFooter);

                // Keep-together is read from the header area's format, and only when that format
                // is a group area format. The footer's format is not consulted.
                var crGroupAreaFormat = crGroupHeaderArea.Format as ISCRGroupAreaFormat;
                if (crGroupAreaFormat != null && crGroupAreaFormat.EnableKeepGroupTogether)
                {
                    flexGroup.KeepTogether = KeepTogetherEnum.KeepWholeGroup;
                }
            }

            // Must come after every area is imported, since the percent-of-sum fields and
            // cross-section boxes it handles are collected while report objects are converted.
            PostImport(flexReport);
        }

        /// <summary>
        /// Copies page content width, orientation, the four margins and paper size from the RAS
        /// print options onto the FlexReport layout. It does nothing for a subreport or when the
        /// context has no CrDocument.
        /// </summary>
        private void InitialLayout(C1FlexReport flexReport)
        {
            if (_context.IsSubReport || _context.CrDocument == null)
            {
                return;
            }

            PrintOptions printOptions = _context.CrDocument.PrintOutputController.GetPrintOptions();
            Layout layout = flexReport.Layout;

            // Width
            layout.Width = printOptions.PageContentWidth;

            // Orientation
            layout.Orientation = Utils.ConvertPaperOrientation(printOptions.PaperOrientation);

            // Margin
            PageMargins pageMargins = printOptions.PageMargins;
            layout.MarginLeft = pageMargins.Left;
            layout.MarginTop = pageMargins.Top;
            layout.MarginRight = pageMargins.Right;
            layout.MarginBottom = pageMargins.Bottom;

            // PaperType
            layout.PaperSize = Utils.ConvertPaperSize(printOptions.PaperSize);
        }

        /// <summary>
        /// Does the same copy from the engine ReportDocument's PrintOptions, whose margin members
        /// are leftMargin, topMargin and so on. Import calls it only when InitialLayout throws
        /// MissingMethodException.
        /// </summary>
        private void InitialLayoutLegacy(C1FlexReport flexReport)
        {
            if (_context.IsSubReport || _context.ReportDocument == null)
            {
                return;
            }

            CrystalDecisions.CrystalReports.Engine.PrintOptions printOptions = _context.ReportDocument.PrintOptions;
            Layout layout = flexReport.Layout;

            // Width
            layout.Width = printOptions.PageContentWidth;

            // Orientation
            layout.Orientation = Utils.ConvertPaperOrientation(printOptions.PaperOrientation);

            // Margin
            CrystalDecisions.Shared.PageMargins pageMargins = printOptions.PageMargins;
            layout.MarginLeft = pageMargins.leftMargin;
            layout.MarginTop = pageMargins.topMargin;
            layout.MarginRight = pageMargins.rightMargin;
            layout.MarginBottom = pageMargins.bottomMargin;

            // PaperType
            layout.PaperSize = Utils.ConvertPaperSize(printOptions.PaperSize);
        }

        /// <summary>
        /// For each RAS group it builds the group expression from the condition field's formula
        /// form and names the group with the field name plus " Group". Groups with specified-value
        /// options then have their grouping replaced by generated script functions.
        /// </summary>
        private void ImportGroup(C1FlexReport flexReport)
        {
            ISCRDataDefinition crDataDef = _context.CrDataDef;

            foreach (ISCRGroup crGroup in crDataDef.Groups)
            {
                ISCRField conditionField = crGroup.ConditionField;

                string groupName = _context.GetExpression(conditionField.FormulaForm);

                // Takes the direction of the first sort whose field name equals the condition
                // field's name. When no sort matches, FirstOrDefault yields default(SortEnum), the
                // zero value of that enum.
                SortEnum sortType = crDataDef.Sorts.Cast<ISCRSort>()
                    .Where(sortField => sortField.SortField.Name == conditionField.Name)
                    .Select(sortField => Utils.ConvertSortDirection(sortField.Direction))
                    .FirstOrDefault();

                Group flexGroup = flexReport.Groups.Add(crGroup.ConditionField.Name + " Group", groupName, sortType);

                var specifiedOptions = crGroup.Options as ISCRSpecifiedGroupOptions;
                if (specifiedOptions != null)
                {
                    ImportSpecifiedGroupOptions(flexReport, flexGroup, specifiedOptions, conditionField);
                }
            }
        }

        /// <summary>
        /// Turns a specified-value group into two global script functions. The first returns the
        /// index of the first filter that matches the current record. The second maps that index
        /// back to the filter's name. For example, filters named East and West make GroupValue
        /// return 0 or 1 and GroupName return "East" or "West". Zero filters leave the group
        /// unchanged.
        /// </summary>
        private void ImportSpecifiedGroupOptions(C1FlexReport flexReport, Group frGroup, ISCRSpecifiedGroupOptions options, ISCRField conditionField)
        {
            int filterCount = options.SpecifiedValueFilters.Count;
            if (filterCount == 0)
            {
                return;
            }

            // For a header section named H, the functions become H_Global_GroupValue and
            // H_Global_GroupName, so each group gets its own pair.
            string prefixName = frGroup.SectionHeader.Name + "_Global";
            StringBuilder groupValueScriptCode = new StringBuilder();
            StringBuilder groupNameScriptCode = new StringBuilder();
            // The leading blank line separates each new function from whatever text GlobalScripts
            // already holds when the two blocks are appended.
            groupValueScriptCode.AppendLine();
            groupNameScriptCode.AppendLine();
            string groupValueFunctionName = prefixName + "_GroupValue";
            string groupNameFunctionName = prefixName + "_GroupName";
            groupValueScriptCode.AppendLine($"Function {groupValueFunctionName}()");
            groupNameScriptCode.AppendLine($"Function {groupNameFunctionName}()");
            for (int i = 0; i < filterCount; i++)
            {
                ISCRFilter filter = options.SpecifiedValueFilters[i];
                var filterConverter = new CommonFilterConverter(_context);
                string filterExpression = filterConverter.GetFilterExpression(filter);
                if (i == 0)
                {
                    groupValueScriptCode.AppendLine($"  If {filterExpression} Then");
                    // The name function calls the value function and compares its result with i,
                    // so both functions stay in step with the filter order. A record that matches
                    // no filter takes no branch in either function.
                    groupNameScriptCode.AppendLine($"  If {groupValueFunctionName}()={i} Then");
                }
                else
                {
                    groupValueScriptCode.AppendLine($"  ElseIf {filterExpression} Then");
                    groupNameScriptCode.AppendLine($"  ElseIf {groupValueFunctionName}()={i} Then");
                }
                groupValueScriptCode.AppendLine($"    {groupValueFunctionName}={i}");
                groupNameScriptCode.AppendLine($"    {groupNameFunctionName}=\"{filter.Name}\"");
            }
            groupValueScriptCode.AppendLine("  EndIf");
            groupValueScriptCode.AppendLine("End Function");
            groupNameScriptCode.AppendLine("  EndIf");
            groupNameScriptCode.AppendLine("End Function");

            flexReport.GlobalScripts += groupValueScriptCode.ToString();
            flexReport.GlobalScripts += groupNameScriptCode.ToString();

            // Grouping and sorting both use the filter index, and ascending order makes groups
            // appear in the order the filters are listed.
            frGroup.GroupBy = groupValueFunctionName + "()";
            frGroup.Sort = SortEnum.Ascending;
            frGroup.SortExpression = groupValueFunctionName + "()";

            // Other code can look up the name-function call by condition field name.
            // Dictionary.Add throws if two groups on the same field both reach this line.
            _context.SpecifiedGroupName.Add(conditionField.Name, groupNameFunctionName + "()");
        }

        /// <summary>
        /// Creates one FlexReport parameter per RAS parameter field, carrying multi-value, prompt,
        /// name, data type and discrete default values. Currency and number map to Float, and every
        /// 8-, 16- and 32-bit integer type maps to Integer. String and any unlisted type fall to
        /// String.
        /// </summary>
        private void ImportParameterFields(C1FlexReport flexReport)
        {
            ISCRParameterFields crParameterFields = _context.CrDataDef.ParameterFields;

            foreach (ISCRParameterField crParameterField in crParameterFields)
            {
                ReportParameter parameter = new ReportParameter();
                parameter.MultiValue = crParameterField.AllowMultiValue;
                parameter.Prompt = crParameterField.Description;
                parameter.Name = crParameterField.Name;

                switch (crParameterField.Type)
                {
                    case CrFieldValueTypeEnum.crFieldValueTypeBooleanField:
                        parameter.DataType = ParameterType.Boolean;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeCurrencyField:
                        parameter.DataType = ParameterType.Float;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeDateField:
                        parameter.DataType = ParameterType.Date;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeDateTimeField:
                        parameter.DataType = ParameterType.DateTime;
                        break;

                    case CrFieldValueTypeEnum.crFieldValueTypeInt8sField:
                    case CrFieldValueTypeEnum.crFieldValueTypeInt8uField:
                    case CrFieldValueTypeEnum.crFieldValueTypeInt16sField:
                    case CrFieldValueTypeEnum.crFieldValueTypeInt16uField:
                    case CrFieldValueTypeEnum.crFieldValueTypeInt32sField:
                    case CrFieldValueTypeEnum.crFieldValueTypeInt32uField:
                        parameter.DataType = ParameterType.Integer;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeNumberField:
                        parameter.DataType = ParameterType.Float;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeTimeField:
                        parameter.DataType = ParameterType.Time;
                        break;
                    case CrFieldValueTypeEnum.crFieldValueTypeStringField:
                        parameter.DataType = ParameterType.String;
                        break;
                    default:
                        parameter.DataType = ParameterType.String;
                        break;
                }

                // Only discrete default values with a non-null Value become allowed values. Any
                // other value kind fails the cast and is skipped. The label is the description, or
                // the value's text when the description is null.
                foreach (var value in crParameterField.DefaultValues)
                {
                    var paramValue = value as ISCRParameterFieldDiscreteValue;
                    if (paramValue?.Value != null)
                    {
                        ReportLabeledValues values = parameter.AllowedValuesDefinition.Values;
                        values.Add(new ReportLabeledValue(paramValue.Value, paramValue.Description ?? paramValue.Value.ToString()));
                    }
                }

                flexReport.Parameters.Add(parameter);
            }
        }

        private void PostImport(C1FlexReport flexReport)
        {
            ImportPercentOfSumFields(flexReport);
            ImportCrossSectionBox(flexReport);
        }

        /// <summary>
        /// For each key of PercentOfSumFields, it adds one hidden calculated field to the report
        /// footer whose text is that key. It then divides every field listed under the key by that
        /// field's value. For example, a key Amount with field F gives F.Text =
        /// "Amount/GrandTotalField_x.Value" and F.Format = "Percent". Subreports are skipped.
        /// </summary>
        private void ImportPercentOfSumFields(C1FlexReport flexReport)
        {
            if (_context.IsSubReport || _context.PercentOfSumFields == null)
            {
                return;
            }

            foreach (var sumFieldText in _context.PercentOfSumFields.Keys)
            {
                // A GUID with underscores in place of dashes gives each total field a unique name
                // that can appear inside an expression.
                string uniqueGuid = Guid.NewGuid().ToString().Replace('-', '_');
                // Crystal Report treats percent of sum as percentage of expression on current section/group.
                // FlexReport treats percent of sum as percentage of expression on whole report though.
                // To achieve the same effect, we have to create a calculated field to accumulate the expression of fields that uses percent of sum
                // and then divide other fields by the accumulated field.
                // Thas work has been done when import a field that contains percent of sum.
                // Here, we only add the calculated field to record the total.
                Field totalField = flexReport.Sections[SectionTypeEnum.Footer].Fields.Add("GrandTotalField_" + uniqueGuid, null, Rect.Empty);
                totalField.Text = sumFieldText;
                totalField.Calculated = true;
                totalField.Visible = false;

                foreach (var percentOfSumField in _context.PercentOfSumFields[sumFieldText])
                {
                    percentOfSumField.Text += "/" + totalField.Name + ".Value";
                    percentOfSumField.Format = "Percent";
                }
            }
        }

        /// <summary>
        /// Each cross-section box in the context is rebuilt as separate box fields, one per
        /// subsection it covers. This uses the report's subsections in print order, so it has to
        /// run after every area and group has been imported.
        /// </summary>
        private void ImportCrossSectionBox(C1FlexReport flexReport)
        {
            if (_context.CrossSectionObjects == null || _context.CrossSectionObjects.Count == 0)
            { 
                return;
            }

            // Build a ordered list of all sub-sections in the report
            List<SubSection> subSections = GetFlexReportSubSectionOrderedLists(flexReport);
            
            // Boxes rejected by CheckCrossSectionObjectCanBeConverted are dropped without a
            // warning.
            foreach (ISCRBoxObject csObject in _context.CrossSectionObjects)
            {
                if (CheckCrossSectionObjectCanBeConverted(csObject, subSections))
                {
                    // The start subsection and the end subsection of the cross section object are not in the same section.
                    // Need to create a number of box objects to make up the cross section object.
                    CreateCrossSectionObjectPieces(csObject, subSections);
                }
            }
        }

        /// <summary>
        /// Finds the parent sections of the box's start and end subsections by name. It accepts the
        /// box when both are the same section, or when the start is GroupHeader1 to GroupHeader4
        /// and the end's type is the start's type plus one. Every other pairing returns false.
        /// </summary>
        private static bool CheckCrossSectionObjectCanBeConverted(ISCRBoxObject csObject, List<SubSection> orderedSectionList)
        {
            Section startSection = orderedSectionList.Find(subsection => subsection.Name == csObject.SectionName).ParentSection;
            Section endSection = orderedSectionList.Find(subsection => subsection.Name == csObject.EndSectionName).ParentSection;
            if (startSection == endSection)
            {
                return true;
            }

            // C1FlexRepor will throw if the cross section object's start and end subsection are not in the same section and not
            // one strictly and immediately follows another: for instance, one in footer, the other in header
            // So still continue to convert such cross section objecs, but the result might be incorrect
            return (startSection.Type == SectionTypeEnum.GroupHeader1 ||
                startSection.Type == SectionTypeEnum.GroupHeader2 ||
                startSection.Type == SectionTypeEnum.GroupHeader3 ||
                startSection.Type == SectionTypeEnum.GroupHeader4) &&
                    endSection.Type == (startSection.Type + 1);
        }

        /// <summary>
        /// Lists subsections in print order: report header, page header, group headers from outer
        /// to inner, detail, group footers from inner to outer, report footer, then page footer.
        /// CreateCrossSectionObjectPieces walks this order to find everything between a box's start
        /// and end.
        /// </summary>
        private static List<SubSection> GetFlexReportSubSectionOrderedLists(C1FlexReport report)
        {
            List<SubSection> sectionList = new List<SubSection>();
            foreach (var subsection in report.Sections.Header.SubSections)
            {
                sectionList.Add(subsection);
            }
            foreach (var subsection in report.Sections.PageHeader.SubSections)
            {
                sectionList.Add(subsection);
            }

            int groupCount = report.Groups.Count;
            for (int i = 0; i < groupCount; ++i)
            {
                foreach (var subsection in report.Groups[i].SectionHeader.SubSections)
                {
                    sectionList.Add(subsection);
                }
            }

            foreach (var subsection in report.Sections.Detail.SubSections)
            {
                sectionList.Add(subsection);
            }

            // The footers are reversed so the innermost group's footer comes first, mirroring the
            // header order above.
            for (int i = groupCount - 1; i >= 0; --i)
            {
                foreach (var subsection in report.Groups[i].SectionFooter.SubSections)
                {
                    sectionList.Add(subsection);
                }
            }

            foreach (var subsection in report.Sections.Footer.SubSections)
            {
                sectionList.Add(subsection);
            }
            foreach (var subsection in report.Sections.PageFooter.SubSections)
            {
                sectionList.Add(subsection);
            }

            return sectionList;
        }

        /// <summary>
        /// Walks the ordered list and sets a flag on the start subsection. It adds one box piece to
        /// each later subsection up to and including the end one, then stops. With list A, B, C, D,
        /// start A and end C, pieces go into B and C, and A itself gets none here. If the end comes
        /// before the start, the loop breaks at the end with nothing added.
        /// </summary>
        private void CreateCrossSectionObjectPieces(ISCRBoxObject csObject, List<SubSection> subSections)
        {
            bool meetStart = false;
            foreach (var subSection in subSections)
            {
                if (csObject.SectionName == subSection.Name)
                {
                    meetStart = true;
                }
                else
                {
                    bool shouldStop = csObject.EndSectionName == subSection.Name;
                    if (meetStart)
                    {
                        // Each piece gets its own converter. The field is added to the subsection
                        // before ImportReportObject runs, the same order ImportSection uses.
                        var converter = new BoxObjectConverter(_context, csObject);
                        FieldBase boxField = converter.CreateField();
                        subSection.Fields.Add(boxField);
                        converter.ImportReportObject(subSection, boxField);
                    }
                    if (shouldStop)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies area-level format to a FlexReport section, then imports each RAS section into a
        /// subsection with the same index. For example, a section holding one subsection and an
        /// area with three sections reuses subsection 0 and adds two more. Extra existing
        /// subsections beyond the area's count are left as they are. A null area changes nothing.
        /// </summary>
        private void ImportArea(ISCRArea crArea, Section flexSection)
        {
            if (crArea == null)
            {
                return;
            }

            ISCRAreaFormat crAreaFormat = crArea.Format;

            // Keep-together maps to RepeatOnFollowingPages and its absence to NoSplit. The section
            // is hidden when it is suppressed or hidden for drill-down.
            flexSection.SplitBehavior = crAreaFormat.EnableKeepTogether ? SplitBehavior.RepeatOnFollowingPages : SplitBehavior.NoSplit;
            flexSection.Visible = !crAreaFormat.EnableSuppress && !crAreaFormat.EnableHideForDrillDown;
            // Repeat is set on every imported section, whatever the area format says.
            flexSection.Repeat = true;

            // Both flags give BeforeAndAfter even on the report header or footer. With only one
            // flag set, a page break after the report footer or before the report header is not
            // applied.
            if (crAreaFormat.EnableNewPageAfter && crAreaFormat.EnableNewPageBefore)
            {
                flexSection.ForcePageBreak = ForcePageBreakEnum.BeforeAndAfter;
            }
            else if (crAreaFormat.EnableNewPageAfter && flexSection.Type != SectionTypeEnum.Footer)
            {
                flexSection.ForcePageBreak = ForcePageBreakEnum.After;
            }
            else if (crAreaFormat.EnableNewPageBefore && flexSection.Type != SectionTypeEnum.Header)
            {
                flexSection.ForcePageBreak = ForcePageBreakEnum.Before;
            }

            int index = 0;

            foreach (ISCRSection crSection in crArea.Sections)
            {
                SubSection subSection = flexSection.SubSections.Count > index ? flexSection.SubSections[index] : flexSection.SubSections.Add();
                index++;
                ImportSection(crSection, subSection);
            }
        }

        /// <summary>
        /// Copies name, height, visibility, split and print-at-bottom behaviour, background and
        /// page breaks from a RAS section to a subsection, then converts its report objects.
        /// Suppress-if-blank sets CanShrink, and otherwise AutoHeight keeps its current value.
        /// Unlike ImportArea, page breaks here have no header or footer exception.
        /// </summary>
        private void ImportSection(ISCRSection crSection, SubSection flexSubSection)
        {
            flexSubSection.Name = crSection.Name;
            flexSubSection.Height = crSection.Height;

            ISCRSectionFormat sectionFormat = crSection.Format;

            flexSubSection.Visible = !sectionFormat.EnableSuppress;

            if (sectionFormat.EnableSuppressIfBlank)
            {
                flexSubSection.AutoHeight = AutoSizeBehavior.CanShrink;
            }

            flexSubSection.SplitBehavior = sectionFormat.EnableKeepTogether ? SplitBehavior.RepeatOnFollowingPages : SplitBehavior.NoSplit;
            flexSubSection.PrintAtPageBottom = sectionFormat.EnablePrintAtBottomOfPage;

            Color backColor = Utils.ConvertColorFromUint(sectionFormat.BackgroundColor);
            // Colors are compared by ARGB because Color equality also compares the name, so a
            // white built from a value would not equal Color.White. A white background leaves the
            // subsection's BackColor untouched.
            if (backColor.ToArgb() != Color.White.ToArgb())
            {
                flexSubSection.BackColor = backColor;
            }

            if (sectionFormat.EnableNewPageAfter && sectionFormat.EnableNewPageBefore)
            {
                flexSubSection.ForcePageBreak = ForcePageBreakEnum.BeforeAndAfter;
            }
            else if (sectionFormat.EnableNewPageAfter)
            {
                flexSubSection.ForcePageBreak = ForcePageBreakEnum.After;
            }
            else if (sectionFormat.EnableNewPageBefore)
            {
                flexSubSection.ForcePageBreak = ForcePageBreakEnum.Before;
            }

            // The factory picks a converter per object. Each field is added to the subsection
            // before the converter imports properties into it.
            foreach (ISCRReportObject crReportObj in crSection.ReportObjects)
            {
                var reportObjConverter = ReportObjectConverterFactory.GetReportObjectConverter(_context, crReportObj);
                var objectField = reportObjConverter.CreateField();
                flexSubSection.Fields.Add(objectField);
                reportObjConverter.ImportReportObject(flexSubSection, objectField);
            }
        }

        /// <summary>
        /// Builds the connection and a single SELECT for DataSources[0]. Without table links,
        /// tables are listed comma-separated. With links, the links are merged into one join
        /// expression, and unlinked tables are appended after it. Any unsupported shape adds a
        /// warning and returns, leaving RecordSource unset.
        /// </summary>
        private void ImportDataSource(C1FlexReport flexReport)
        {
            ISCRDatabase crDatabase = _context.CrDatabase;
            // With no tables, not even a connection is imported.
            if (crDatabase.Tables.Count <= 0)
            {
                return;
            }

            // Marks table names that take part in a link. Tables still false at the end are
            // appended to the FROM list after the join.
            Dictionary<string, bool> isTableNameSelectUsed = new Dictionary<string, bool>();
            // Maps table alias to its link field names, so those fields are selected even when the
            // report does not use them.
            Dictionary<string, List<string>> tableLinks = new Dictionary<string, List<string>>();

            ConnectionInfo firstConnectionInfo = crDatabase.Tables[0].ConnectionInfo;
            // Every table is compared with table 0's connection, table 0 with itself. The loop also
            // fills isTableNameSelectUsed and the alias-to-name map that GetOrderByFieldName uses
            // later.
            for (int i = 0; i < crDatabase.Tables.Count; i++)
            {
                ISCRTable crTable = crDatabase.Tables[i];
                ConnectionInfo connectionInfo = crTable.ConnectionInfo;
                // Both Add calls throw on a repeated table name or alias.
                isTableNameSelectUsed.Add(crTable.Name, false);
                _tableAlias.Add(crTable.Alias, crTable.Name);

                // The report uses multiple diff data source, skip import data source.
                if (!IsConnectionsEqual(firstConnectionInfo, connectionInfo))
                {
                    // With mismatched connections, table 0's connection is still imported, but no
                    // record source is built.
                    ImportConnectionInfo(firstConnectionInfo, flexReport);
                    _context.AddWarningWhenImportDataSource("Report's data source cannot be imported automatically because tables reference different data sources.");
                    return;
                }
            }

            ImportConnectionInfo(firstConnectionInfo, flexReport);

            ISCRDataDefinition crDataDef = _context.CrDataDef; 
            string orderbyStr = GenerateOrderBy(crDataDef.Sorts);
            // With more than one table, each column is qualified and aliased as Alias_Field. With
            // one table, only the bare field name is used.
            _context.IsFieldWithTablePrefix = crDatabase.Tables.Count > 1;

            StringBuilder fieldStrBuilder = new StringBuilder();
            StringBuilder tableStrBuilder = new StringBuilder();
            // Example with one table Orders and used fields Id and Total: the result is "select
            // [Id], [Total]" with "from [Orders]" plus any order-by. Tables without data fields
            // are left out of the FROM list in this branch.
            if (crDatabase.TableLinks.Count <= 0)
            {
                // We cannot get the information about how the data sources are linked.
                foreach (ISCRTable crTable in crDatabase.Tables)
                {
                    if (crTable.DataFields.Count > 0)
                    {
                        tableStrBuilder.Append($"[{EscapeIdentifier(crTable.Name)}], ");
                        foreach (ISCRField crField in crTable.DataFields)
                        {
                            if (crField.UseCount > 0)
                            {
                                string fieldName = _context.IsFieldWithTablePrefix ?
                                    $"[{EscapeIdentifier(crTable.Name)}].[{EscapeIdentifier(crField.Name)}] as [{EscapeIdentifier(crTable.Alias)}_{EscapeIdentifier(crField.Name)}], " :
                                    $"[{EscapeIdentifier(crField.Name)}], ";
                                fieldStrBuilder.Append(fieldName);
                            }
                        }
                    }
                }

                if (fieldStrBuilder.Length <= 0 || tableStrBuilder.Length <= 0)
                {
                    _context.AddWarningWhenImportDataSource(null);
                    return;
                }

                // Remove ", "
                fieldStrBuilder.Remove(fieldStrBuilder.Length - 2, 2);
                tableStrBuilder.Remove(tableStrBuilder.Length - 2, 2);
                // DataSources[0] must already exist, and ImportConnectionInfo also writes to it.
                flexReport.DataSources[0].RecordSource = $"select {fieldStrBuilder}\r\nfrom {tableStrBuilder}{orderbyStr}";
                return;
            }

            // Each dictionary represents a list of linked tables(as a key and name as a value).
            List<Dictionary<string, StringBuilder>> linkedTableLists = new List<Dictionary<string, StringBuilder>>();
            for (int i = 0; i < crDatabase.TableLinks.Count; i++)
            {
                ISCRTableLink crTableLink = crDatabase.TableLinks[i];
                // Links need the same non-zero number of source and target fields, because
                // GenerateLinkTable pairs them by index.
                if (crTableLink.TargetFieldNames.Count != crTableLink.SourceFieldNames.Count  || crTableLink.TargetFieldNames.Count <= 0)
                {
                    _context.AddWarningWhenImportDataSource(null);
                    return;
                }

                AddLinkFields(tableLinks, crTableLink.SourceTableAlias, crTableLink.SourceFieldNames);
                AddLinkFields(tableLinks, crTableLink.TargetTableAlias, crTableLink.TargetFieldNames);

                string srcTableName = crDatabase.Tables.FindTableByAlias(crTableLink.SourceTableAlias).Name;
                isTableNameSelectUsed[srcTableName] = true;

                string destTableName = crDatabase.Tables.FindTableByAlias(crTableLink.TargetTableAlias).Name;
                isTableNameSelectUsed[destTableName] = true;

                StringBuilder leftTableBuilder = null, rightTableBuilder = null;
                int leftTableGroupIndex = -1, rightTableGroupIndex = -1;

                // Finds, for each end of the link, the group that already holds its table, or
                // leaves the index at -1.
                for (int j = 0; j < linkedTableLists.Count; j++)
                {
                    Dictionary<string, StringBuilder> curTableList = linkedTableLists[j];
                    if (leftTableGroupIndex == -1 && curTableList.TryGetValue(srcTableName, out leftTableBuilder))
                    {
                        leftTableGroupIndex = j;
                    }

                    if (rightTableGroupIndex == -1 && curTableList.TryGetValue(destTableName, out rightTableBuilder))
                    {
                        rightTableGroupIndex = j;
                    }
                }

                // The left table is already joined and the right one is new, so the join is
                // appended to the left group's builder. For example, "([Orders] inner join
                // [Customers] on ...)" grows to "(([Orders] inner join [Customers] on ...) inner
                // join [Products] on ...)".
                if (leftTableBuilder != null && rightTableBuilder == null)
                {
                    // Add the right table to the existing linked table list which containes the left table.
                    if (!GenerateLinkTable(leftTableBuilder, new StringBuilder($"[{EscapeIdentifier(destTableName)}]"), crTableLink, crDatabase))
                    {
                        return;
                    }
                    linkedTableLists[leftTableGroupIndex].Add(destTableName, leftTableBuilder);
                }
                else if (leftTableBuilder == null && rightTableBuilder != null)
                {
                    // Add the left table to the existing linked table list which containes the right table.
                    // The join is built in a new builder, then becomes the text of the list's shared builder.
                    StringBuilder joinBuilder = new StringBuilder($"[{EscapeIdentifier(srcTableName)}]");
                    if (!GenerateLinkTable(joinBuilder, rightTableBuilder, crTableLink, crDatabase))
                    {
                        return;
                    }
                    // The shared builder is cleared and refilled rather than replaced, so every
                    // dictionary entry already pointing at it sees the new join.
                    rightTableBuilder.Clear().Append(joinBuilder);
                    linkedTableLists[rightTableGroupIndex].Add(srcTableName, rightTableBuilder);
                }
                else if (leftTableBuilder == null)
                {
                    // Create a new linked table list.
                    StringBuilder tableBuilder = new StringBuilder($"[{EscapeIdentifier(srcTableName)}]");
                    if (!GenerateLinkTable(tableBuilder, new StringBuilder($"[{EscapeIdentifier(destTableName)}]"), crTableLink, crDatabase))
                    {
                        return;
                    }
                    // Both tables point at the one builder, starting a new group.
                    var curTableList = new Dictionary<string, StringBuilder> { { srcTableName, tableBuilder }, { destTableName, tableBuilder } };
                    linkedTableLists.Add(curTableList);
                }
                else if (!ReferenceEquals(leftTableBuilder, rightTableBuilder))
                {
                    // Merge two linked table lists.
                    if (!GenerateLinkTable(leftTableBuilder, rightTableBuilder, crTableLink, crDatabase))
                    {
                        return;
                    }

                    // The right list's tables join the left list, under the left list's builder.
                    foreach (string tableName in linkedTableLists[rightTableGroupIndex].Keys)
                    {
                        linkedTableLists[leftTableGroupIndex][tableName] = leftTableBuilder;
                    }

                    linkedTableLists.RemoveAt(rightTableGroupIndex);
                }
                else
                {
                    // They are from same tables list. Warn users that he has to manully configure the datasource.
                    _context.AddWarningWhenImportDataSource(null);
                    return;
                }
            }

            // Exactly one connected group must remain. Two separate chains of links cannot be
            // expressed as one join here.
            if (linkedTableLists.Count != 1 || linkedTableLists[0].Count == 0)
            {
                _context.AddWarningWhenImportDataSource(null);
                return;
            }

            // Columns come from every table and are always aliased as Alias_Field. A field is
            // included when the report uses it or when it appears in a link.
            foreach (ISCRTable crTable in crDatabase.Tables)
            {
                List<string> crTableLinkFields;
                tableLinks.TryGetValue(crTable.Alias, out crTableLinkFields);
                foreach (ISCRField crField in crTable.DataFields)
                {
                    if (crField.UseCount > 0 || (crTableLinkFields != null && crTableLinkFields.Contains(crField.Name)))
                    {
                        fieldStrBuilder.Append($"[{EscapeIdentifier(crTable.Name)}].[{EscapeIdentifier(crField.Name)}] as [{EscapeIdentifier(crTable.Alias)}_{EscapeIdentifier(crField.Name)}], ");
                    }
                }
            }

            if (fieldStrBuilder.Length <= 0)
            {
                _context.AddWarningWhenImportDataSource(null);
                return;
            }

            // Remove ", "
            fieldStrBuilder.Remove(fieldStrBuilder.Length - 2, 2);

            // Any value works, because every entry of the single remaining group holds the same
            // builder.
            tableStrBuilder = linkedTableLists[0].Values.FirstOrDefault();
            if (tableStrBuilder == null || tableStrBuilder.Length <= 0)
            {
                _context.AddWarningWhenImportDataSource(null);
                return;
            }

            // Strips the outer parentheses that the last GenerateLinkTable call added, so "(A
            // inner join B on ...)" becomes "A inner join B on ...".
            tableStrBuilder.Remove(0, 1);
            tableStrBuilder.Remove(tableStrBuilder.Length - 1, 1);

            var remainTableBuilder = new StringBuilder();
            foreach (var tableName in isTableNameSelectUsed.Keys)
            {
                if (!isTableNameSelectUsed[tableName])
                {
                    remainTableBuilder.Append($"[{EscapeIdentifier(tableName)}], ");
                }
            }
            if (remainTableBuilder.Length > 0)
            {
                tableStrBuilder.Append(", ");
                tableStrBuilder.Append(remainTableBuilder.Remove(remainTableBuilder.Length - 2, 2));
            }

            flexReport.DataSources[0].RecordSource = $"select {fieldStrBuilder}\r\nfrom {tableStrBuilder}{orderbyStr}";
        }

        /// <summary>
        /// Doubles each closing bracket so a name can sit inside [ ]. For example, a]b becomes
        /// a]]b, written as [a]]b]. A null name returns null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Appends the link's field names to the list for that alias, creating the list on first
        /// use. Repeated names are kept.
        /// </summary>
        private void AddLinkFields(Dictionary<string, List<string>> tableLinks, string tableAlias, ISCRStrings fieldNames)
        {
            List<string> linkedFields;
            if(!tableLinks.TryGetValue(tableAlias, out linkedFields))
            {
                linkedFields = new List<string>();
                tableLinks.Add(tableAlias, linkedFields);
            }
            linkedFields.AddRange(fieldNames.Cast<string>());
        }

        /// <summary>
        /// Two connections are equal when server and database names match, ignoring case. Missing
        /// attributes read as "", so two connections without them compare equal.
        /// </summary>
        private bool IsConnectionsEqual(ISCRConnectionInfo crConnection1, ISCRConnectionInfo crConnection2)
        {
            return String.Equals(GetServerName(crConnection1), GetServerName(crConnection2), StringComparison.OrdinalIgnoreCase) &&
                String.Equals(GetDatabaseName(crConnection1), GetDatabaseName(crConnection2), StringComparison.OrdinalIgnoreCase);
        }

        private static string GetServerName(ISCRConnectionInfo crConnection)
        {
            if (crConnection.Kind != CrConnectionInfoKindEnum.crConnectionInfoKindCRQE)
            {
                return GetAttribute(crConnection.Attributes, ConninfoServerName);
            }
            else
            {
                return GetAttribute(crConnection.Attributes, QeServerDescription);
            }
        }
        private static string GetDatabaseName(ISCRConnectionInfo crConnection)
        {
            if (crConnection.Kind != CrConnectionInfoKindEnum.crConnectionInfoKindCRQE)
            {
                return GetAttribute(crConnection.Attributes, ConninfoDatabaseName);
            }
            else
            {
                return GetAttribute(crConnection.Attributes, QeDatabaseName);
            }
        }

        /// <summary>
        /// Never returns null: an absent key or a null value gives "".
        /// </summary>
        private static string GetAttribute(ISCRPropertyBag attrs, string name)
        {
            if (!attrs.Contains(name))
                return "";

            object attrValue = attrs[name];
            return (attrValue != null) ? attrValue.ToString() : "";
        }

        /// <summary>
        /// A server name containing "xtreme" in any case is replaced by Utils.XtremeSamplePath
        /// before the .mdb check, so the replacement decides the provider. An .mdb path uses Jet
        /// and ignores the database name. Otherwise a server and database build a SQLOLEDB string
        /// with user and password if a user name is set, or with integrated security. Anything else
        /// only adds a warning.
        /// </summary>
        private void ImportConnectionInfo(CrystalDecisions.ReportAppServer.DataDefModel.ISCRConnectionInfo crConnection, C1FlexReport flexReport)
        {
            string serverName = GetServerName(crConnection);
            if (serverName.ToLower().Contains("xtreme"))
                serverName = Utils.XtremeSamplePath;

            if (serverName.ToLower().EndsWith(@".mdb"))
            {
                DataSource dataSource = flexReport.DataSources[0];
                dataSource.DataProvider = DataProvider.Jet;
                dataSource.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + serverName;
                return;
            }

            string databaseName = GetDatabaseName(crConnection);

            if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(databaseName))
            {
                string connectionStr = $"Provider=SQLOLEDB.1;Data Source={serverName};Initial Catalog={databaseName};";
                if (!string.IsNullOrEmpty(crConnection.UserName))
                {
                    connectionStr += $"Persist Security Info=True;User ID={crConnection.UserName};";
                    if (!string.IsNullOrEmpty(crConnection.Password))
                    {
                        connectionStr += $"Password={crConnection.Password};";
                    }
                }
                else
                {
                    connectionStr += "Integrated Security=SSPI;";
                }

                DataSource dataSource = flexReport.DataSources[0];
                dataSource.ConnectionString = connectionStr;
                dataSource.DataProvider = DataProvider.OleDb;
            }
            else
            {
                _context.AddWarningWhenImportDataSource($"Report uses unsupported data source.\r\nServer=[{serverName}]\r\nDatabaseName=[{databaseName}]");
            }
        }

        /// <summary>
        /// Only sorts on database fields enter the ORDER BY, and descending ones get " desc". For
        /// example, ascending Name then descending Amount gives "\r\norder by [Customer].[Name],
        /// [Orders].[Amount] desc". Without any database-field sort it returns "".
        /// </summary>
        private string GenerateOrderBy(ISCRSorts crSortFields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < crSortFields.Count; i++)
            {
                var sortField = crSortFields[i];
                var crSortField = sortField.SortField;
                if (crSortField.Kind == CrFieldKindEnum.crFieldKindDBField)
                {
                    string fieldName = GetOrderByFieldName(crSortField);
                    sb.Append(sortField.Direction == CrSortDirectionEnum.crSortDirectionDescendingOrder ? $"{fieldName} desc, " : $"{fieldName}, ");
                }
            }

            if (sb.Length > 0)
            {
                // Remove ", "
                sb.Insert(0, "\r\norder by ");
                // The prefix was inserted at the start, so trimming the last two characters still
                // removes only the trailing separator.
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Splits the field's user-default-locale text on dots. Text such as Orders.Amount becomes
        /// "[Orders].[Amount]", with Orders first translated through _tableAlias when it is a known
        /// alias. Any other piece count returns the field's Name unbracketed.
        /// </summary>
        private string GetOrderByFieldName(ISCRField crSortField)
        {
            string[] tableAndField = crSortField[CeLocale.ceLocaleUserDefault].Split('.');
            //The tableAndField should be in the form of "[Table.Field]". So Length should be 2, otherwise just assign instead
            if (tableAndField.Length != 2)
                return crSortField.Name;
            else
            {
                var tableName = tableAndField[0];

                var fieldName = tableAndField[1];

                string realTableName;
                if (!_tableAlias.TryGetValue(tableName, out realTableName))
                {
                    realTableName = tableName;
                }
                return string.Format("[{0}].[{1}]", EscapeIdentifier(realTableName), EscapeIdentifier(fieldName));
            }
        }

        /// <summary>
        /// Appends a join keyword, the right builder's text, " on " and the source-to-target field
        /// equalities to leftBuilder. It then wraps all of leftBuilder in parentheses, so repeated
        /// joins nest. Equal, outer and advanced joins all become inner join. Any unlisted join
        /// type adds a warning and returns false, which makes ImportDataSource stop.
        /// </summary>
        private bool GenerateLinkTable(StringBuilder leftBuilder, StringBuilder rightBuilder, ISCRTableLink crTableLink, ISCRDatabase crDatabase)
        {
            switch (crTableLink.JoinType)
            {
                case CrTableJoinTypeEnum.crTableJoinTypeEqualJoin:
                case CrTableJoinTypeEnum.crTableJoinTypeOuterJoin:
                case CrTableJoinTypeEnum.crTableJoinTypeAdvance:
                    {
                        leftBuilder.Append(" inner join ");
                        break;
                    }
                case CrTableJoinTypeEnum.crTableJoinTypeLeftOuterJoin:
                    {
                        leftBuilder.Append(" left outer join ");
                        break;
                    }
                case CrTableJoinTypeEnum.crTableJoinTypeRightOuterJoin:
                    {
                        leftBuilder.Append(" right outer join ");
                        break;
                    }
                default:
                    {
                        _context.AddWarningWhenImportDataSource(null);
                        return false;
                    }
            }

            leftBuilder.Append(rightBuilder);
            leftBuilder.Append(" on ");

            // Both tables are found by the link's aliases, and their real names are used in the ON
            // condition.
            ISCRTable targetTable = crDatabase.Tables.FindTableByAlias(crTableLink.TargetTableAlias);
            ISCRTable srcTable = crDatabase.Tables.FindTableByAlias(crTableLink.SourceTableAlias);

            leftBuilder.Append($"[{EscapeIdentifier(srcTable.Name)}].[{EscapeIdentifier(crTableLink.SourceFieldNames[0])}] = [{EscapeIdentifier(targetTable.Name)}].[{EscapeIdentifier(crTableLink.TargetFieldNames[0])}]");
            for (int i = 1; i < crTableLink.TargetFieldNames.Count; i++)
            {
                leftBuilder.Append($"and [{EscapeIdentifier(srcTable.Name)}].[{EscapeIdentifier(crTableLink.SourceFieldNames[i])}] = [{EscapeIdentifier(targetTable.Name)}].[{EscapeIdentifier(crTableLink.TargetFieldNames[i])}]");
            }

            leftBuilder.Insert(0, '(');
            leftBuilder.Append(")");
            return true;
        }
    }
}
