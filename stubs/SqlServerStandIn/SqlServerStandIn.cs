// Stand-in for SQL Server, which can't run here: a plain ADO.NET provider that accepts every command,
// keeps the text of each one it ran, and answers non-queries with success, readers with no rows and
// scalars with null. It parses and stores nothing else.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        private static readonly List<string> commandsRun = new List<string>();

        /// <summary>
        /// The text of each command run so far, oldest first.
        /// </summary>
        public static IList<string> CommandsRun
        {
            get
            {
                lock (commandsRun)
                {
                    return commandsRun.ToArray();
                }
            }
        }

        public static void ClearCommandsRun()
        {
            lock (commandsRun)
            {
                commandsRun.Clear();
            }
        }

        internal static void Record(string commandText)
        {
            lock (commandsRun)
            {
                commandsRun.Add(commandText);
            }
        }

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }

    public sealed class StandInConnection : DbConnection
    {
        private ConnectionState state = ConnectionState.Closed;

        public override string ConnectionString { get; set; }
        /// <summary>
        /// This stub always reports an empty Database. SqlConnection, by contrast, reports the
        /// Initial Catalog that its connection string names, or the database it was switched to.
        /// </summary>
        public override string Database { get { return ""; } }
        public override string DataSource { get { return "SqlServerStandIn"; } }
        public override string ServerVersion { get { return "0.0"; } }
        public override ConnectionState State { get { return state; } }

        public override void Open()
        {
            state = ConnectionState.Open;
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        /// <summary>
        /// This stub ignores the name and leaves Database unchanged. SqlConnection.ChangeDatabase
        /// switches the open connection to that database.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException("The SQL Server stand-in has no transactions.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }
    }

    public sealed class StandInCommand : DbCommand
    {
        // The framework's own parameter classes hold the parameters; nothing reads them.
        private readonly DbParameterCollection parameters = new SqlCommand().Parameters;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        public override int ExecuteNonQuery()
        {
            SqlServerStandInFactory.Record(CommandText);
            return 0;
        }

        public override object ExecuteScalar()
        {
            SqlServerStandInFactory.Record(CommandText);
            return null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqlServerStandInFactory.Record(CommandText);
            return new DataTable().CreateDataReader();
        }
    }
}
