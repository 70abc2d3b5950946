/*
 * Holds a SQL Server database definition (database name, schemas, tables with their columns, keys
 * and default constraints, and functions and procedures) and moves it between XML files, a live
 * database and DDL scripts. A definition comes from three places: XML deserialization, the default
 * definition in the DbDefn.xml application resource, or GetCurrentDBDefn, which reads the catalog
 * views of the live database. RecreateDatabase drops and rebuilds a database from one definition,
 * and UpgradeDatabase compares a live definition with a target one and applies only the additions.
 * Database names and file paths come from Properties.Settings.Default, and all SQL runs through
 * DataAccessHelper. Registry and connection checks report whether SQL Server, its instance and the
 * database are present.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace Helper
{
    /// <summary>
    /// XmlSerializer writes and reads only the four public read/write properties below, so anything
    /// else put on this type is not persisted.
    /// </summary>
    public class DatabaseDefn
    {
        #region Constructor
        /// <summary>
        /// All collections start empty and the name starts as "", so the empty definition returned
        /// when deserialization fails can be enumerated without null checks.
        /// </summary>
        public DatabaseDefn()
        {
            TablesDefinition = new ObservableCollection<TableDefn>();
            ObjectsDefinition = new ObservableCollection<ObjectDefn>();
            SchemasDefinition = new ObservableCollection<string>();
            NameOfDatabase = "";
        }
        #endregion

        #region Serialization

        /// <summary>
        /// A blank path falls back to the new-schema path from settings; FileMode.Create truncates
        /// an existing file and an error is thrown to the caller.
        /// </summary>
        public void SerializeObject(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                path = Properties.Settings.Default.DBNewSchemaFilePath;
            // The resulting XML holds the four properties; the file is closed only when Serialize
            // succeeds, and a failure propagates to the caller.
            XmlSerializer serializer = new XmlSerializer(typeof(DatabaseDefn));
            FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            serializer.Serialize(stream, this);
            stream.Flush();
            stream.Close();
        }
        /// <summary>
        /// Always writes to the default definition path and reports failure by throwing a generic
        /// exception that hides the cause.
        /// </summary>
        public void SerializeObject()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DatabaseDefn));
                FileStream stream = new FileStream(Properties.Settings.Default.DBDefaultDefnFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                serializer.Serialize(stream, this);
                stream.Flush();
                stream.Close();
            }
            catch
            {
                throw new Exception("Serialization Failed.");
            }
        }
        /// <summary>
        /// Serializes any object with a serializer built for objectsType, which must match the
        /// instance's type. It uses the same blank-path fallback as the instance overload.
        /// </summary>
        public static void SerializeObject(string path, Type objectsType, object instanceOfObject)
        {
            if (string.IsNullOrWhiteSpace(path))
                path = Properties.Settings.Default.DBNewSchemaFilePath;
            XmlSerializer serializer = new XmlSerializer(objectsType);
            FileStream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            serializer.Serialize(stream, instanceOfObject);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// With DTDs prohibited and no resolver, a file containing a DOCTYPE raises XmlException
        /// instead of loading external content. The DeSerializeObject callers catch that and return
        /// an empty definition.
        /// </summary>
        private static XmlReader CreateSafeXmlReader(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null
            };
            return XmlReader.Create(stream, settings);
        }

        /// <summary>
        /// Any failure (missing file, locked file, malformed XML or a prohibited DTD) gives an
        /// empty definition, so callers cannot tell a bad file from an empty one.
        /// </summary>
        public static DatabaseDefn DeSerializeObject(string filename)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DatabaseDefn));

                using (FileStream fileStream = new FileStream(filename, FileMode.Open))
                {
                    return (DatabaseDefn)serializer.Deserialize(CreateSafeXmlReader(fileStream));
                }
            }
            catch
            {
                return new DatabaseDefn();
            }
        }
        /// <summary>
        /// The stream is neither rewound nor closed here; the caller keeps ownership and must
        /// position it at the start of the XML.
        /// </summary>
        public static DatabaseDefn DeSerializeObject(Stream newStream)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DatabaseDefn));
                return (DatabaseDefn)serializer.Deserialize(CreateSafeXmlReader(newStream));
            }
            catch
            {
                return new DatabaseDefn();
            }
        }
        /// <summary>
        /// The reader is used as given, so its settings are the caller's; GetDefaultDBDefn passes a
        /// reader created with default settings.
        /// </summary>
        public static DatabaseDefn DeSerializeObject(XmlReader xmlReader)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DatabaseDefn));
                return (DatabaseDefn)serializer.Deserialize(xmlReader);
            }
            catch
            {
                return new DatabaseDefn();
            }
        }
        /// <summary>
        /// returntype needs a public parameterless constructor. The instance created first is
        /// replaced on success, and on failure a fresh default instance is returned; Activator
        /// throws out of the catch if no such constructor exists.
        /// </summary>
        public static object DeSerializeObject(XmlReader xmlReader, Type returntype)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(returntype);

                object obj = Activator.CreateInstance(returntype);
                obj = serializer.Deserialize(xmlReader);

                return obj;
            }
            catch
            {
                object obj = Activator.CreateInstance(returntype);
                return obj;
            }
        }
        #endregion

        #region Properties
        public ObservableCollection<TableDefn> TablesDefinition { get; set; }
        public ObservableCollection<ObjectDefn> ObjectsDefinition { get; set; }
        public ObservableCollection<string> SchemasDefinition { get; set; }
        public string NameOfDatabase { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL '...' literal. For example,
        /// Vendor's becomes Vendor''s. Null is returned unchanged, and string concatenation then
        /// treats it as empty.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Names only. The one-argument ColumnDefn constructor carries no type, nullability or
        /// length, so these entries describe the expected import fields, not real table columns.
        /// </summary>
        internal static ObservableCollection<ColumnDefn> GetImportProductColumns()
        {
            ObservableCollection<ColumnDefn> importProductColumns = new ObservableCollection<ColumnDefn>()
            {
                new ColumnDefn("NameOfProduct" ),
                new ColumnDefn("ProductCategory"),
                new ColumnDefn("NameOfVendor"),
                new ColumnDefn("SellingPrice"),
                new ColumnDefn("BuyingPrice"),
                new ColumnDefn("StartQuantity"),
                new ColumnDefn("CurrentQuantity")
            };
            return importProductColumns;
        }
        /// <summary>
        /// Returns the table's columns minus DateAdded, rowguid and ModifiedDate. The match ignores
        /// case, so ROWGUID is also dropped, and the surviving columns keep their column_id order.
        /// </summary>
        private static ObservableCollection<ColumnDefn> GetNonDefaultColumnsInTable(string tableNameWithoutSchema)
        {
            ObservableCollection<ColumnDefn> nonDefaultColumns = new ObservableCollection<ColumnDefn>();
            ObservableCollection<ColumnDefn> allColumns = GetColumnsInTable(tableNameWithoutSchema);
            ObservableCollection<string> defaultColumnNames = new ObservableCollection<string>
            {
                "DateAdded",
                "rowguid",
                "ModifiedDate"
            };
            bool isDefaultColumn = false;
            foreach (var col in allColumns)
            {
                // Reset for each column; otherwise one default column would mark every later
                // column as default too.
                isDefaultColumn = false;
                foreach (var def in defaultColumnNames)
                {
                    if (col.ColumnName.ToUpper() == def.ToUpper())
                    {
                        isDefaultColumn = true;
                        break;
                    }
                }
                if (!isDefaultColumn)
                {
                    nonDefaultColumns.Add(col);
                }
            }

            return nonDefaultColumns;
        }
        private static ObservableCollection<string> GetAllTableNames()
        {
            // type 'U' limits the result to user tables in the connection's current database. Only
            // bare names are returned, with no schema.
            string query = @"SELECT name FROM sys.objects WHERE type = 'U'";
            return DataAccessHelper.CopyFromDBtoObservableCollection(query);
        }
        /// <summary>
        /// Keeps the column_id order from GetColumnsInTable, so the names follow the table's
        /// declared column order.
        /// </summary>
        internal static ObservableCollection<string> GetColumnNamesInTable(string tableNameWithoutSchema)
        {
            ObservableCollection<string> columnNames = new ObservableCollection<string>();
            ObservableCollection<ColumnDefn> columns = GetColumnsInTable(tableNameWithoutSchema);
            foreach (var column in columns)
            {
                columnNames.Add(column.ColumnName);
            }
            return columnNames;
        }
        private static ObservableCollection<ColumnDefn> GetColumnsInTable(string tableNameWithoutSchema)
        {
            // Tables are filtered by name only, so same-named tables in different schemas
            // contribute columns together.
            string query = @"SELECT C.name AS ColumnName, P.name AS DataType,CASE c.is_nullable WHEN 1 THEN 'NULL' ELSE 'NOT NULL' END AS IsNullable,c.max_length as MaxLength "
                + "FROM SYS.OBJECTS AS T   JOIN SYS.COLUMNS AS C ON T.OBJECT_ID = C.OBJECT_ID JOIN SYS.TYPES AS P ON C.USER_TYPE_ID = P.USER_TYPE_ID WHERE T.TYPE_DESC = 'USER_TABLE' AND T.name='"
                + EscapeSqlLiteral(tableNameWithoutSchema) + "' ORDER BY c.column_id";
            // Each row holds name, type name, the text NULL or NOT NULL, and max_length in that
            // order.
            DataTable columnsTable = DataAccessHelper.ExecuteNonQueryWithResultTable(query);
            ObservableCollection<ColumnDefn> allColumns = new ObservableCollection<ColumnDefn>();
            foreach (DataRow row in columnsTable.Rows)
            {
                // max_length is in bytes and is -1 for (max) types. For example, nvarchar(50)
                // yields 100 and varchar(max) yields -1; int.Parse accepts both.
                allColumns.Add(new ColumnDefn(row[0].ToString(), row[1].ToString(), row[2].ToString(), int.Parse(row[3].ToString())));
            }

            return allColumns;
        }
        /// <summary>
        /// Returns the column name of the first row sp_pkeys reports, or "" when the table has no
        /// key or the call throws. For a composite key only one column comes back.
        /// </summary>
        internal static string GetTablePrimaryKey(string tableNameWithoutSchema, string schemaName)
        {
            // sp_pkeys takes the table name and then the owner, so the schema goes in second
            // place.
            string query = " exec sp_pkeys '" + EscapeSqlLiteral(tableNameWithoutSchema) + "' ,'" + EscapeSqlLiteral(schemaName) + "'";
            try
            {
                DataTable keyTable = DataAccessHelper.ExecuteNonQueryWithResultTable(query);
                if (keyTable != null && keyTable.Rows != null && keyTable.Rows.Count > 0)
                {
                    return keyTable.Rows[0][3].ToString();
                }
            }
            catch
            {

            }
            return "";
        }
        /// <summary>
        /// Queries INFORMATION_SCHEMA in the database named in settings, matching the table name
        /// without regard to case. It excludes rowguid and ModifiedDate but, unlike
        /// GetNonDefaultColumnsInTable, keeps DateAdded.
        /// </summary>
        private static ObservableCollection<string> GetTableColumns(string nameOfTable)
        {
            string query = @"SELECT COLUMN_NAME " +
                            " FROM " + Properties.Settings.Default.DBName + ".INFORMATION_SCHEMA.COLUMNS WHERE UPPER(TABLE_NAME) = '" + EscapeSqlLiteral(nameOfTable.ToUpper()) + "' " +
                            "AND UPPER(COLUMN_NAME) NOT IN (UPPER('rowguid'),UPPER('ModifiedDate'))";
            return DataAccessHelper.CopyFromDBtoObservableCollection(query);
        }
        /// <summary>
        /// Order matters: the drop runs first, then the create, then the schemas that tables are
        /// created in, then the tables, then functions and procedures. The drop is guarded by
        /// CheckDB, which tests the database named in settings, while the scripts use
        /// ds.NameOfDatabase.
        /// </summary>
        public static bool RecreateDatabase(DatabaseDefn ds)
        {
            string script = DatabaseScript.GetDBCreateScript(ds.NameOfDatabase);
            string dropScript = DatabaseScript.GetDropScript(ds.NameOfDatabase);
            bool returnValue = true;
            try
            {
                // Each step runs only while every earlier step returned true; an exception stops
                // the sequence and reports failure.
                if (CheckDB())
                    returnValue = returnValue && DataAccessHelper.ExecuteNonQuery(dropScript, false);
                // && short-circuits, so once a step returns false no later script is executed at
                // all.
                returnValue = returnValue && DataAccessHelper.ExecuteNonQuery(script, false);
                script = DatabaseScript.GetSchemasScript(ds.SchemasDefinition);
                returnValue = returnValue && DataAccessHelper.ExecuteNonQuery(script, false);
                script = DatabaseScript.GetTablesScript(ds.TablesDefinition);
                returnValue = returnValue && DataAccessHelper.ExecuteNonQuery(script, false);
                script = DatabaseScript.GetObjectsScript(ds.ObjectsDefinition);
                returnValue = returnValue && DataAccessHelper.ExecuteNonQuery(script, false);
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        /// <summary>
        /// Reads default constraints only. Blank table or schema names give an empty list without
        /// querying.
        /// </summary>
        internal static ObservableCollection<ConstraintDefn> GetTableConstraints(string tableNameWithoutSchema, string schemaName)
        {
            if (string.IsNullOrWhiteSpace(tableNameWithoutSchema) || string.IsNullOrWhiteSpace(schemaName))
                return new ObservableCollection<ConstraintDefn>();
            // OBJECT_ID with N'U' resolves schema.table as a user table, and the left join keeps a
            // constraint even when its column does not resolve, leaving the column name null.
            string script = "SELECT d.name, d.definition,c.name FROM sys.default_constraints d "
                + "left outer join sys.columns c "
                + "on(d.parent_object_id=c.object_id and d.parent_column_id=c.column_id) "
                + "where d.parent_object_id =  OBJECT_ID(N'" + EscapeSqlLiteral(schemaName) + "." + EscapeSqlLiteral(tableNameWithoutSchema) + "', N'U')";
            DataTable resultTable = DataAccessHelper.ExecuteNonQueryWithResultTable(script);
            ObservableCollection<ConstraintDefn> allConstraints = new ObservableCollection<ConstraintDefn>();
            foreach (DataRow row in resultTable.Rows)
            {
                // as string turns DBNull into null instead of throwing. The three values are the
                // constraint name, its definition text and its column name.
                allConstraints.Add(new ConstraintDefn(row[0] as string, row[1] as string, row[2] as string));
            }
            return allConstraints;
        }
        /// <summary>
        /// Builds one TableDefn per table in sys.tables. Each table costs three more queries, for
        /// columns, primary key and default constraints, so the number of round trips grows with
        /// the table count.
        /// </summary>
        private static ObservableCollection<TableDefn> GetDatabaseTablesFromDb(string nameOfDB)
        {
            ObservableCollection<TableDefn> tabledefs = new ObservableCollection<TableDefn>();
            // The database name is prefixed with USE unquoted, so a name needing brackets fails
            // and the error is thrown to the caller.
            string query = "USE " + nameOfDB + " select object_schema_name(object_id),name, object_id from sys.tables";
            DataTable resultTable = DataAccessHelper.ExecuteNonQueryWithResultTable(query, false);
            foreach (DataRow row in resultTable.Rows)
            {
                // Columns are looked up by bare table name while the key and constraints use
                // schema and name, so the column list follows the name-only rule of
                // GetColumnsInTable.
                tabledefs.Add(new TableDefn(row[0] as string, row[1] as string, row[2].ToString(), GetColumnsInTable(row[1] as string),
                    GetTablePrimaryKey(row[1] as string, row[0] as string), GetTableConstraints(row[1] as string, row[0] as string)));
            }
            return tabledefs;
        }
        private static ObservableCollection<TableDefn> GetDatabaseTablesFromDb()
        {
            return GetDatabaseTablesFromDb(Properties.Settings.Default.DBName);
        }
        /// <summary>
        /// Every part is read live with no exception handling here, so a failed query propagates
        /// instead of producing a partial definition.
        /// </summary>
        public static DatabaseDefn GetCurrentDBDefn(string nameOfDB)
        {
            return new DatabaseDefn()
            {
                NameOfDatabase = nameOfDB,
                TablesDefinition = GetDatabaseTablesFromDb(nameOfDB),
                ObjectsDefinition = GetDatabaseObjectsFromDb(nameOfDB),
                SchemasDefinition = GetDatabaseSchemasFromDb(nameOfDB)
            };
        }
        public static DatabaseDefn GetCurrentDBDefn()
        {
            return GetCurrentDBDefn(Properties.Settings.Default.DBName);
        }
        private static ObservableCollection<string> GetDatabaseSchemasFromDb(string nameOfDB)
        {
            ObservableCollection<string> schemadefs = new ObservableCollection<string>();
            // principal_id 1 is dbo, so only schemas owned by dbo other than dbo itself are
            // listed; schemas owned by other principals are left out. row[0] is the name column of
            // sys.schemas.
            string query = "use " + nameOfDB + "\r\nselect * from sys.schemas where principal_id = 1 and name<>'dbo'";
            DataTable resultTable = DataAccessHelper.ExecuteNonQueryWithResultTable(query, false);
            foreach (DataRow row in resultTable.Rows)
            {
                schemadefs.Add(row[0] as string);
            }
            return schemadefs;
        }
        private static ObservableCollection<ObjectDefn> GetDatabaseObjectsFromDb(string nameOfDB)
        {
            ObservableCollection<ObjectDefn> objectDefs = new ObservableCollection<ObjectDefn>();
            // FN, IF and TF are scalar, inline table-valued and multi-statement table-valued
            // functions; ordering by type descending yields TF, then IF, then FN.
            string query = "use " + nameOfDB + "\r\nselect object_schema_name(object_id), object_name(object_id), object_id,object_definition(object_id) from sys.objects where (type = 'FN' or type='IF' or type='TF') order by type desc";
            string query2 = "use " + nameOfDB + "\r\nselect object_schema_name(object_id), name, object_id,object_definition(object_id) from sys.Procedures";
            DataTable resultTable = DataAccessHelper.ExecuteNonQueryWithResultTable(query, false);
            DataTable resultTable2 = DataAccessHelper.ExecuteNonQueryWithResultTable(query2, false);
            // All functions are added before any procedure, so this list, and the scripts later
            // built from it, put functions first.
            foreach (DataRow row in resultTable.Rows)
            {
                objectDefs.Add(new ObjectDefn(row[0] as string, row[1] as string, row[2].ToString(), DatabaseObjectTypes.Function, row[3] as string));
            }
            foreach (DataRow row in resultTable2.Rows)
            {
                objectDefs.Add(new ObjectDefn(row[0] as string, row[1] as string, row[2].ToString(), DatabaseObjectTypes.Procedure, row[3] as string));
            }
            return objectDefs;
        }
        private static ObservableCollection<ObjectDefn> GetDatabaseObjectsFromDb()
        {
            return GetDatabaseObjectsFromDb(Properties.Settings.Default.DBName);
        }
        /// <summary>
        /// Loads the definition embedded as a WPF pack resource. Any failure, such as no running
        /// Application or a missing or unreadable resource, leaves the empty definition created
        /// above.
        /// </summary>
        public static DatabaseDefn GetDefaultDBDefn()
        {
            DatabaseDefn defaultDBDefn = new DatabaseDefn();
            try
            {
                var resourceStream = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Resources/DbDefn.xml")).Stream;
                var xmlReader = XmlReader.Create(resourceStream);
                defaultDBDefn = DatabaseDefn.DeSerializeObject(xmlReader);
            }
            catch { }
            return defaultDBDefn;
        }
        /// <summary>
        /// Objects are dropped and recreated first, then missing schemas are created, then tables
        /// are created or altered. Nothing here catches exceptions, so a failing step stops the
        /// later ones.
        /// </summary>
        public static void UpgradeDatabase(DatabaseDefn currentDefn, DatabaseDefn newDefn)
        {
            UpgradeObjects(currentDefn, newDefn);
            UpgradeSchemas(currentDefn, newDefn);
            UpgradeTables(currentDefn, newDefn);
        }
        /// <summary>
        /// Only adds. Tables are matched by name without regard to case or schema; a target table
        /// with no match is created, and a matched one is altered when it has columns the current
        /// one lacks. Removed or retyped columns are ignored.
        /// </summary>
        private static void UpgradeTables(DatabaseDefn currentDefn, DatabaseDefn newDefn)
        {
            ObservableCollection<TableDefn> newTables = new ObservableCollection<TableDefn>();
            bool tableExists = false;
            foreach (var newTable in newDefn.TablesDefinition)
            {
                tableExists = false;
                foreach (var currTable in currentDefn.TablesDefinition)
                {
                    if (newTable.NameOfTable.ToUpperInvariant() == currTable.NameOfTable.ToUpperInvariant())
                    {
                        tableExists = true;
                        ObservableCollection<ColumnDefn> newColumns = new ObservableCollection<ColumnDefn>();
                        // Example: current columns Id and Name, target columns Id, Name and Price;
                        // newColumns becomes [Price], which triggers the alter script.
                        foreach (var col in newTable.ColumnCollection)
                        {
                            bool columnExists = false;
                            foreach (var currCol in currTable.ColumnCollection)
                            {
                                if (col.ColumnName.ToUpperInvariant() == currCol.ColumnName.ToUpperInvariant())
                                {
                                    columnExists = true;
                                }
                            }
                            if (!columnExists)
                            {
                                newColumns.Add(col);
                            }
                        }
                        // newColumns only decides whether to alter. The script is built from the
                        // whole current and target tables, so what it changes depends on
                        // GetTablesAlterScript.
                        if (newColumns.Count > 0)
                        {
                            string script = DatabaseScript.GetTablesAlterScript(currTable, newTable);
                            RegistryHelper.StoreTemp(script);
                            DataAccessHelper.ExecuteNonQuery(script, true);
                        }
                    }
                }
                // Set when any current table shares the name, so such a table is altered instead
                // of created again.
                if (!tableExists)
                {
                    newTables.Add(newTable);
                }
            }
            if (newTables.Count > 0)
            {
                // All missing tables go into one script that runs as one batch.
                string script = DatabaseScript.GetTablesScript(newTables);
                RegistryHelper.StoreTemp(script);

                // Shows the script before running it, and execution waits until the message box is
                // dismissed.
                MessageBox.Show(script);
                DataAccessHelper.ExecuteNonQuery(script, true);
            }
        }
        /// <summary>
        /// Adds target schemas not present in the live database, compared without regard to case.
        /// Schemas that exist only in the live database are kept.
        /// </summary>
        private static void UpgradeSchemas(DatabaseDefn currentDefn, DatabaseDefn newDefn)
        {
            ObservableCollection<string> newSchemas = new ObservableCollection<string>();
            bool schemaExists = false;
            foreach (var newSchema in newDefn.SchemasDefinition)
            {
                schemaExists = false;
                foreach (var currSchema in currentDefn.SchemasDefinition)
                {
                    if (newSchema.ToUpperInvariant() == currSchema.ToUpperInvariant())
                    {
                        schemaExists = true;
                    }
                }
                if (!schemaExists)
                {
                    newSchemas.Add(newSchema);
                }
            }
            if (newSchemas.Count > 0)
            {
                string script = DatabaseScript.GetSchemasScript(newSchemas);
                DataAccessHelper.ExecuteNonQuery(script, true);
            }
        }
        /// <summary>
        /// Drops every function and procedure listed in the current definition, then creates all of
        /// the target's objects. Objects present in both are therefore always recreated from the
        /// target text.
        /// </summary>
        private static void UpgradeObjects(DatabaseDefn currDefn, DatabaseDefn newDefn)
        {
            string script = "USE " + currDefn.NameOfDatabase + "\r\n";
            foreach (var currObj in currDefn.ObjectsDefinition)
            {
                // Example: an object GetStock whose ObjectType renders as Procedure adds "if
                // exists (... name='GETSTOCK')" and then "DROP Procedure GetStock". The test
                // matches on name alone in any schema, and the DROP uses the bare name.
                script = script + "if exists (select UPPER(name) from sys.objects where name='" + EscapeSqlLiteral(currObj.NameOfObject.ToUpperInvariant()) + "')" + "\r\n"
                        + "DROP " + currObj.ObjectType + " " + currObj.NameOfObject + "\r\n";
            }

            // The drops must finish before the create script runs; a CREATE for a name that still
            // exists would fail.
            DataAccessHelper.ExecuteNonQuery(script, true);

            script = DatabaseScript.GetObjectsScript(newDefn.ObjectsDefinition);
            DataAccessHelper.ExecuteNonQuery(script, true);
        }
        /// <summary>
        /// True when the SQL Server Instance Names\SQL key holds at least one value, in either the
        /// native key or, on a 64-bit OS, the Wow6432Node key for 32-bit installs. The loops only
        /// test for a first value and then break.
        /// </summary>
        public static bool CheckSQLInstalled()
        {
            bool foundInNativeKey = false;
            bool foundInWow64Key = false;
            // Opening the 64-bit view explicitly keeps a 32-bit process from being redirected, so
            // both the native and the Wow6432Node paths are actually read.
            RegistryView view = (Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            if (Environment.Is64BitOperatingSystem)
            {
                using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    using (RegistryKey instanceKey = lm.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server\Instance Names\SQL", false))
                    if (instanceKey != null)
                    {
                        var instanceNames = instanceKey.GetValueNames();

                        foreach (var instanceName in instanceNames)
                        {
                            foundInWow64Key = true;
                            break;
                        }
                    }
                }
            }
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            {
                using (RegistryKey instanceKey = lm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false))
                if (instanceKey != null)
                {
                    var instanceNames = instanceKey.GetValueNames();
                    foreach (var instanceName in instanceNames)
                    {
                        foundInNativeKey = true;
                        break;
                    }
                }
                if (!foundInNativeKey)
                {
                    return foundInWow64Key;
                }
                return true;
            }
        }
        /// <summary>
        /// Same two-key search as CheckSQLInstalled, but it needs one specific instance name,
        /// compared in upper case, instead of any instance.
        /// </summary>
        public static bool CheckInstanceInstalled()
        {
            bool foundInNativeKey = false;
            bool foundInWow64Key = false;
            RegistryView view = (Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            if (Environment.Is64BitOperatingSystem)
            {
                using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    using (RegistryKey instanceKey = lm.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server\Instance Names\SQL", false))
                    if (instanceKey != null)
                    {
                        var instanceNames = instanceKey.GetValueNames();
                        foreach (var instanceName in instanceNames)
                        {
                            if (instanceName.ToUpperInvariant() == "DALSALIO")
                            {
                                foundInWow64Key = true;
                                break;
                            }
                        }
                    }
                }
            }
            using (var lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            {
                using (RegistryKey instanceKey = lm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false))
                if (instanceKey != null)
                {
                    var instanceNames = instanceKey.GetValueNames();
                    foreach (var instanceName in instanceNames)
                    {
                        if (instanceName.ToUpperInvariant() == "DALSALIO")
                        {
                            foundInNativeKey = true;
                            break;
                        }
                    }
                }
                if (!foundInNativeKey)
                {
                    return foundInWow64Key;
                }
                return true;
            }
        }
        /// <summary>
        /// Runs a trivial statement over the default connection; any exception, whether from
        /// connecting, logging in or the statement, reports false.
        /// </summary>
        public static bool CheckDefaultLogin()
        {
            try
            {
                string query = "USE [MASTER]";
                DataAccessHelper.ExecuteScalar(query);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Looks the settings database name up in sys.databases. An empty result and any error both
        /// give false, so an unreachable server reads as no database and RecreateDatabase then
        /// skips its drop.
        /// </summary>
        public static bool CheckDB()
        {
            try
            {
                string query = "select name from sys.databases where UPPER(name)='" + Properties.Settings.Default.DBName + "'";
                string dbCheck = DataAccessHelper.ExecuteScalar(query, false);
                if (string.IsNullOrWhiteSpace(dbCheck))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool CheckDBObjects()
        {
            return true;
        }
        #endregion
    }
}
