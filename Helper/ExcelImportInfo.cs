/*
 * Bundles what one spreadsheet import needs: a description of the target database table, where the
 * source spreadsheet is and which rows to read, and a DataTable of the rows to import.
 */
using System.Data;

namespace Helper
{
    public class ExcelImportInfo
    {
        private TableImportInfo tableImport = new TableImportInfo();
        private SpreadSheetInfo spreadSheetInfo = new SpreadSheetInfo();
        /// <summary>
        /// Starts with no columns or rows, so a caller fills or replaces it before the import runs.
        /// </summary>
        private DataTable importObjectColl = new DataTable();

        public TableImportInfo DBTableInfo
        {
            get { return tableImport; }
            set { tableImport = value; }
        }
        public SpreadSheetInfo SpreadSheetInfo
        {
            get { return spreadSheetInfo; }
            set { spreadSheetInfo = value; }
        }
        public System.Data.DataTable ImportData
        {
            get { return importObjectColl; }
            set { importObjectColl = value; }
        }
    }
}
