/*
 * Describes where an import reads its data: the spreadsheet file and, by number, the worksheet,
 * the headings row and the first data row.
 */
namespace Helper
{
    public class SpreadSheetInfo
    {
        private string filePath = "";
        /// <summary>
        /// Defaults are worksheet 1, headings on row 1 and data from row 2; the setters accept any
        /// value without checking its range or order.
        /// </summary>
        private int worksheetNo = 1;
        private int firstDataRow = 2;
        private int headingsRow = 1;

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        public int WorksheetNo
        {
            get { return worksheetNo; }
            set { worksheetNo = value; }
        }
        public int FirstDataRow
        {
            get { return firstDataRow; }
            set { firstDataRow = value; }
        }
        public int HeadingsRow
        {
            get { return headingsRow; }
            set { headingsRow = value; }
        }
    }
}
