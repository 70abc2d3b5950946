/*
 * Checks that the database script builder writes its parts in order: the database, then schemas,
 * then tables, then stored objects. It also fixes the exact text of drop scripts, column type
 * names, wrapped object scripts and import table names. Each fact builds its definitions inline
 * and compares the output with literal SQL fragments that use CRLF line breaks, so any change to
 * spacing or line endings in the generator breaks these assertions.
 */
using System.Collections.ObjectModel;
using Helper;
using Xunit;

namespace Tests
{
    public class DatabaseScriptTests
    {
        [Fact]
        public void ScriptCreatesDatabaseThenSchemasThenTablesThenObjects()
        {
            var defn = new DatabaseDefn { NameOfDatabase = "SCHOOLDB" };
            defn.SchemasDefinition.Add("Institution");
            // The NameOfStudent column is given only a name and is expected to come out as VARCHAR
            // (50) NOT NULL, while the -1 length on Photo is expected as (MAX).
            defn.TablesDefinition.Add(new TableDefn("Institution", "Student", "1", new ObservableCollection<ColumnDefn>
            {
                new ColumnDefn("StudentID", "INT", "NOT NULL", 4),
                new ColumnDefn("NameOfStudent"),
                new ColumnDefn("Photo", "VARBINARY", "NULL", -1),
                new ColumnDefn("ModifiedDate", "DATETIME2", "NOT NULL", 8),
                new ColumnDefn("rowguid", "UNIQUEIDENTIFIER", "NOT NULL", 16)
            }, "StudentID", new ObservableCollection<ConstraintDefn>()));
            defn.ObjectsDefinition.Add(new ObjectDefn("Institution", "GetStudents", "2", DatabaseObjectTypes.Procedure, "CREATE PROCEDURE GetStudents AS SELECT 1"));

            string script = DatabaseScript.GetScript(defn);

            int database = script.IndexOf("CREATE DATABASE [SCHOOLDB]");
            int schema = script.IndexOf("CREATE SCHEMA [Institution]");
            // This fragment includes the USE line, so the CREATE TABLE must directly follow a
            // switch to the new database.
            int table = script.IndexOf("USE SCHOOLDB\r\nCREATE TABLE [Institution].[Student]");
            int obj = script.IndexOf("CREATE PROCEDURE GetStudents");
            // IndexOf gives -1 for a missing fragment, so the first index must be at least 0 and
            // each later one must be greater. The script is passed as the failure message so the
            // whole output is shown when the order is wrong.
            Assert.True(0 <= database && database < schema && schema < table && table < obj, script);
            Assert.Contains("USE SCHOOLDB\r\nEXEC SCHOOLDB..sp_executesql N'CREATE SCHEMA [Institution];'", script);
            Assert.Contains("[StudentID] [INT] NOT NULL,", script);
            Assert.Contains("[NameOfStudent] [VARCHAR] (50) NOT NULL,", script);
            Assert.Contains("[Photo] [VARBINARY] (MAX) NULL,", script);
            Assert.Contains("CONSTRAINT [PK_Student] PRIMARY KEY CLUSTERED\r\n(\r\n[StudentID] ASC\r\n)", script);
            // Defaults are expected for ModifiedDate and rowguid, named DF_ then the table then
            // the column, and the doubled spaces are matched literally.
            Assert.Contains("ADD  CONSTRAINT [DF_Student_ModifiedDate]  DEFAULT (sysdatetime()) FOR [ModifiedDate]", script);
            Assert.Contains("ADD  CONSTRAINT [DF_Student_rowguid]  DEFAULT (newid()) FOR [rowguid]", script);
        }

        [Fact]
        public void DropScriptEndsConnectionsThenDrops()
        {
            // The drop clears backup history, sets single-user mode with immediate rollback to end
            // other connections, and then drops the database from master.
            Assert.Equal("EXEC msdb.dbo.sp_delete_database_backuphistory @database_name = 'OLDDB'\r\nUSE master\r\n"
                + "ALTER DATABASE OLDDB SET SINGLE_USER WITH ROLLBACK IMMEDIATE\r\nUSE master\r\nDROP DATABASE OLDDB", DatabaseScript.GetDropScript("OLDDB"));
            // With no argument, the database dropped is DALSALIO.
            Assert.EndsWith("DROP DATABASE DALSALIO", DatabaseScript.GetDropScript());
        }

        [Fact]
        public void FullDataTypeNameAddsTheLengthToSizedTypesOnly()
        {
            var name = new ColumnDefn("Name", "varchar", "NULL", 30);
            Assert.Equal("varchar(30)", name.FullDataTypeName);
            // Reading it leaves the column's own type as it was.
            Assert.Equal("varchar(30)", name.FullDataTypeName);
            Assert.Equal("varchar", name.DataType);
            // A length of 0 on NVARCHAR is expected as (MAX), and INT gets no length even though 4
            // is given.
            Assert.Equal("NVARCHAR(MAX)", new ColumnDefn("Notes", "NVARCHAR", "NULL", 0).FullDataTypeName);
            Assert.Equal("INT", new ColumnDefn("ID", "INT", "NOT NULL", 4).FullDataTypeName);
        }

        [Fact]
        public void ObjectScriptIsWrappedToRunInTheDatabase()
        {
            var function = new ObjectDefn("dbo", "Greeting", "3", DatabaseObjectTypes.Function, "SELECT 'hi'");
            // Single quotes in the body are doubled so it fits inside the N'...' literal, and the
            // target database is DALSALIO although the object names none.
            Assert.Equal("EXEC DALSALIO..sp_executesql N'SELECT ''hi'''", function.CreateScript);
        }

        [Fact]
        public void ImportTableNameJoinsSchemaAndTable()
        {
            // Only the table name is set, so the Users schema part comes from the import info
            // itself.
            Assert.Equal("Users.Grades", new TableImportInfo { NameOfTable = "Grades" }.FullTableName);
        }
    }
}
