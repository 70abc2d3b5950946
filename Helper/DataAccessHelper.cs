using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Helper.Properties;

namespace Helper
{
    /// <summary>
    /// Runs SQL through the ADO.NET provider and connection string in settings. Each call opens its
    /// own connection: to the application's database by default, or to the server alone when
    /// useDatabase is false.
    /// </summary>
    public static class DataAccessHelper
    {
        private static DbConnection OpenConnection(bool useDatabase)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(Settings.Default.DBProviderName);
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = Settings.Default.DBConnectionString;
            if (useDatabase)
                builder["Initial Catalog"] = Settings.Default.DBName;
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = builder.ConnectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Opens a connection, runs the command on it and closes it; failures are thrown.
        /// </summary>
        private static T Run<T>(string commandText, bool useDatabase, IDictionary<string, object> parameters, Func<DbCommand, T> run)
        {
            using (DbConnection connection = OpenConnection(useDatabase))
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = commandText;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        DbParameter dbParameter = command.CreateParameter();
                        dbParameter.ParameterName = parameter.Key;
                        dbParameter.Value = parameter.Value;
                        command.Parameters.Add(dbParameter);
                    }
                }
                return run(command);
            }
        }

        /// <summary>
        /// True when the connection opened and the command ran; false on any failure. An empty
        /// command only opens the connection.
        /// </summary>
        public static bool ExecuteNonQuery(string commandText, bool useDatabase = true)
        {
            try
            {
                return Run(commandText, useDatabase, null, command =>
                {
                    if (!string.IsNullOrWhiteSpace(commandText))
                        command.ExecuteNonQuery();
                    return true;
                });
            }
            catch
            {
                return false;
            }
        }

        public static DataTable ExecuteNonQueryWithResultTable(string commandText, bool useDatabase = true)
        {
            return Run(commandText, useDatabase, null, command =>
            {
                DataTable table = new DataTable();
                using (DbDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            });
        }

        /// <summary>
        /// The first column of the first row as text, or null where there is no row.
        /// </summary>
        public static string ExecuteScalar(string commandText, bool useDatabase = true)
        {
            return Run(commandText, useDatabase, null, command => command.ExecuteScalar()?.ToString());
        }

        /// <summary>
        /// The same on the application's database, with each value passed as a parameter.
        /// </summary>
        public static string ExecuteScalar(string commandText, IDictionary<string, object> parameters)
        {
            return Run(commandText, true, parameters, command => command.ExecuteScalar()?.ToString());
        }

        /// <summary>
        /// The first column of each row.
        /// </summary>
        public static ObservableCollection<string> CopyFromDBtoObservableCollection(string commandText)
        {
            ObservableCollection<string> values = new ObservableCollection<string>();
            foreach (DataRow row in ExecuteNonQueryWithResultTable(commandText).Rows)
            {
                values.Add(row[0].ToString());
            }
            return values;
        }
    }
}
