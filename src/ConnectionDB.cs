/*
 * Reads the provider name and connection string of the "ConnectionStringPRD" entry from
 * application configuration once, in the static constructor, and exposes them through static
 * properties that both command helpers read.
 */
using System;
using System.Configuration;

namespace GARRAVEX.DataHelper
{
    public class ConnectionDB
    {
        static ConnectionDB()
        {
            try
            {
                connectionString = ConfigurationManager.ConnectionStrings["ConnectionStringPRD"].ConnectionString;
                providerName = ConfigurationManager.ConnectionStrings["ConnectionStringPRD"].ProviderName;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao acessar connection String, {0} ",ex);
            }
            
        }

        /// <summary>
        /// The public setters can replace either value later, and the read-only properties then
        /// return the new value.
        /// </summary>
        public static string connectionString
        {
            get;
            set;
        }

        public static string providerName
        {
            get;
            set;
        }

        public static string ConnectionString
        {
            get { return connectionString; }
            
        }

        public static string ProviderName
        {
            get { return providerName; }
            
        }
    }
}
