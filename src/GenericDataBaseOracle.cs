/*
 * Does the same work as the generic helper but uses Oracle managed provider types directly, which
 * lets callers pass OracleDbType values such as RefCursor. CreateCommandOracle builds a new
 * connection from ConnectionDB's connection string only, since the provider name is not read here.
 * CreateParameterOracle builds parameters, and ExecuterCommandOracle opens the connection, runs
 * the command in the mode TypeCommand picks, and closes it afterward.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;

namespace GARRAVEX.DataHelper
{
    public class GenericDataBaseOracle
    {
        public static OracleCommand CreateCommandOracle(string cmdText, CommandType
                    cmmType, List<OracleParameter> listParameter)
        {
            // Cria comando do oracle
            OracleConnection cnn = new OracleConnection(ConnectionDB.ConnectionString);
            // The connection is left unopened, so ExecuterCommandOracle, or any other caller, must
            // open it.
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = cnn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmmType;
            if (listParameter != null)
                foreach (OracleParameter par in listParameter)
                {
                    cmd.Parameters.Add(par);
                }
            return cmd;

        }

        public static OracleParameter CreateParameterOracle(string nameParameter,
                                OracleDbType typeParameter, object valueParameter)
        {
            OracleParameter param = new OracleParameter();

            if (param != null)
            {
                // A RefCursor parameter becomes an output with no value, so a stored procedure can
                // return a result set through it, and valueParameter is ignored. Other types keep
                // the default Input direction.
                if (typeParameter == OracleDbType.RefCursor)
                {
                    param.ParameterName = nameParameter;
                    param.OracleDbType = typeParameter;
                    param.Direction = ParameterDirection.Output;
                }
                else
                {
                    param.ParameterName = nameParameter;
                    param.OracleDbType = typeParameter;
                    param.Value = valueParameter;
                }
            }

            return param;
        }

        /// <summary>
        /// Returns an int of affected rows, an OracleDataReader, the first column of the first row,
        /// or a DataTable. A typeCmd outside the four enum members returns null.
        /// </summary>
        public static object ExecuterCommandOracle(string cmdText, CommandType cmdType, List<OracleParameter> listParameter, TypeCommand typeCmd)
        {
            OracleCommand cmd = CreateCommandOracle(cmdText, cmdType, listParameter);
            object resultado = null;
            try
            {
                cmd.Connection.Open();
                switch (typeCmd)
                {
                    case TypeCommand.ExecuteNonQuery:
                        resultado = cmd.ExecuteNonQuery();
                        break;
                    case TypeCommand.ExecuteReader:
                        // The caller must close this reader, since closing it is what closes the
                        // connection.
                        resultado = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        break;
                    case TypeCommand.ExecuteScalar:
                        resultado = cmd.ExecuteScalar();
                        break;
                    case TypeCommand.ExecuteDataTable:
                        DataTable dataTable = new DataTable();
                        // All rows are loaded before the finally block closes the connection.
                        OracleDataReader leitor = cmd.ExecuteReader();
                        dataTable.Load(leitor);
                        leitor.Close();
                        resultado = dataTable;
                        break;
                }
            }
            catch (Exception)
            {
                throw new Exception("Erro ao executar Execute Comando");
            }
            finally
            {
                // For ExecuteReader the connection stays open for the returned reader; closing
                // that reader closes it.
                if (typeCmd != TypeCommand.ExecuteReader || resultado == null)
                {
                    // Close runs only after a successful Open, but Dispose runs in every
                    // non-reader case.
                    if (cmd.Connection.State == ConnectionState.Open)
                    {
                        cmd.Connection.Close();
                    }
                    cmd.Connection.Dispose();
                }
            }
            return resultado;
        }
    }
}
