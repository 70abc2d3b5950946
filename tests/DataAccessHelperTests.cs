using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Helper;
using Helper.Properties;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DataAccessHelperTests
    {
        public DataAccessHelperTests()
        {
            Settings.Default.DBProviderName = "SqlServerStandIn";
            SqlServerStandInFactory.ClearCommandsRun();
        }

        /// <summary>
        /// Switches to the real SqlClient provider, with a server at port 1 of localhost and a
        /// two-second connect timeout. A failed open therefore ends the wait soon.
        /// </summary>
        static void UseServerThatCantBeReached()
        {
            Settings.Default.DBProviderName = "System.Data.SqlClient";
            Settings.Default.DBConnectionString = "Data Source=tcp:localhost,1;Integrated Security=True;Connect Timeout=2";
        }

        [Fact]
        public void ValidateWindowsUserOnlyConnects()
        {
            // ValidateWindowsUser is expected to succeed on opening a connection alone: the log
            // stays empty, so it runs no command.
            Assert.True(DbUtilities.ValidateWindowsUser());
            Assert.Empty(SqlServerStandInFactory.CommandsRun);
        }

        [Fact]
        public void ValidateWindowsUserFailsWhenTheServerCantBeReached()
        {
            // The connection string is saved because UseServerThatCantBeReached changes it, and
            // the constructor resets only the provider.
            string connectionString = Settings.Default.DBConnectionString;
            UseServerThatCantBeReached();
            try
            {
                Assert.False(DbUtilities.ValidateWindowsUser());
                // CheckDefaultLogin must also report false, rather than throw, when the connection
                // can't be opened.
                Assert.False(DatabaseDefn.CheckDefaultLogin());
            }
            finally
            {
                Settings.Default.DBConnectionString = connectionString;
            }
        }

        [Fact]
        public void CheckDefaultLoginSwitchesToMaster()
        {
            Assert.True(DatabaseDefn.CheckDefaultLogin());
            Assert.Equal(new[] { "USE [MASTER]" }, SqlServerStandInFactory.CommandsRun);
        }

        [Fact]
        public async Task NameOfStudentIsLookedUpByParameter()
        {
            Assert.Null(await DataAccess.GetNameOfStudent(7));
            Assert.Equal(new[] { "SELECT NameOfStudent FROM [Institution].[Student] WHERE StudentID = @studentID" }, SqlServerStandInFactory.CommandsRun);
        }

        [Fact]
        public void RecreateDatabaseSendsEachScriptInOrder()
        {
            // One schema, one table and one procedure should give five commands, in this order:
            // the lookup in sys.databases, CREATE DATABASE on master, then one command each for
            // the schema, the table and the procedure.
            var defn = new DatabaseDefn { NameOfDatabase = "PRIMARYSCHOOL" };
            defn.SchemasDefinition.Add("Institution");
            defn.TablesDefinition.Add(new TableDefn("Institution", "Student", "1",
                new ObservableCollection<ColumnDefn> { new ColumnDefn("StudentID", "INT", "NOT NULL", 4) }, "StudentID", new ObservableCollection<ConstraintDefn>()));
            defn.ObjectsDefinition.Add(new ObjectDefn("Institution", "GetStudents", "2", DatabaseObjectTypes.Procedure, "CREATE PROCEDURE GetStudents AS SELECT 1"));

            Assert.True(DatabaseDefn.RecreateDatabase(defn));

            var commands = SqlServerStandInFactory.CommandsRun;
            // The stand-in finds no database, so nothing is dropped.
            Assert.Equal(5, commands.Count);
            Assert.StartsWith("select name from sys.databases", commands[0]);
            Assert.StartsWith("USE Master\r\nCREATE DATABASE [PRIMARYSCHOOL]", commands[1]);
            Assert.StartsWith("USE PRIMARYSCHOOL\r\nEXEC PRIMARYSCHOOL..sp_executesql N'CREATE SCHEMA [Institution];'", commands[2]);
            Assert.Contains("CREATE TABLE [Institution].[Student]", commands[3]);
            Assert.Contains("CREATE PROCEDURE GetStudents", commands[4]);
        }

        [Fact]
        public void RecreateDatabaseReportsAStepThatThrows()
        {
            var defn = new DatabaseDefn { NameOfDatabase = "SCHOOLDB" };
            // A table whose columns were never set can't be scripted.
            defn.TablesDefinition.Add(new TableDefn("Institution", "Student"));

            // RecreateDatabase must catch the failing step and report it as false. An exception
            // escaping would fail this test.
            Assert.False(DatabaseDefn.RecreateDatabase(defn));
        }
    }
}
