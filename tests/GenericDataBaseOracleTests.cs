/*
 * Tests GenericDataBaseOracle: how it builds parameters and commands, what each TypeCommand
 * returns, and how it fails. Run wraps every call as text SQL, so each test passes only the
 * statement, the parameters and the kind of result it expects. The error test points ConnectionDB
 * at a shared in-memory database and uses its table count to see whether any connection stayed
 * open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Xunit;

namespace GARRAVEX.DataHelper.Tests
{
    public class GenericDataBaseOracleTests
    {
        private static object Run(string sql, List<OracleParameter> pars, TypeCommand typeCmd)
        {
            return GenericDataBaseOracle.ExecuterCommandOracle(sql, CommandType.Text, pars, typeCmd);
        }

        [Fact]
        public void CreateParameterOracle_makes_RefCursor_Output_and_CreateCommandOracle_adds_parameters()
        {
            // A RefCursor parameter is made as an output whose value is null, so the "ignored"
            // value passed here is dropped.
            OracleParameter cursor = GenericDataBaseOracle.CreateParameterOracle("cur", OracleDbType.RefCursor, "ignored");
            OracleParameter nome = GenericDataBaseOracle.CreateParameterOracle("nome", OracleDbType.Varchar2, "Ana");
            Assert.Equal((ParameterDirection.Output, (object)null), (cursor.Direction, cursor.Value));
            Assert.Equal((OracleDbType.Varchar2, ParameterDirection.Input, (object)"Ana"), (nome.OracleDbType, nome.Direction, nome.Value));

            OracleCommand cmd = GenericDataBaseOracle.CreateCommandOracle("SELECT :nome", CommandType.Text, new List<OracleParameter> { nome });
            // The command is built with a connection to the configured database but not yet
            // opened, so it is still closed when it is returned.
            Assert.Equal(ConnectionDB.ConnectionString, cmd.Connection.ConnectionString);
            Assert.Equal(ConnectionState.Closed, cmd.Connection.State);
            Assert.Same(nome, Assert.Single(cmd.Parameters));
        }

        [Fact]
        public void ExecuterCommandOracle_gives_each_TypeCommand_its_result()
        {
            Run("DROP TABLE IF EXISTS cliente", null, TypeCommand.ExecuteNonQuery);
            Run("CREATE TABLE cliente (id INTEGER, nome TEXT)", null, TypeCommand.ExecuteNonQuery);
            List<OracleParameter> pars = new List<OracleParameter>
            {
                GenericDataBaseOracle.CreateParameterOracle("id", OracleDbType.Int32, 7),
                GenericDataBaseOracle.CreateParameterOracle("nome", OracleDbType.Varchar2, "Eva")
            };
            // ExecuteNonQuery yields the affected row count as an int, here 1 for the single
            // inserted row.
            Assert.Equal(1, Run("INSERT INTO cliente VALUES (:id, :nome)", pars, TypeCommand.ExecuteNonQuery));

            // COUNT(*) comes back from ExecuteScalar as a long, so the expected value must be 1L
            // and not 1.
            Assert.Equal(1L, Run("SELECT COUNT(*) FROM cliente", null, TypeCommand.ExecuteScalar));

            DataTable table = (DataTable)Run("SELECT id, nome FROM cliente", null, TypeCommand.ExecuteDataTable);
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal(7L, table.Rows[0]["id"]);

            using (DbDataReader reader = (DbDataReader)Run("SELECT nome FROM cliente", null, TypeCommand.ExecuteReader))
            {
                Assert.True(reader.Read());
                Assert.Equal("Eva", reader.GetString(0));
            }
        }

        [Fact]
        public void ExecuterCommandOracle_turns_a_failure_into_its_own_error_and_leaves_no_connection_open()
        {
            // Pooling=False means that when the last connection to this shared in-memory database
            // closes, the database is gone.
            ConnectionDB.connectionString = "Data Source=aberta;Mode=Memory;Cache=Shared;Pooling=False";
            ((DbDataReader)Run("CREATE TABLE t (x INTEGER)", null, TypeCommand.ExecuteReader)).Close();
            // The batch starts with a valid CREATE and then fails on a misspelt keyword, and the
            // helper turns the provider's failure into an Exception with its own fixed message.
            Exception ex = Assert.Throws<Exception>(() => Run("CREATE TABLE u (x INTEGER); SELEC nada", null, TypeCommand.ExecuteReader));
            // This count is 0 only if neither the earlier reader nor the failed call left a
            // connection open; otherwise table t would still be there.
            object tables = Run("SELECT COUNT(*) FROM sqlite_master", null, TypeCommand.ExecuteScalar);
            // The connection string is put back before the assertions run, so a failing message or
            // count check still leaves later tests on tests.db.
            ConnectionDB.connectionString = "Data Source=tests.db";
            Assert.Equal("Erro ao executar Execute Comando", ex.Message);
            Assert.Equal(0L, tables);
        }
    }
}
