/*
 * Names the database table an import writes to and the columns it fills, and joins the schema and
 * table into a qualified name.
 */
using System;
using System.Collections.ObjectModel;

namespace Helper
{
    public class TableImportInfo
    {
        private string nameOfTable = "";
        /// <summary>
        /// Used unless a caller sets another schema.
        /// </summary>
        private string tableSchema = "Users";
        private ObservableCollection<string> tableColumns = new ObservableCollection<string>();

        public string NameOfTable
        {
            get { return nameOfTable; }
            set { nameOfTable = value; }
        }
        public string TableSchema
        {
            get { return tableSchema; }
            set { tableSchema = value; }
        }
        public ObservableCollection<String> TableColumns
        {
            get { return tableColumns; }
            set { tableColumns = value; }
        }

        /// <summary>
        /// Joins with a dot: schema Users and table Pupils give Users.Pupils. A null schema makes
        /// ToString throw NullReferenceException, and an empty table name leaves a trailing dot.
        /// </summary>
        public string FullTableName
        {
            get { return tableSchema.ToString() + "." + nameOfTable; }
        }

    }
}
