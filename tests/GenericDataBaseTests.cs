/*
 * Tests GenericDataBase, the provider-neutral helper, through Run, which sends every statement as
 * text SQL. The constructor registers the SQLite factory under ConnectionDB.ProviderName before
 * each test, because parameters and commands come from that factory. The tests cover the concrete
 * types and the command setup, the result of each TypeCommand, and the error path. The last test
 * changes the static connection string, which is one reason the assembly does not run tests in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Xunit;

namespace GARRAVEX.DataHelper.Tests
{
    public class GenericDataBaseTests
    {
        /// <summary>
        /// Registers the provider under the providerName of ConnectionStringPRD, as a caller does.
        /// </summary>
        public GenericDataBaseTests()
        {
            // Registering the same name again for each test instance is harmless here, and it
            // makes each test work whichever one runs first.
            DbProviderFactories.RegisterFactory(ConnectionDB.ProviderName, SqliteFactory.Instance);
        }

        private static object Run(string sql, List<DbParameter> pars, TypeCommand typeCmd)
        {
            return GenericDataBase.ExecuteCommand(sql, CommandType.Text, pars, typeCmd);
        }

        [Fact]
        public void CreaterParameter_and_CreateCommand_use_the_configured_provider()
        {
            DbParameter par = GenericDataBase.CreaterParameter("nome", DbType.String, "Ana");
            DbCommand cmd = GenericDataBase.CreateCommand("SELECT :nome", CommandType.Text, new List<DbParameter> { par });

            // Both objects are SQLite types, which shows they come from the registered factory and
            // not from a fixed provider.
            Assert.IsType<SqliteParameter>(par);
            Assert.Equal(("nome", DbType.String, (object)"Ana"), (par.ParameterName, par.DbType, par.Value));
            Assert.IsType<SqliteCommand>(cmd);
            Assert.Equal(ConnectionDB.ConnectionString, cmd.Connection.ConnectionString);
            Assert.Equal(ConnectionState.Closed, cmd.Connection.State);
            // The very parameter object passed in is the one attached, not a copy.
            Assert.Same(par, Assert.Single(cmd.Parameters));
        }

        [Fact]
        public void ExecuteCommand_gives_each_TypeCommand_its_result()
        {
            Run("DROP TABLE IF EXISTS pessoa", null, TypeCommand.ExecuteNonQuery);
            Run("CREATE TABLE pessoa (id INTEGER, nome TEXT)", null, TypeCommand.ExecuteNonQuery);
            List<DbParameter> pars = new List<DbParameter>
            {
                GenericDataBase.CreaterParameter("id1", DbType.Int32, 1),
                GenericDataBase.CreaterParameter("nome1", DbType.String, "Ana")
            };
            // Only one row is inserted, so ExecuteNonQuery returns 1.
            Assert.Equal(1, Run("INSERT INTO pessoa VALUES (:id1, :nome1)", pars, TypeCommand.ExecuteNonQuery));

            // ExecuteScalar returns the first column of the first row, and SQLite gives COUNT(*)
            // as a long.
            Assert.Equal(1L, Run("SELECT COUNT(*) FROM pessoa", null, TypeCommand.ExecuteScalar));

            // ExecuteDataTable returns an object, so the result must be cast; a DataTable holds
            // every row without an open reader.
            DataTable table = (DataTable)Run("SELECT id, nome FROM pessoa ORDER BY id", null, TypeCommand.ExecuteDataTable);
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("Ana", table.Rows[0]["nome"]);

            using (DbDataReader reader = (DbDataReader)Run("SELECT nome FROM pessoa ORDER BY id", null, TypeCommand.ExecuteReader))
            {
                Assert.True(reader.Read());
                Assert.Equal("Ana", reader.GetString(0));
            }
        }

        [Fact]
        public void ExecuteCommand_turns_a_failure_into_its_own_error_and_leaves_no_connection_open()
        {
            // A shared in-memory database lasts only while a connection to it is open.
            ConnectionDB.connectionString = "Data Source=aberta;Mode=Memory;Cache=Shared;Pooling=False";
            ((DbDataReader)Run("CREATE TABLE t (x INTEGER)", null, TypeCommand.ExecuteReader)).Close();
            // The first statement of the batch is valid and the second is misspelt, so the failure
            // comes partway through and surfaces as a plain Exception.
            Exception ex = Assert.Throws<Exception>(() => Run("CREATE TABLE u (x INTEGER); SELEC nada", null, TypeCommand.ExecuteReader));
            // A result of 0 shows that every connection opened so far was closed, because the
            // in-memory database and its table t disappeared with the last one.
            object tables = Run("SELECT COUNT(*) FROM sqlite_master", null, TypeCommand.ExecuteScalar);
            // This runs before the assertions, so a failed check still leaves the next tests on
            // tests.db.
            ConnectionDB.connectionString = "Data Source=tests.db";
            Assert.Equal("Erro ao executar Execute Comando", ex.Message);
            Assert.Equal(0L, tables);
        }
    }
}
