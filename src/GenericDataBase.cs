/*
 * Runs a command through the ADO.NET provider factory named in ConnectionDB, so the same calls
 * work with whichever provider the configuration lists. CreateCommand builds a new connection and
 * command for each call, and CreaterParameter builds matching parameters from the same factory.
 * ExecuteCommand ties these together: it opens the connection, runs the command in the mode
 * TypeCommand picks, and closes the connection or hands it to the returned reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace GARRAVEX.DataHelper
{
    public class GenericDataBase
    {
        /// <summary>
        /// The connection is created but not opened, and it is reachable only through
        /// cmd.Connection. A null list adds no parameters.
        /// </summary>
        public static DbCommand CreateCommand(string cmdText,CommandType cmmType,List<DbParameter>listParameter)
        {
            DbProviderFactory dataFactory = DbProviderFactories.GetFactory(ConnectionDB.ProviderName);
            DbConnection cnn = dataFactory.CreateConnection();
            cnn.ConnectionString = ConnectionDB.ConnectionString;
            DbCommand cmd = cnn.CreateCommand();
            cmd.CommandText = cmdText;
            cmd.CommandType = cmmType;
            if(listParameter!= null)
            foreach (DbParameter par in listParameter)
            {
                cmd.Parameters.Add(par);
            }
            return cmd;            
        }

        public static DbParameter CreaterParameter(string nameParameter,DbType typeParameter, object valueParameter)
        {
            DbProviderFactory dataFactory = DbProviderFactories.GetFactory(ConnectionDB.ProviderName);
            // The base DbProviderFactory.CreateParameter returns null, and in that case null is
            // returned unchanged.
            DbParameter param = dataFactory.CreateParameter();
            if (param != null)
            {
                param.ParameterName = nameParameter;
                param.DbType = typeParameter;
                param.Value = valueParameter;
            }
            return param;
        }

        /// <summary>
        /// Returns an int of affected rows, a DbDataReader, the first column of the first row, or a
        /// filled DataTable, according to typeCmd. A value outside the four enum members leaves the
        /// result null.
        /// </summary>
        public static object ExecuteCommand(string cmdText, CommandType cmdType, List<DbParameter> listParameter,TypeCommand typeCmd)
        {
            DbCommand cmd = CreateCommand(cmdText, cmdType, listParameter);           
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
                        // With CloseConnection, the caller must close this reader to release the
                        // connection.
                        resultado = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        break;
                    case TypeCommand.ExecuteScalar:
                        resultado = cmd.ExecuteScalar();
                        break;
                    case TypeCommand.ExecuteDataTable:
                        DataTable dataTable = new DataTable();                        
                        // This reader is read to the end before the finally block closes the
                        // connection, so the DataTable stays usable afterward.
                        DbDataReader leitor = cmd.ExecuteReader();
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
                // A returned reader still needs its connection open, so it is left open for
                // ExecuteReader; closing that reader closes the connection.
                if (typeCmd != TypeCommand.ExecuteReader || resultado == null)
                {
                    // Close runs only on an opened connection, and Dispose still runs when Open
                    // threw.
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
