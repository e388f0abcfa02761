/*
 * Checks that ConnectionDB starts with the test settings and that assigning its writable fields
 * changes the connection string a new command gets. Test parallelization is turned off for the
 * assembly because these tests change that shared static state.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARRAVEX.DataHelper.Tests
{
    public class ConnectionDBTests
    {
        [Fact]
        public void Settings_come_from_ConnectionStringPRD_and_what_code_sets_reaches_commands()
        {
            Assert.Equal("Data Source=tests.db", ConnectionDB.ConnectionString);
            Assert.Equal("Microsoft.Data.Sqlite", ConnectionDB.ProviderName);

            // The changed provider name must already be registered, or building the command could
            // not resolve a factory for it.
            DbProviderFactories.RegisterFactory("Other.Sqlite", SqliteFactory.Instance);
            ConnectionDB.connectionString = "Data Source=other.db";
            ConnectionDB.providerName = "Other.Sqlite";
            try
            {
                DbCommand cmd = GenericDataBase.CreateCommand("SELECT 1", CommandType.Text, null);
                Assert.Equal("Data Source=other.db", cmd.Connection.ConnectionString);
            }
            finally
            {
                // Restoring both values in finally keeps the rest of the tests on tests.db even if
                // the assertion above fails.
                ConnectionDB.connectionString = "Data Source=tests.db";
                ConnectionDB.providerName = "Microsoft.Data.Sqlite";
            }
        }
    }
}
