/*
 * Holds one table's schema, name, object id, primary key column, and its column and constraint
 * collections. Constructors fill different subsets and leave the rest null.
 */
using System.Collections.ObjectModel;

namespace Helper
{
    public class TableDefn
    {
        public TableDefn()
        {

        }
        public TableDefn(string nameOfTable)
        {
            // A name-only table gets the fixed schema "Users".
            this.Schema = "Users";
            this.NameOfTable = nameOfTable;
        }

        public TableDefn(string schema, string nameOfTable, string objectID, ObservableCollection<ColumnDefn> columnCollection, string primaryKey, ObservableCollection<ConstraintDefn> constraints)
        {
            this.Schema = schema;
            this.NameOfTable = nameOfTable;
            this.ObjectID = objectID;
            // The collections are stored by reference, so later changes to the caller's
            // collections show through this object.
            this.ColumnCollection = columnCollection;
            this.PrimaryKeyField = primaryKey;
            this.ConstraintCollection = constraints;
        }

        /// <summary>
        /// Leaves ObjectID, PrimaryKeyField and both collections null, so callers must assign them
        /// before using them.
        /// </summary>
        public TableDefn(string schema, string nameOfTable)
        {
            this.Schema = schema;
            this.NameOfTable = nameOfTable;
        }

        public string Schema { get; set; }
        public ObservableCollection<ConstraintDefn> ConstraintCollection { get; set; }
        public string PrimaryKeyField { get; set; }
        public string NameOfTable { get; set; }
        public ObservableCollection<ColumnDefn> ColumnCollection { get; set; }
        public string ObjectID { get; set; }
    }
}
