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

            Assert.IsType<SqliteParameter>(par);
            Assert.Equal(("nome", DbType.String, (object)"Ana"), (par.ParameterName, par.DbType, par.Value));
            Assert.IsType<SqliteCommand>(cmd);
            Assert.Equal(ConnectionDB.ConnectionString, cmd.Connection.ConnectionString);
            Assert.Equal(ConnectionState.Closed, cmd.Connection.State);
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
                GenericDataBase.CreaterParameter("nome1", DbType.String, "Ana"),
                GenericDataBase.CreaterParameter("id2", DbType.Int32, 2),
                GenericDataBase.CreaterParameter("nome2", DbType.String, "Rui")
            };
            Assert.Equal(2, Run("INSERT INTO pessoa VALUES (:id1, :nome1), (:id2, :nome2)", pars, TypeCommand.ExecuteNonQuery));

            Assert.Equal(2L, Run("SELECT COUNT(*) FROM pessoa", null, TypeCommand.ExecuteScalar));

            DataTable table = (DataTable)Run("SELECT id, nome FROM pessoa ORDER BY id", null, TypeCommand.ExecuteDataTable);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Rui", table.Rows[1]["nome"]);

            using (DbDataReader reader = (DbDataReader)Run("SELECT nome FROM pessoa ORDER BY id", null, TypeCommand.ExecuteReader))
            {
                Assert.True(reader.Read());
                Assert.Equal("Ana", reader.GetString(0));
            }
        }

        [Fact]
        public void ExecuteCommand_turns_a_failure_into_its_own_error()
        {
            Exception ex = Assert.Throws<Exception>(() => Run("SELEC nada", null, TypeCommand.ExecuteScalar));
            Assert.Equal("Erro ao executar Execute Comando", ex.Message);
        }
    }
}
