/*
 * Runs one pass over both data helpers against the database that ConnectionDB points at. It
 * recreates the produto table, inserts two rows with one parameterized statement, then reads them
 * back twice: as a DataTable through GenericDataBase and as a forward-only reader through
 * GenericDataBaseOracle. Both helpers build their connections from ConnectionDB.ConnectionString,
 * so the second read sees the rows the first helper wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Oracle.ManagedDataAccess.Client;

namespace GARRAVEX.DataHelper.Example
{
    /// <summary>
    /// A calling application: registers its provider under the providerName of ConnectionStringPRD,
    /// makes a table, inserts two rows and reads them back through both helpers.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // This must run before any GenericDataBase call, because that helper creates its
            // parameters and commands from the factory registered under this name.
            DbProviderFactories.RegisterFactory(ConnectionDB.ProviderName, SqliteFactory.Instance);
            // Dropping the table first lets the program run again without the CREATE failing on a
            // table left by an earlier run.
            GenericDataBase.ExecuteCommand("DROP TABLE IF EXISTS produto", CommandType.Text, null, TypeCommand.ExecuteNonQuery);
            GenericDataBase.ExecuteCommand("CREATE TABLE produto (id INTEGER, nome TEXT)", CommandType.Text, null, TypeCommand.ExecuteNonQuery);
            List<DbParameter> pars = new List<DbParameter>
            {
                GenericDataBase.CreaterParameter("id1", DbType.Int32, 1),
                GenericDataBase.CreaterParameter("nome1", DbType.String, "Caneta"),
                GenericDataBase.CreaterParameter("id2", DbType.Int32, 2),
                GenericDataBase.CreaterParameter("nome2", DbType.String, "Caderno")
            };
            // Parameter names are matched to the colon-prefixed placeholders, so two rows go in
            // with one call and the printed count is 2.
            object inserted = GenericDataBase.ExecuteCommand("INSERT INTO produto VALUES (:id1, :nome1), (:id2, :nome2)", CommandType.Text, pars, TypeCommand.ExecuteNonQuery);
            Console.WriteLine("Rows inserted: " + inserted);

            DataTable table = (DataTable)GenericDataBase.ExecuteCommand("SELECT id, nome FROM produto ORDER BY id", CommandType.Text, null, TypeCommand.ExecuteDataTable);
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine("GenericDataBase: " + row["id"] + " " + row["nome"]);
            }

            List<OracleParameter> oraclePars = new List<OracleParameter>
            {
                GenericDataBaseOracle.CreateParameterOracle("minimo", OracleDbType.Int32, 1)
            };
            // The reader is disposed at the end of the block, so a maintainer should not return it
            // or keep it past the loop.
            using (DbDataReader reader = (DbDataReader)GenericDataBaseOracle.ExecuterCommandOracle("SELECT id, nome FROM produto WHERE id >= :minimo ORDER BY id", CommandType.Text, oraclePars, TypeCommand.ExecuteReader))
            {
                while (reader.Read())
                {
                    // The id column is INTEGER, which comes back as a 64-bit value, so GetInt64
                    // matches what the tests see for the same kind of column.
                    Console.WriteLine("GenericDataBaseOracle: " + reader.GetInt64(0) + " " + reader.GetString(1));
                }
            }
        }
    }
}
