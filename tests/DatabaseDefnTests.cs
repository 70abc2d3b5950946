/*
 * Tests DatabaseDefn's XML round trip, its handling of a missing folder and of a document with a
 * DTD, the definition file copied beside the tests, and the installed-instance checks that read
 * the registry. Each file test works in the temp folder and deletes its file in a finally block.
 * The registry test adds values under HKEY_LOCAL_MACHINE and removes them again, so it needs write
 * access to that key.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Helper;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class DatabaseDefnTests
    {
        /// <summary>
        /// The registry key whose values name the installed SQL Server instances, as name and
        /// instance id pairs.
        /// </summary>
        const string InstanceNamesKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";

        [Fact]
        public void SerializedDefinitionReadsBack()
        {
            var defn = new DatabaseDefn { NameOfDatabase = "SCHOOLDB" };
            defn.SchemasDefinition.Add("Institution");
            // The second column is given only a name, so its type comes from ColumnDefn's
            // defaults, which the test expects to read back as VARCHAR(50).
            defn.TablesDefinition.Add(new TableDefn("Institution", "Student", "1",
                new ObservableCollection<ColumnDefn> { new ColumnDefn("StudentID", "INT", "NOT NULL", 4), new ColumnDefn("NameOfStudent") },
                "StudentID", new ObservableCollection<ConstraintDefn> { new ConstraintDefn("DF_Student_Name", "('')", "NameOfStudent") }));
            string path = Path.GetTempFileName();
            try
            {
                // The file is written with the instance method and read with the static one. The
                // order of schemas, tables and columns must survive the round trip.
                defn.SerializeObject(path);
                var read = DatabaseDefn.DeSerializeObject(path);

                Assert.Equal("SCHOOLDB", read.NameOfDatabase);
                Assert.Equal(new[] { "Institution" }, read.SchemasDefinition);
                var table = Assert.Single(read.TablesDefinition);
                Assert.Equal("StudentID", table.PrimaryKeyField);
                Assert.Equal(new[] { "StudentID", "NameOfStudent" }, table.ColumnCollection.Select(c => c.ColumnName));
                Assert.Equal("VARCHAR(50)", table.ColumnCollection[1].FullDataTypeName);
                Assert.Equal("NameOfStudent", Assert.Single(table.ConstraintCollection).ColumnName);
                // Reading it lets the file go.
                File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void WritingIntoAMissingFolderThrows()
        {
            // A fresh GUID folder name makes sure the folder doesn't exist. Both SerializeObject
            // overloads must let the DirectoryNotFoundException through rather than swallow it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "DbDefn.xml");
            var defn = new DatabaseDefn { NameOfDatabase = "SCHOOLDB" };

            Assert.Throws<DirectoryNotFoundException>(() => defn.SerializeObject(path));
            Assert.Throws<DirectoryNotFoundException>(() => DatabaseDefn.SerializeObject(path, typeof(DatabaseDefn), defn));
        }

        [Fact]
        public void DocumentWithDoctypeReadsAsEmptyDefinition()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The document names the database only through the entity db declared in its DTD.
                // The read must yield an empty name and no tables rather than the entity's text.
                File.WriteAllText(path, "<?xml version=\"1.0\"?><!DOCTYPE DatabaseDefn [<!ENTITY db \"SCHOOLDB\">]>"
                    + "<DatabaseDefn><NameOfDatabase>&db;</NameOfDatabase></DatabaseDefn>");
                var read = DatabaseDefn.DeSerializeObject(path);

                Assert.Equal("", read.NameOfDatabase);
                Assert.Empty(read.TablesDefinition);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ShippedDefinitionHoldsTheTablesTheProgramReads()
        {
            // Reads DbDefn.xml from the test output folder, the same file name that the
            // DBDefaultDefnFilePath setting holds by default; the schema and table order are
            // asserted as they stand in it.
            var defn = DatabaseDefn.DeSerializeObject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbDefn.xml"));

            Assert.Equal("DALSALIO", defn.NameOfDatabase);
            Assert.Equal(new[] { "User", "Institution" }, defn.SchemasDefinition);
            Assert.Equal(new[] { "User.Users:UserID", "Institution.Student:StudentID" },
                defn.TablesDefinition.Select(t => t.Schema + "." + t.NameOfTable + ":" + t.PrimaryKeyField));
            // GetScript writes a VARCHAR column as [VARCHAR] (50), with the length set apart, and
            // an INT column with no length. It puts a CRLF after each column line.
            string script = DatabaseScript.GetScript(defn);
            Assert.Contains("CREATE TABLE [User].[Users](\r\n[UserID] [VARCHAR] (50) NOT NULL,", script);
            Assert.Contains("CREATE TABLE [Institution].[Student](\r\n[StudentID] [INT] NOT NULL,\r\n[NameOfStudent] [VARCHAR] (50) NOT NULL,", script);
        }

        [Fact]
        public void InstalledChecksReadTheInstanceNames()
        {
            // CreateSubKey opens the key or creates it. The first assert needs the key to list no
            // instance beforehand.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstanceNamesKey))
            {
                try
                {
                    Assert.False(DatabaseDefn.CheckSQLInstalled());
                    // Any listed instance satisfies CheckSQLInstalled, but CheckInstanceInstalled
                    // needs one named Dalsalio, matching the .\DALSALIO Data Source of the default
                    // connection string.
                    key.SetValue("SQLEXPRESS", "MSSQL.1");
                    Assert.True(DatabaseDefn.CheckSQLInstalled());
                    Assert.False(DatabaseDefn.CheckInstanceInstalled());
                    key.SetValue("Dalsalio", "MSSQL.2");
                    Assert.True(DatabaseDefn.CheckInstanceInstalled());
                }
                finally
                {
                    // With false, DeleteValue ignores a value that isn't there, so the cleanup
                    // also works when an assert stopped the test early.
                    key.DeleteValue("SQLEXPRESS", false);
                    key.DeleteValue("Dalsalio", false);
                }
            }
        }
    }
}
