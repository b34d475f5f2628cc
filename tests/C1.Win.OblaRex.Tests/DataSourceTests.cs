/*
 * Tests the data source import: the connection string built from each table's connection info, and
 * the SQL record source built from the tables, their links and the database sorts. ImportTables
 * wraps table XML from ReportFiles.Table and optional TableLink XML from Link into a report and
 * imports it. The cases cover SQL Server with and without credentials, a CRQE property bag, an
 * Access file, the sample database, and an unsupported server. Later tests trace how links turn
 * into nested joins and which inputs leave RecordSource null with a warning instead.
 */
using System.Linq;
using C1.Win.FlexReport;
using Xunit;
using static C1.Win.OblaRex.Tests.ReportFiles;

namespace C1.Win.OblaRex.Tests
{
    public class DataSourceTests
    {
        /// <summary>
        /// Builds a TableLink with exactly one source and one target field name. The default equal
        /// join is expected to be written as an inner join.
        /// </summary>
        private static string Link(string source, string target, string sourceField, string targetField, string joinType = "crTableJoinTypeEqualJoin")
        {
            return "<TableLink SourceTableAlias='" + source + "' TargetTableAlias='" + target + "' JoinType='" + joinType + "'>" +
                "<TableLink.SourceFieldNames><Strings><x:String>" + sourceField + "</x:String></Strings></TableLink.SourceFieldNames>" +
                "<TableLink.TargetFieldNames><Strings><x:String>" + targetField + "</x:String></Strings></TableLink.TargetFieldNames></TableLink>";
        }

        /// <summary>
        /// The TableLinks element is left out entirely when no links are given.
        /// </summary>
        private static CrystalFilter ImportTables(string tables, string links = "", string dataDefinition = "")
        {
            return Import(Write(dataDefinition: dataDefinition,
                database: "<Database.Tables>" + tables + "</Database.Tables>" + (links == "" ? "" : "<Database.TableLinks>" + links + "</Database.TableLinks>")));
        }

        [Fact]
        public void TheConnectionStringFollowsTheServerAndSecurity()
        {
            // A user name and password switch the string from Integrated Security=SSPI to Persist
            // Security Info with User ID and Password.
            DataSource withUser = ImportTables(Table("Customer", "SALESDB", "Sales", "Name").Replace("<ConnectionInfo>", "<ConnectionInfo UserName='sa' Password='pw'>")).Reports[0].DataSources[0];
            Assert.Equal("Provider=SQLOLEDB.1;Data Source=SALESDB;Initial Catalog=Sales;Persist Security Info=True;User ID=sa;Password=pw;", withUser.ConnectionString);
            Assert.Equal(DataProvider.OleDb, withUser.DataProvider);

            Assert.Equal("Provider=SQLOLEDB.1;Data Source=SALESDB;Initial Catalog=Sales;Integrated Security=SSPI;",
                ImportTables(Table("Customer", "SALESDB", "Sales", "Name")).Reports[0].DataSources[0].ConnectionString);

            // For a CRQE connection with empty server and database, server and catalog are read
            // from the QE_ServerDescription and QE_DatabaseName entries of the property bag.
            string qe = Table("Customer", "", "", "Name").Replace("<ConnectionInfo>", "<ConnectionInfo Kind='crConnectionInfoKindCRQE'>")
                .Replace("</PropertyBag>", "<x:String x:Key='QE_ServerDescription'>QESERVER</x:String><x:String x:Key='QE_DatabaseName'>Orders</x:String></PropertyBag>");
            Assert.Equal("Provider=SQLOLEDB.1;Data Source=QESERVER;Initial Catalog=Orders;Integrated Security=SSPI;",
                ImportTables(qe).Reports[0].DataSources[0].ConnectionString);

            // A server that is an .MDB file path selects the Jet provider with that file as the
            // data source.
            DataSource access = ImportTables(Table("Customer", @"C:\data\Orders.MDB", "", "Name")).Reports[0].DataSources[0];
            Assert.Equal(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\data\Orders.MDB", access.ConnectionString);
            Assert.Equal(DataProvider.Jet, access.DataProvider);

            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Utils.XtremeSamplePath,
                ImportTables(Table("Customer", "Xtreme Sample Database", "", "Name")).Reports[0].DataSources[0].ConnectionString);

            // A server with an empty database name is not supported: the connection string stays
            // null and one message reports server and database.
            var unsupported = ImportTables(Table("Customer", "SALESDB", "", "Name"));
            Assert.Null(unsupported.Reports[0].DataSources[0].ConnectionString);
            Assert.Equal("Report uses unsupported data source.\r\nServer=[SALESDB]\r\nDatabaseName=[]", unsupported.Messages.Single().Text);
        }

        [Fact]
        public void WithoutLinksTheRecordSourceSelectsTheUsedFieldsOrderedByTheDatabaseSorts()
        {
            // Fax is added without a UseCount and is expected to be missing from the select list,
            // while the listed fields are selected.
            string table = Table("Customer", "SALESDB", "Sales", "Name", "Country").Replace("<DBField Name='Country' TableAlias='Customer' UseCount='1' />",
                "<DBField Name='Country' TableAlias='Customer' UseCount='1' /><DBField Name='Fax' TableAlias='Customer' />");
            var filter = ImportTables(table, dataDefinition: "<DataDefinition.Sorts>" +
                "<Sort Direction='crSortDirectionDescendingOrder'><Sort.SortField><DBField Name='Country' TableAlias='Customer' /></Sort.SortField></Sort>" +
                "<Sort><Sort.SortField><FormulaField Name='Score' /></Sort.SortField></Sort>" +
                "<Sort><Sort.SortField><DBField Name='Name' TableAlias='Customer' /></Sort.SortField></Sort></DataDefinition.Sorts>");

            // With a single table the columns are not qualified. Database-field sorts become order
            // by terms in sort order, with desc for descending. The formula sort on Score is left
            // out.
            Assert.Equal("select [Name], [Country]\r\nfrom [Customer]\r\norder by [Customer].[Country] desc, [Customer].[Name]", filter.Reports[0].DataSources[0].RecordSource);
            Assert.Empty(filter.Messages);

            // With several unlinked tables, each column is qualified and aliased Table_Field, and
            // the tables are listed with commas.
            Assert.Equal("select [Customer].[Name] as [Customer_Name], [Orders].[Amount] as [Orders_Amount]\r\nfrom [Customer], [Orders]",
                ImportTables(Table("Customer", "SALESDB", "Sales", "Name") + Table("Orders", "SALESDB", "Sales", "Amount")).Reports[0].DataSources[0].RecordSource);
        }

        [Fact]
        public void LinkedTablesBecomeOneChainOfJoinsWithTheUnlinkedTablesAfterIt()
        {
            var filter = ImportTables(
                Table("Notes", "SALESDB", "Sales", "Text") + Table("Customer", "SALESDB", "Sales", "Customer ID") +
                Table("Orders", "SALESDB", "Sales", "Customer ID", "Order ID") + Table("Payments", "SALESDB", "Sales", "Order ID"),
                Link("Customer", "Orders", "Customer ID", "Customer ID") + Link("Payments", "Orders", "Order ID", "Order ID", "crTableJoinTypeLeftOuterJoin"));

            // Customer and Orders are inner-joined first. The left outer link from Payments then
            // puts Payments on the left and the existing join in parentheses on the right. The
            // unlinked Notes table follows after a comma. Select columns keep table order.
            Assert.Equal(
                "select [Notes].[Text] as [Notes_Text], [Customer].[Customer ID] as [Customer_Customer ID], [Orders].[Customer ID] as [Orders_Customer ID], " +
                "[Orders].[Order ID] as [Orders_Order ID], [Payments].[Order ID] as [Payments_Order ID]\r\n" +
                "from [Payments] left outer join ([Customer] inner join [Orders] on [Customer].[Customer ID] = [Orders].[Customer ID]) " +
                "on [Payments].[Order ID] = [Orders].[Order ID], [Notes]",
                filter.Reports[0].DataSources[0].RecordSource);
            Assert.Empty(filter.Messages);
        }

        /// <summary>
        /// A-B and C-E start as two chains. The B-E link joins both parenthesized chains into one,
        /// and the E-F link then extends that merged chain.
        /// </summary>
        [Fact]
        public void TwoChainsJoinedByALinkStayOneChainForTheLinksAfterIt()
        {
            var filter = ImportTables(
                Table("A", "S", "D", "a") + Table("B", "S", "D", "a", "b") + Table("C", "S", "D", "c") + Table("E", "S", "D", "c", "b", "e") + Table("F", "S", "D", "e"),
                Link("A", "B", "a", "a") + Link("C", "E", "c", "c") + Link("B", "E", "b", "b") + Link("E", "F", "e", "e"));

            Assert.Empty(filter.Messages);
            Assert.EndsWith("from (([A] inner join [B] on [A].[a] = [B].[a]) inner join ([C] inner join [E] on [C].[c] = [E].[c]) on [B].[b] = [E].[b]) " +
                "inner join [F] on [E].[e] = [F].[e]", filter.Reports[0].DataSources[0].RecordSource);
        }

        [Fact]
        public void ADataSourceThatCannotBeWrittenGivesAWarningInstead()
        {
            string customer = Table("Customer", "SALESDB", "Sales", "Customer ID"), orders = Table("Orders", "SALESDB", "Sales", "Customer ID");

            // A greater-than join cannot be written, so RecordSource stays null and a single
            // warning is expected.
            var unwritableJoin = ImportTables(customer + orders, Link("Customer", "Orders", "Customer ID", "Customer ID", "crTableJoinTypeGreaterThanJoin"));
            Assert.Null(unwritableJoin.Reports[0].DataSources[0].RecordSource);
            Assert.Contains("could not be imported", unwritableJoin.Messages.Single().Text);

            // Two links that point each table at the other are expected to give no record source
            // and exactly one message.
            var circle = ImportTables(customer + orders, Link("Customer", "Orders", "Customer ID", "Customer ID") + Link("Orders", "Customer", "Customer ID", "Customer ID"));
            Assert.Null(circle.Reports[0].DataSources[0].RecordSource);
            Assert.Single(circle.Messages);

            // Tables on different servers leave RecordSource null, but the connection string is
            // still built from the first table.
            var twoServers = ImportTables(customer + Table("Orders", "OTHERDB", "Sales", "Customer ID"));
            Assert.Null(twoServers.Reports[0].DataSources[0].RecordSource);
            Assert.Equal("Provider=SQLOLEDB.1;Data Source=SALESDB;Initial Catalog=Sales;Integrated Security=SSPI;", twoServers.Reports[0].DataSources[0].ConnectionString);
            Assert.Equal("Report's data source cannot be imported automatically because tables reference different data sources.", twoServers.Messages.Single().Text);
        }
    }
}
