/*
 * Builds T-SQL script text without running it: a full create script from a database definition, a
 * drop script, and a rebuild script that moves a table to a new column layout. The create path
 * runs through GetScript, which sets the shared static DatabaseName before calling the schema,
 * table and object builders, so each of their leading USE lines names the database being created.
 * When DatabaseName has never been set, it falls back to the DBName setting. GetTablesAlterScript
 * and the parameterless GetDropScript read that setting directly rather than DatabaseName.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Helper.Properties;

namespace Helper
{
    public static class DatabaseScript
    {
        /// <summary>
        /// Backing field for DatabaseName. An empty or whitespace value means the setting is used
        /// instead.
        /// </summary>
        private static string dbName = "";
        private static string CreateScript { get; set; }
        /// <summary>
        /// Fills itself from Settings.Default.DBName on first read while empty. A name set by
        /// GetScript or GetDBCreateScript stays for later calls in the process, even calls that
        /// never set it.
        /// </summary>
        private static string DatabaseName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(dbName))
                {
                    dbName = Settings.Default.DBName;
                }
                return dbName;
            }
            set { dbName = value; }
        }
        private static string DbCreateScript { get; set; }
        private static string SchemasCreateScript { get; set; }
        private static string TablesCreateScript { get; set; }
        private static string ObjectsCreateScript { get; set; }
        private static string DropScript { get; set; }
        /// <summary>
        /// Rebuilds a table: drops old constraints, creates Tmp_&lt;name&gt; with the new columns
        /// and defaults, copies shared columns if rows exist, drops the original, renames Tmp_ back
        /// and re-adds the primary key. The options batch is committed on its own before the
        /// rebuild transaction opens.
        /// </summary>
        internal static string GetTablesAlterScript(TableDefn oldT, TableDefn newT)
        {
            ObservableCollection<ColumnDefn> commonColumns = GetCommonColumns(oldT, newT);
            string strAlterScript = "USE " + Settings.Default.DBName + "\r\nBEGIN TRANSACTION\r\nSET QUOTED_IDENTIFIER ON\r\nSET ARITHABORT ON\r\nSET NUMERIC_ROUNDABORT OFF\r\nSET CONCAT_NULL_YIELDS_NULL ON\r\nSET ANSI_NULLS ON\r\nSET ANSI_PADDING ON\r\nSET ANSI_WARNINGS ON\r\nCOMMIT\r\nBEGIN TRANSACTION\r\n";
            // Old constraints are dropped on the table named by newT, so oldT and newT are
            // expected to name the same table.
            foreach (ConstraintDefn constraint in oldT.ConstraintCollection)
            {
                strAlterScript += "ALTER TABLE " + newT.Schema + "." + newT.NameOfTable + "\r\nDROP CONSTRAINT " + constraint.Name + "\r\n";
            }
            strAlterScript += "CREATE TABLE " + newT.Schema + ".Tmp_" + newT.NameOfTable + "\r\n(\r\n";
            foreach (ColumnDefn column in newT.ColumnCollection)
            {
                // The primary key column gets NOT NULL, matched by name ignoring case. Other
                // columns get no nullability clause.
                if (newT.PrimaryKeyField.ToUpperInvariant() == column.ColumnName.ToUpperInvariant())
                {
                    strAlterScript += column.ColumnName + " " + column.FullDataTypeName + " NOT NULL,";
                }
                else
                {
                    strAlterScript += column.ColumnName + " " + column.FullDataTypeName + ",";
                }
            }
            // Strips the trailing comma after the last column, e.g. "Id int NOT NULL,Name
            // varchar(50)," ends at "varchar(50)".
            strAlterScript = strAlterScript.Remove(strAlterScript.Length - 1);
            strAlterScript += ")  ON [PRIMARY]\r\n";
            strAlterScript += "ALTER TABLE " + newT.Schema + ".Tmp_" + newT.NameOfTable + " SET (LOCK_ESCALATION = TABLE)\r\n";
            foreach (ConstraintDefn constraint in newT.ConstraintCollection)
            {
                // Every entry in newT.ConstraintCollection is written as a DEFAULT constraint
                // built from its Definition and ColumnName.
                strAlterScript += "ALTER TABLE " + newT.Schema + ".Tmp_" + newT.NameOfTable + " ADD CONSTRAINT\r\n" + constraint.Name + " DEFAULT " + constraint.Definition + " FOR " + constraint.ColumnName + "\r\n";
            }
            // The copy runs only if the old table has rows. The INSERT sits inside an EXEC string,
            // so it is compiled only when it runs, after Tmp_ exists.
            strAlterScript += "IF EXISTS(SELECT * FROM " + oldT.Schema + "." + oldT.NameOfTable + ")\r\nEXEC('INSERT INTO " + newT.Schema + ".Tmp_" + newT.NameOfTable + " (";
            // The same commonColumns list feeds both the INSERT column list and the SELECT list,
            // so values line up by position.
            foreach (ColumnDefn column in commonColumns)
            {
                strAlterScript += column.ColumnName + ",";
            }
            strAlterScript = strAlterScript.Remove(strAlterScript.Length - 1);
            strAlterScript += ")\r\nSELECT ";
            foreach (ColumnDefn column in commonColumns)
            {
                strAlterScript += column.ColumnName + ",";
            }
            strAlterScript = strAlterScript.Remove(strAlterScript.Length - 1);
            // TABLOCKX with HOLDLOCK keeps an exclusive table lock during the copy. The original
            // table is dropped only after that copy.
            strAlterScript += " FROM " + newT.Schema + "." + newT.NameOfTable + " WITH (HOLDLOCK TABLOCKX)')\r\nDROP TABLE " + newT.Schema + "." + newT.NameOfTable + "\r\n";
            // Gives the Tmp_ table the original name, so later statements address it by its usual
            // name.
            strAlterScript += "EXECUTE sp_rename N'" + newT.Schema + ".Tmp_" + newT.NameOfTable + "', N'" + newT.NameOfTable + "', 'OBJECT' \r\n";
            // The primary key is added after the rename, so PK_<name> belongs to the rebuilt
            // table. The final COMMIT closes the rebuild transaction.
            strAlterScript += "ALTER TABLE " + newT.Schema + "." + newT.NameOfTable + " ADD CONSTRAINT\r\nPK_" + newT.NameOfTable + " PRIMARY KEY CLUSTERED \r\n(\r\n" + newT.PrimaryKeyField + "\r\n) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\nCOMMIT";
            return strAlterScript;
        }
        /// <summary>
        /// Returns the old table's column objects whose names also appear in the new table,
        /// ignoring case, in old order. Example: old {Id, Name, Age} and new {ID, Name, Email} give
        /// {Id, Name}. The break adds each old column at most once.
        /// </summary>
        private static ObservableCollection<ColumnDefn> GetCommonColumns(TableDefn oldT, TableDefn newT)
        {
            var commonColumnCollection = new ObservableCollection<ColumnDefn>();
            foreach (ColumnDefn oldColumn in oldT.ColumnCollection)
            {
                foreach (ColumnDefn newColumn in newT.ColumnCollection)
                {
                    if (oldColumn.ColumnName.ToUpperInvariant() == newColumn.ColumnName.ToUpperInvariant())
                    {
                        commonColumnCollection.Add(oldColumn);
                        break;
                    }
                }
            }
            return commonColumnCollection;
        }
        /// <summary>
        /// DatabaseName is set before the section builders run, since each starts with USE
        /// DatabaseName. The create-database part is built last but placed first in the combined
        /// script.
        /// </summary>
        public static string GetScript(DatabaseDefn defn)
        {
            DatabaseName = defn.NameOfDatabase;
            SchemasCreateScript = GetSchemasScript(defn.SchemasDefinition);
            TablesCreateScript = GetTablesScript(defn.TablesDefinition);
            ObjectsCreateScript = GetObjectsScript(defn.ObjectsDefinition);
            DbCreateScript = GetDBCreateScript(defn.NameOfDatabase);
            CreateScript = DbCreateScript + SchemasCreateScript + TablesCreateScript + ObjectsCreateScript;
            return CreateScript;
        }
        public static string GetDefaultScript()
        {
            return GetScript(DatabaseDefn.GetDefaultDBDefn());
        }
        public static string GetCurrentScript()
        {
            return GetScript(DatabaseDefn.GetCurrentDBDefn());
        }
        /// <summary>
        /// Each object's CreateScript is appended as given, one per line, after the USE line.
        /// </summary>
        internal static string GetObjectsScript(ObservableCollection<ObjectDefn> objCollection)
        {
            string strObjectsScript = "USE " + DatabaseName + "\r\n";
            foreach (ObjectDefn o in objCollection)
            {
                strObjectsScript += o.CreateScript + "\r\n";
            }
            return strObjectsScript;
        }
        internal static string GetSchemasScript(ObservableCollection<string> schemaCollection)
        {
            string strSchemaScript = "USE " + DatabaseName + "\r\n";
            foreach (string schema in schemaCollection)
            {
                // The schema is created in the database the script opens with, the name given to
                // GetScript.
                strSchemaScript += "EXEC " + DatabaseName + "..sp_executesql N'CREATE SCHEMA [" + schema + "];'\r\n";
            }
            return strSchemaScript;
        }
        internal static string GetTablesScript(ObservableCollection<TableDefn> tableCollection)
        {
            string strTablesScript = "USE " + DatabaseName + "\r\n";
            foreach (TableDefn table in tableCollection)
            {
                strTablesScript += "CREATE TABLE [" + table.Schema + "].[" + table.NameOfTable + "](\r\n";
                foreach (ColumnDefn column in table.ColumnCollection)
                {
                    // Only VARBINARY and VARCHAR columns get a (MaxLength) size. IsNullable is
                    // appended as text after the type.
                    if (column.DataType.ToUpperInvariant() == "VARBINARY" || column.DataType.ToUpperInvariant() == "VARCHAR")
                    {
                        strTablesScript += "[" + column.ColumnName + "] [" + column.DataType + "] (" + column.MaxLength + ") " + column.IsNullable + ",\r\n";
                    }
                    else
                    {
                        strTablesScript += "[" + column.ColumnName + "] [" + column.DataType + "] " + column.IsNullable + ",\r\n";
                    }

                }
                // The clustered primary key constraint closes the column list, so the comma after
                // the last column stays valid.
                strTablesScript += "CONSTRAINT [PK_" + table.NameOfTable + "] PRIMARY KEY CLUSTERED\r\n(\r\n[" + table.PrimaryKeyField + "] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]) ON [PRIMARY]\r\n";
                foreach (ColumnDefn column in table.ColumnCollection)
                {
                    // A column named ModifiedDate in any case gets a sysdatetime() default, and
                    // rowguid gets a newid() default. The constraints are named
                    // DF_<table>_ModifiedDate and DF_<table>_rowguid.
                    if (column.ColumnName.ToUpperInvariant() == "MODIFIEDDATE")
                    {
                        strTablesScript += "ALTER TABLE [" + table.Schema + "].[" + table.NameOfTable + "] ADD  CONSTRAINT [DF_" + table.NameOfTable + "_ModifiedDate]  DEFAULT (sysdatetime()) FOR [ModifiedDate]\r\n";
                    }
                    if (column.ColumnName.ToUpperInvariant() == "ROWGUID")
                    {
                        strTablesScript += "ALTER TABLE [" + table.Schema + "].[" + table.NameOfTable + "] ADD  CONSTRAINT [DF_" + table.NameOfTable + "_rowguid]  DEFAULT (newid()) FOR [rowguid]\r\n";
                    }
                }
            }
            return strTablesScript;
        }
        /// <summary>
        /// Uses the DBName setting, not the name last passed to GetScript.
        /// </summary>
        public static string GetDropScript()
        {
            return GetDropScript(Settings.Default.DBName);
        }
        public static string GetDropScript(string dbName)
        {
            // Clears msdb backup history for the database, then forces single-user mode with
            // immediate rollback so other connections do not block DROP DATABASE.
            string script = "EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = '" + dbName + "'\r\nUSE master\r\nALTER DATABASE " + dbName + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE\r\nUSE master\r\nDROP DATABASE " + dbName;
            return script;
        }
        internal static string GetDBCreateScript(string database)
        {
            // The schema, table and object scripts that follow run in the database created here.
            DatabaseName = database;
            // Data and log files go to paths from Settings. Data starts at 4096KB and grows by
            // 1024KB, the log starts at 2048KB and grows by 10%. Compatibility level is 80 and
            // AUTO_CLOSE is on.
            return "USE Master\r\nCREATE DATABASE [" + database + "] ON PRIMARY( NAME = N'" + database + "', FILENAME = N'" + Settings.Default.DBFilePath + "',SIZE = 4096KB , FILEGROWTH = 1024KB )\r\nLOG ON( NAME = N'" + database + "_log', FILENAME = N'" + Settings.Default.DBLogFilePath + "',SIZE = 2048KB , FILEGROWTH = 10%)\r\n ALTER DATABASE [" + database + "] SET COMPATIBILITY_LEVEL = 80\r\nALTER DATABASE [" + database + "] SET AUTO_CLOSE ON\r\n";
        }
    }
}
