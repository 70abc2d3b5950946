/*
 * Describes one table column for building SQL type text. FullDataTypeName appends the length in
 * parentheses only for the six length-bearing types, compared without regard to case. For example,
 * "nvarchar" with MAX gives "nvarchar(MAX)", and "int" gives "int".
 */
using System;
using System.Collections.ObjectModel;

namespace Helper
{
    public class ColumnDefn
    {

        public ColumnDefn(string columnName, string dataType, string isnullable, int maxlength)
        {
            this.ColumnName = columnName;
            this.DataType = dataType;
            this.IsNullable = isnullable;
            // A zero or negative length is stored as "MAX", so a maxlength of 0 later renders as
            // "varchar(MAX)".
            if (maxlength > 0)
                this.MaxLength = maxlength.ToString();
            else
                this.MaxLength = "MAX";

        }
        /// <summary>
        /// Defaults a name-only column to VARCHAR, NOT NULL, length "50", so FullDataTypeName gives
        /// "VARCHAR(50)".
        /// </summary>
        public ColumnDefn(string columnName)
        {
            this.ColumnName = columnName;
            this.DataType = "VARCHAR";
            this.IsNullable = "NOT NULL";
            this.MaxLength = "50";
        }
        /// <summary>
        /// Leaves DataType null, so DataType must be set before FullDataTypeName is read, because
        /// ToUpperInvariant on null throws.
        /// </summary>
        public ColumnDefn()
        {

        }

        public string ColumnName { get; set; }
        public string DataType { get; set; }
        public string IsNullable { get; set; }
        public string MaxLength { get; set; }

        public string FullDataTypeName { get => GetFullDataTypeName(); }

        private string GetFullDataTypeName()
        {
            ObservableCollection<string> typeCheckList = new ObservableCollection<string>() { "binary", "char", "nchar", "nvarchar", "varbinary", "varchar" };
            bool hasMaxLength = false;
            foreach (var dt in typeCheckList)
            {
                if (dt.ToUpperInvariant() == this.DataType.ToUpperInvariant())
                {
                    hasMaxLength = true;
                    break;
                }
            }
            if (hasMaxLength)
                return this.DataType + '(' + this.MaxLength + ')';
            else
                return this.DataType;
        }

    }
}
