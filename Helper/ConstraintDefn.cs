/*
 * Plain holder for a named constraint, its definition text and the column it applies to. The
 * parameterless constructor leaves all three null for later assignment.
 */
namespace Helper
{
    public class ConstraintDefn
    {
        public ConstraintDefn()
        {

        }
        public ConstraintDefn(string name, string definition, string columnName)
        {
            this.Name = name;
            this.Definition = definition;
            this.ColumnName = columnName;
        }
        public string Name
        {
            get;
            set;
        }
        public string Definition
        {
            get;
            set;
        }
        public string ColumnName
        {
            get;
            set;
        }
    }
}
