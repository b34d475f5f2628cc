/*
 * Runs CrystalFilter.Import end to end on report files that the ReportFiles helpers write, then
 * checks the FlexReport definitions it produces. The checks cover the report name, page layout,
 * area and section formats, groups with sorts and specified grouping, and parameters. One test
 * reuses a single filter for two failing imports. Each call leaves exactly one message and no
 * reports, so nothing from the earlier call carries over. The Crystal-not-installed test runs the
 * import in a second AppDomain whose base folder lacks ClientDoc.dll. Its input and results pass
 * through that domain's data slots.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using C1.Win.FlexReport;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportNamesTheMainReportFromItsTitleElseFromTheFile()
        {
            // A SummaryInfo title becomes the report name. Without a title, the name is the file
            // name without its extension. A clean import adds no messages.
            string titled = Write(document: "<ReportClientDocument.SummaryInfo><SummaryInfo Title='Sales' /></ReportClientDocument.SummaryInfo>");
            string untitled = Write();

            var filter = Import(titled);
            Assert.Equal("Sales", filter.Reports.Single().ReportName);
            Assert.Empty(filter.Messages);
            Assert.Equal(Path.GetFileNameWithoutExtension(untitled), Import(untitled).Reports.Single().ReportName);
        }

        [Fact]
        public void ImportGivesBadArgumentsForAMissingFileAndGeneralErrorForOneItCannotRead()
        {
            var filter = new CrystalFilter();
            // A path that does not exist gives BadArguments and one Error message.
            Assert.Equal(ImportErrorCode.BadArguments, filter.Import(Path.Combine(Path.GetTempPath(), "no-such-report.rpt")));
            Assert.Equal(ImportMessageType.Error, filter.Messages.Single().Type);

            // A temporary file holding plain text is a file that exists but cannot be read as a
            // report. It gives GeneralError. Messages.Single shows that the message from the first
            // call was not kept.
            string unreadable = Path.GetTempFileName();
            File.WriteAllText(unreadable, "not a report");
            Assert.Equal(ImportErrorCode.GeneralError, filter.Import(unreadable));
            Assert.Equal(ImportMessageType.Error, filter.Messages.Single().Type);
            Assert.Empty(filter.Reports);
        }

        [Fact]
        public void ARASAssemblyThatCannotBeLoadedGivesCrystalNotInstalled()
        {
            // A domain whose folder holds every assembly but ClientDoc, which no name then loads.
            string folder = Path.Combine(Path.GetTempPath(), "oblarex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Copies every dll next to the CrystalFilter assembly, except those whose names end in
            // ClientDoc.dll.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(CrystalFilter).Assembly.Location), "*.dll").Where(file => !file.EndsWith("ClientDoc.dll")))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            // Setting ApplicationBase to the copy folder makes the new domain resolve assemblies
            // from there rather than from the test's own folder.
            AppDomain domain = AppDomain.CreateDomain("WithoutClientDoc", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // The report path is stored in the child domain. ImportAndCheckRAS reads it there
                // and writes "result" and "installed" back for the asserts below.
                domain.SetData("report", Write());
                // The callback is a static method that captures nothing. It gets its input and
                // hands back its results only through the domain's data slots.
                domain.DoCallBack(ImportAndCheckRAS);
                Assert.Equal(ImportErrorCode.CrystalNotInstalled, domain.GetData("result"));
                // Besides the import's error code, IsRASInstalledAndSupported must also report
                // false when ClientDoc cannot load.
                Assert.Equal(false, domain.GetData("installed"));
            }
            finally
            {
                // The domain is unloaded first because it may still have assemblies open from the
                // copied files. Deleting the folder while they are loaded could then fail.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Runs inside the child domain. The import result and the RAS check are both stored as
        /// domain data for the parent to read.
        /// </summary>
        private static void ImportAndCheckRAS()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData("result", new CrystalFilter().Import((string)domain.GetData("report")));
            domain.SetData("installed", Utils.IsRASInstalledAndSupported);
        }

        [Fact]
        public void PageSetupComesFromThePrintOptions()
        {
            // PageContentWidth becomes the layout width, and the four margins are copied number
            // for number. The Crystal orientation and paper size enums are converted as in the
            // Utils paper tests.
            var report = Import(Write(document:
                "<ReportClientDocument.PrintOptions><PrintOptions PageContentWidth='10000' PaperOrientation='crPaperOrientationLandscape' PaperSize='crPaperSizePaperLegal'>" +
                "<PrintOptions.PageMargins><PageMargins Left='100' Top='200' Right='300' Bottom='400' /></PrintOptions.PageMargins></PrintOptions></ReportClientDocument.PrintOptions>")).Reports[0];

            Assert.Equal(10000, report.Layout.Width);
            Assert.Equal(OrientationEnum.Landscape, report.Layout.Orientation);
            Assert.Equal(new[] { 100d, 200, 300, 400 }, new[] { report.Layout.MarginLeft, report.Layout.MarginTop, report.Layout.MarginRight, report.Layout.MarginBottom });
            Assert.Equal(PaperKind.Legal, report.Layout.PaperSize);
        }

        [Fact]
        public void AreasAndSectionsCarryTheirFormats()
        {
            // The report header area asks for a new page before and for keep-together. The page
            // footer area asks for a new page after and hide-for-drill-down. DetailSection2 turns
            // on every section flag at once, so a single subsection covers all the mappings.
            var report = Import(Write(
                Area("ReportHeaderArea", Section("ReportHeaderSection1"), "<Area.Format><AreaFormat EnableNewPageBefore='True' EnableKeepTogether='True' /></Area.Format>") +
                Area("PageFooterArea", Section("PageFooterSection1"), "<Area.Format><AreaFormat EnableNewPageAfter='True' EnableHideForDrillDown='True' /></Area.Format>") +
                Area("DetailArea",
                    Section("DetailSection1", attributes: "Height='240'") +
                    "<Section Name='DetailSection2' Height='480'><Section.Format><SectionFormat EnableSuppress='True' EnableSuppressIfBlank='True' " +
                    "EnableKeepTogether='True' EnablePrintAtBottomOfPage='True' BackgroundColor='255' EnableNewPageBefore='True' EnableNewPageAfter='True' /></Section.Format></Section>"))).Reports[0];

            // The header gets RepeatOnFollowingPages from the area's keep-together. It gets no
            // forced break even though its area asks for a new page before.
            Section header = report.Sections.Header;
            Assert.Equal(SplitBehavior.RepeatOnFollowingPages, header.SplitBehavior);
            Assert.Equal(ForcePageBreakEnum.None, header.ForcePageBreak);
            Assert.True(header.Visible);
            Assert.Equal("ReportHeaderSection1", header.SubSections.Single().Name);
            // Hide-for-drill-down makes the page footer invisible, and new page after becomes a
            // break after.
            Assert.Equal(ForcePageBreakEnum.After, report.Sections.PageFooter.ForcePageBreak);
            Assert.False(report.Sections.PageFooter.Visible);

            // Both detail sections become subsections of one Detail section, in order, with their
            // heights kept. Section 1 has no format flags and gets NoSplit.
            var detail = report.Sections.Detail.SubSections;
            Assert.Equal(new[] { "DetailSection1", "DetailSection2" }, detail.Select(subSection => subSection.Name));
            Assert.Equal(new[] { 240d, 480 }, detail.Select(subSection => subSection.Height));
            Assert.Same(report.Sections.Detail, detail[1].ParentSection);
            Assert.True(detail[0].Visible);
            Assert.Equal(SplitBehavior.NoSplit, detail[0].SplitBehavior);
            // For section 2, suppress hides it, suppress-if-blank gives CanShrink, keep-together
            // gives RepeatOnFollowingPages, and both page breaks give BeforeAndAfter. The colour
            // 255 is expected as red.
            Assert.False(detail[1].Visible);
            Assert.Equal(AutoSizeBehavior.CanShrink, detail[1].AutoHeight);
            Assert.Equal(SplitBehavior.RepeatOnFollowingPages, detail[1].SplitBehavior);
            Assert.True(detail[1].PrintAtPageBottom);
            Assert.Equal(Color.Red.ToArgb(), detail[1].BackColor.ToArgb());
            Assert.Equal(ForcePageBreakEnum.BeforeAndAfter, detail[1].ForcePageBreak);
        }

        /// <summary>
        /// A string-typed Customer.Region field. It serves both as a group condition field and as
        /// the range field of a specified-group filter.
        /// </summary>
        private const string RegionField = "<DBField Name='Region' TableAlias='Customer' Type='crFieldValueTypeStringField' />";

        [Fact]
        public void EachGroupIsImportedWithItsSortAndItsAreas()
        {
            // Two groups each get two header and two footer areas. Each group's first area carries
            // sections, and its second is empty. Only Country has a sort entry, which is
            // descending, and only Country's first header area keeps the group together.
            var report = Import(Write(
                Areas("GroupHeaderAreas",
                    "<Area><Area.Format><GroupAreaFormat EnableKeepGroupTogether='True' /></Area.Format><Area.Sections>" +
                    Section("GroupHeaderSection1", "<FieldObject Name='CountryName' SectionName='GroupHeaderSection1' DataSource='{}{Customer.Country}' />") +
                    "</Area.Sections></Area>", "<Area />") +
                Areas("GroupFooterAreas", "<Area><Area.Sections>" + Section("GroupFooterSection1") + "</Area.Sections></Area>", "<Area />"),
                "<DataDefinition.Groups><Group><Group.ConditionField><DBField Name='Country' TableAlias='Customer' /></Group.ConditionField></Group>" +
                "<Group><Group.ConditionField>" + RegionField + "</Group.ConditionField></Group></DataDefinition.Groups>" +
                "<DataDefinition.Sorts><Sort Direction='crSortDirectionDescendingOrder'><Sort.SortField><DBField Name='Country' TableAlias='Customer' /></Sort.SortField></Sort></DataDefinition.Sorts>")).Reports[0];

            Group country = report.Groups[0], region = report.Groups[1];
            // A group is named after its condition field plus " Group" and groups by the bracketed
            // field. Its sort comes from the Sorts entry with the same field.
            Assert.Equal(new[] { "Country Group", "[Country]", "Descending" }, new[] { country.Name, country.GroupBy, country.Sort.ToString() });
            Assert.Equal(new[] { "Region Group", "[Region]" }, new[] { region.Name, region.GroupBy });
            Assert.Equal(KeepTogetherEnum.KeepWholeGroup, country.KeepTogether);
            // Section types are numbered by group position, so the second group gets GroupHeader2
            // and GroupFooter2. The field object in the first header area becomes a TextField
            // showing "=[Country]".
            Assert.Equal(SectionTypeEnum.GroupHeader2, region.SectionHeader.Type);
            Assert.Equal(SectionTypeEnum.GroupFooter2, region.SectionFooter.Type);
            Assert.Equal("GroupHeaderSection1", country.SectionHeader.SubSections[0].Name);
            Assert.Equal("=[Country]", ((TextField)country.SectionHeader.SubSections[0].Fields.Single()).Text);
            Assert.Equal("GroupFooterSection1", country.SectionFooter.SubSections[0].Name);
        }

        [Fact]
        public void SpecifiedGroupingBecomesGlobalFunctionsThatFieldsOfTheConditionFieldShow()
        {
            // The region group has two named filters. The filter West holds Region one of CA and
            // OR. The filter Other is given only as free formula text.
            var report = Import(Write(
                Area("GroupHeaderAreas", Section("GroupHeaderSection1", "<FieldObject Name='RegionName' SectionName='GroupHeaderSection1' DataSource='{}{Customer.Region}' />")) +
                Areas("GroupFooterAreas", "<Area />"),
                "<DataDefinition.Groups><Group><Group.ConditionField>" + RegionField + "</Group.ConditionField><Group.Options><SpecifiedGroupOptions>" +
                "<SpecifiedGroupOptions.SpecifiedValueFilters><Filter Name='West'><Filter.FilterItems>" +
                "<FieldRangeFilterItem Operation='crSelectionOperationOneOf'><FieldRangeFilterItem.RangeField>" + RegionField + "</FieldRangeFilterItem.RangeField>" +
                "<FieldRangeFilterItem.Values><ConstantValue Value='CA' /><ConstantValue Value='OR' /></FieldRangeFilterItem.Values></FieldRangeFilterItem>" +
                "</Filter.FilterItems></Filter><Filter Name='Other' FreeEditingText='not ({Customer.Region} in [&quot;CA&quot;])' />" +
                "</SpecifiedGroupOptions.SpecifiedValueFilters></SpecifiedGroupOptions></Group.Options></Group></DataDefinition.Groups>",
                "<Database.Tables>" + Table("Customer", "SALESDB", "Sales", "Region") + "</Database.Tables>")).Reports[0];

            // The script is split on both newline styles, with empty lines dropped. The comparison
            // then does not depend on line endings or blank lines.
            string[] script = report.GlobalScripts.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // GroupValue returns the index of the first filter that matches: the one-of filter
            // becomes an "in" list, and the free text is converted as a formula. GroupName maps
            // that index back to the filter's name. Both function names come from the group's
            // header number, GroupHeader1.
            Assert.Equal(new[]
            {
                "Function GroupHeader1_Global_GroupValue()",
                "  If [Region] in ['CA', 'OR'] Then",
                "    GroupHeader1_Global_GroupValue=0",
                "  ElseIf not ([Region] in [\"CA\"]) Then",
                "    GroupHeader1_Global_GroupValue=1",
                "  EndIf",
                "End Function",
                "Function GroupHeader1_Global_GroupName()",
                "  If GroupHeader1_Global_GroupValue()=0 Then",
                "    GroupHeader1_Global_GroupName=\"West\"",
                "  ElseIf GroupHeader1_Global_GroupValue()=1 Then",
                "    GroupHeader1_Global_GroupName=\"Other\"",
                "  EndIf",
                "End Function",
            }, script);
            Group group = report.Groups.Single();
            // Grouping and sorting both use the filter index, and the sort is ascending. Groups
            // therefore follow the filter order rather than the order of their names.
            Assert.Equal(new[] { "GroupHeader1_Global_GroupValue()", "GroupHeader1_Global_GroupValue()" }, new[] { group.GroupBy, group.SortExpression });
            Assert.Equal(SortEnum.Ascending, group.Sort);
            // A field that shows the condition field displays the group name function instead of
            // [Region].
            Assert.Equal("=GroupHeader1_Global_GroupName()", ((TextField)report.Field("RegionName")).Text);
        }

        [Fact]
        public void ParametersKeepTheirTypePromptAndDiscreteDefaultValues()
        {
            // Country has a description, multi-value enabled and three default values; the third
            // has no Value. The other four parameters differ only in type.
            var report = Import(Write(dataDefinition: "<DataDefinition.ParameterFields>" +
                "<ParameterField Name='Country' Description='Which country?' Type='crFieldValueTypeStringField' AllowMultiValue='True'><ParameterField.DefaultValues>" +
                "<ParameterFieldDiscreteValue Value='USA' Description='United States' /><ParameterFieldDiscreteValue Value='Canada' /><ParameterFieldDiscreteValue Description='no value' />" +
                "</ParameterField.DefaultValues></ParameterField>" +
                "<ParameterField Name='Limit' Type='crFieldValueTypeCurrencyField' /><ParameterField Name='Count' Type='crFieldValueTypeInt16uField' />" +
                "<ParameterField Name='From' Type='crFieldValueTypeDateTimeField' /><ParameterField Name='Photo' Type='crFieldValueTypeBlobField' />" +
                "</DataDefinition.ParameterFields>")).Reports[0];

            ReportParameter country = report.Parameters[0];
            Assert.Equal(new[] { "Country", "Which country?" }, new[] { country.Name, country.Prompt });
            Assert.True(country.MultiValue);
            // A value with no description is labelled with its own value. The default with only a
            // description is dropped, so two allowed values remain.
            Assert.Equal(new[] { "USA:United States", "Canada:Canada" }, country.AllowedValuesDefinition.Values.Select(value => value.Value + ":" + value.Label));
            // Currency becomes Float, an unsigned 16-bit integer becomes Integer, and date-time is
            // kept. Blob falls back to String.
            Assert.Equal(new[] { ParameterType.String, ParameterType.Float, ParameterType.Integer, ParameterType.DateTime, ParameterType.String },
                report.Parameters.Select(parameter => parameter.DataType).ToArray());
        }
    }
}
