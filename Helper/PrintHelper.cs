/*
 * Builds a multi-page fixed document for a fee statement. The constructor counts the transactions
 * to work out the page count, loads a fresh copy of a XAML page template for each page, then
 * writes text blocks at fixed canvas coordinates onto each page. All state lives in instance
 * fields set in that order, so InitValues must run before GetFixedDocument, which must run before
 * any AddText call. Rows go 25 to a page, and the first transaction is printed as the balance
 * brought forward. Each later row shows a running balance recomputed from the start, and the
 * result is left in FixedDocSeq.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Windows;
using System.Windows.Markup;
using Helper.Models;
using System.Collections.Generic;

namespace Helper
{
    public class PrintHelper : PrintHelperBase
    {
        /// <summary>
        /// Pages needed for itemCount rows at entriesPerPage each, rounded up; read when pages are
        /// created and filled and in each page footer.
        /// </summary>
        int noOfPages;
        int itemCount;
        DocType docType;
        int entriesPerPage;
        /// <summary>
        /// The model being printed, held as object and cast back to FeesStatementModel wherever its
        /// values are read.
        /// </summary>
        object workObject;
        /// <summary>
        /// Canvas y coordinate of the first transaction row on each page.
        /// </summary>
        int startYIndex;
        /// <summary>
        /// Null until the first page is filled, then caches the looked-up name, or an empty string,
        /// for later pages.
        /// </summary>
        string customerName;

        /// <summary>
        /// Order matters: docType must be set before InitValues picks the rows per page, and the
        /// page count must exist before the template is copied and filled.
        /// </summary>
        public PrintHelper(FeesStatementModel statement)
        {
            docType = DocType.Statement;
            workObject       = statement;
            InitValues(statement.Transactions);
            GetFixedDocument(Properties.Resources.Statement);
            GenerateDocument();
        }


        /// <summary>
        /// Counts rows by enumerating the collection and sets noOfPages by ceiling division. For
        /// example, 51 rows at 25 per page give 51 / 25 = 2 with remainder 1, so 3 pages. An empty
        /// collection gives 0 pages, so no page is created or filled.
        /// </summary>
        void InitValues(IEnumerable collection)
        {
            startYIndex = 318;
            noOfPages = 1;
            itemCount = 0;
            // Placeholder document until GetFixedDocument replaces it.
            FixedDocSeq = new FixedDocument();
            entriesPerPage = 25;
            if (docType == DocType.StockTaking)
            {
                entriesPerPage = 27;
            }
            foreach (var item in collection)
            {
                itemCount++;
            }
            noOfPages = itemCount / entriesPerPage;

            if (itemCount % entriesPerPage > 0)
            {
                noOfPages++;
            }
        }

        void GetFixedDocument(string fileContent)
        {
            FixedDocument fd = new FixedDocument();
            FixedPage fp = null;

            PageContent pg = new PageContent();
            // Pages are counted from 1 in this loop, but the document stores them from index 0,
            // which is how the rest of the class addresses them.
            for (int i = 1; i <= noOfPages; i++)
            {
                // The template is parsed again for each page because a WPF element can have only
                // one parent, so each page needs its own FixedPage instance.
                StringReader strReader = new StringReader(fileContent);
                XmlReader xReader = XmlReader.Create(strReader);

                // The template's root must be a FixedPage; otherwise fp is null and the next line
                // throws NullReferenceException.
                fp = XamlReader.Load(xReader) as FixedPage;

                fp.Margin = new Thickness(0);
                pg = new PageContent();
                pg.Margin = new Thickness(0);
                fp.MaxWidth = 793.76;
                fp.MinHeight = 1122.56;

                ((IAddChild)pg).AddChild(fp);
                fd.Pages.Add(pg);
            }

            FixedDocSeq = fd;
            // Sets the paginator's page size to the same width and height given to each page.
            FixedDocSeq.DocumentPaginator.PageSize = new Size(793.76, 1122.56);
        }

        /// <summary>
        /// Writes one line of text at (left, top) on the Canvas that must be the first child of the
        /// page's root, or the cast throws. Text longer than 45 characters is cut to its first 45
        /// plus "...", so a 50-character string prints as 48 characters.
        /// </summary>
        void AddText(int pageNo, string text, string fontName, double fontSize, bool isBold, double rotateAngle, Color fontColor, double left, double top)
        {
            TextBlock inputText = new TextBlock();

            inputText.TextWrapping = TextWrapping.NoWrap;
            inputText.MaxWidth = 340;
            inputText.MaxHeight = 60;
            inputText.FontFamily = new FontFamily(fontName);
            inputText.FontSize = fontSize;
            inputText.Foreground = new SolidColorBrush(fontColor);
            if (isBold)
                inputText.FontWeight = FontWeights.Bold;
            else
                inputText.FontWeight = FontWeights.Normal;

            RotateTransform rotate = new RotateTransform(rotateAngle);
            inputText.RenderTransform = rotate;

            inputText.Text = text;
            if (inputText.Text.Length > 45)
            {
                inputText.Text = inputText.Text.Substring(0, 45) + "...";
            }

            Canvas.SetLeft(inputText, left);
            Canvas.SetTop(inputText, top);

            ((Canvas)FixedDocSeq.Pages[pageNo].GetPageRoot(false).Children[0]).Children.Add(inputText);
        }

        /// <summary>
        /// Same placement as the overload above, but the caller sets width, height and wrapping,
        /// and the text is never truncated; the name and period use it so long values wrap inside a
        /// 300 by 200 box.
        /// </summary>
        void AddText(int pageNo, string text, string fontName, double fontSize, bool isBold, double rotateAngle, Color fontColor, double left, double top, double maxWidth, double maxHeight, TextWrapping wrapping)
        {
            TextBlock inputText = new TextBlock();

            inputText.TextWrapping = wrapping;
            inputText.MaxWidth = maxWidth;
            inputText.MaxHeight = maxHeight;
            inputText.FontFamily = new FontFamily(fontName);
            inputText.FontSize = fontSize;
            inputText.Foreground = new SolidColorBrush(fontColor);
            if (isBold)
                inputText.FontWeight = FontWeights.Bold;
            else
                inputText.FontWeight = FontWeights.Normal;

            RotateTransform rotate = new RotateTransform(rotateAngle);
            inputText.RenderTransform = rotate;

            inputText.Text = text;
            Canvas.SetLeft(inputText, left);
            Canvas.SetTop(inputText, top);
            ((Canvas)FixedDocSeq.Pages[pageNo].GetPageRoot(false).Children[0]).Children.Add(inputText);
        }

        /// <summary>
        /// Shorthand overloads that fix the font to Palatino Linotype, black and unrotated, with
        /// size 14 and normal weight where not given.
        /// </summary>
        void AddText(int pageNo, string text,  double left, double top)
        {
            AddText(pageNo, text, "Palatino Linotype", 14, false, 0, Colors.Black, left, top);
        }

        void AddText(int pageNo, string text, double fontSize, double left, double top)
        {
            AddText(pageNo, text, "Palatino Linotype", fontSize, false, 0, Colors.Black, left, top);
        }

        void AddText(int pageNo, string text, double fontSize, bool isBold, double left, double top)
        {
            AddText(pageNo, text, "Palatino Linotype", fontSize, isBold, 0, Colors.Black, left, top);
        }

        /// <summary>
        /// Turns a document-wide row index into a y coordinate on its page, 22 units per row below
        /// startYIndex. For example, row 27 on page 1 with 25 rows per page is the third row there,
        /// so y = 318 + 2 * 22 = 362.
        /// </summary>
        double GetYPositionFromIndex(int pageNumber, int itemIndex)
        {
            int itemNo = itemIndex - (entriesPerPage * pageNumber);
            return startYIndex + itemNo * 22;

        }

        /// <summary>
        /// Waits for the lookup, so the name is on the page before the document is returned and a
        /// failed lookup is thrown to the caller. The name found for the first page serves the rest.
        /// </summary>
        void AddCustomerName(int pageNumber)
        {
            if (customerName == null)
            {
                // Set before the switch, so a document type with no case keeps an empty name and
                // later pages skip the lookup.
                customerName = "";
                switch (docType)
                {
                    case DocType.Statement: customerName = DataAccess.GetNameOfStudent(((FeesStatementModel)workObject).StudentID).Result; break;
                    case DocType.Invoice: customerName = DataAccess.GetNameOfStudent(((StudentModel)workObject).StudentID).Result; break;

                }
            }
            AddText(pageNumber, customerName, "Palatino Linotype", 14, true, 0, Colors.Black, 450, 104, 300, 200, TextWrapping.Wrap);
            
        }

        void AddStatementPeriod(int pageNumber, DateTime startDate, DateTime endDate)
        {
            // Both dates use a two-digit day, abbreviated month and four-digit year; month names
            // follow the current culture.
            string strPeriod = startDate.ToString("dd-MMM-yyyy") + " to " + endDate.ToString("dd-MMM-yyyy");
            AddText(pageNumber, "Period:", "Segoe UI", 14, false, 0, Colors.Black, 363, 160, 300, 200, TextWrapping.Wrap);
            AddText(pageNumber, strPeriod, "Palatino Linotype", 14, true, 0, Colors.Black, 450, 160, 300, 200, TextWrapping.Wrap);
        }

        void GenerateDocument()
        {
            // Only the statement type has a generator, and the constructor sets docType to
            // Statement.
            switch (docType)
            {
                case DocType.Statement:     GenerateStatement(); break;
               
            }
        }

        void AddPageNumber(int pageNumber)
        {            
            // pageNumber is zero-based, so page index 0 of 3 prints as "Page 1|3".
            AddText(pageNumber, "Page " + (pageNumber + 1) + "|" + noOfPages, 14, true, 700, 1035);
        }

        /// <summary>
        /// Prints today's date in the header; this method and the next differ only in vertical
        /// position, 65 versus 60.
        /// </summary>
        void AddCurrentDateInv(int pageNumber)
        {
            AddText(pageNumber, System.DateTime.Now.ToString("dd-MMM-yyyy"), 14, true, 620, 65);
        }

        void AddCurrentDateSta(int pageNumber)
        {
            AddText(pageNumber, System.DateTime.Now.ToString("dd-MMM-yyyy"), 14, true, 620, 60);
        }

        /// <summary>
        /// Fills each page in turn. The name lookup runs on page 0 and is reused, every page gets
        /// the total area, footer, date and period, and the rows are split by page.
        /// </summary>
        void GenerateStatement()
        {
            for (int pageNumber = 0; pageNumber < noOfPages; pageNumber++)
            {
                AddCustomerName(pageNumber: pageNumber);
                AddTransactionsTotal(pageNumber);
                AddTransactionItems(pageNumber);
                AddPageNumber(pageNumber);
                AddCurrentDateSta(pageNumber);
                AddStatementPeriod(pageNumber, ((FeesStatementModel)workObject).StartDate, ((FeesStatementModel)workObject).EndDate);
            }
        }

        void AddTransactionsTotal(int pageNumber)
        {

            // Starting font size and x position for the total, reduced when the formatted amount
            // is long.
            int fSize = 18;
            int xOffset = 676;

            // Length is measured on the N2 text with group separators. 1234.56 formats as 1,234.56
            // (8 characters), which drops it to 16 points at x 667. 1234567.89 formats as
            // 1,234,567.89 (12 characters) and drops further to 13 points.
            if ((((FeesStatementModel)workObject).TotalAmt).ToString("N2").Length >= 8)
            {
                fSize = 16;
                xOffset = 667;
                if (((FeesStatementModel)workObject).TotalAmt.ToString("N2").Length > 10)
                {
                    fSize = 13;
                }
            }


            // Only the first page shows the total; later pages print a dash in its place at a
            // fixed size.
            if (pageNumber == 0)
            {
                AddText(pageNumber, ((FeesStatementModel)workObject).TotalAmt.ToString("N2"), fSize, true, xOffset, 935);
            }
            else
            {
                AddText(pageNumber, "-", 18, true, 676, 940);
            }
        }
        void AddTransactionItems(int pageNumber)
        {
            // Rows for this page form the half-open range [start, end), clipped to itemCount. With
            // 51 rows at 25 per page, page 2 covers indexes 50 up to 51, which is one row.
            int startItem    = entriesPerPage * pageNumber;
            int endItem = entriesPerPage * (pageNumber + 1); 

            if (startItem < 0) startItem = 0;
            if (endItem > itemCount) endItem = itemCount;

            for (int itemIndex = startItem; itemIndex < endItem; itemIndex++)
            {
                AddTransactionItem(pageNumber, itemIndex);
            }
        }

        void AddTransactionItem(int pageNumber, int itemIndex)
        {
            // Row 0 is the balance brought forward: dashes fill the date and reference columns,
            // and its amount goes straight into the balance column at x 676.
            if (itemIndex == 0)
            {
                AddText(pageNumber, "   -", 12, 26, GetYPositionFromIndex(pageNumber, itemIndex));
                AddText(pageNumber, "   -", 12, 126, GetYPositionFromIndex(pageNumber, itemIndex));
                AddText(pageNumber, "BAlANCE B/F", 12, 300, GetYPositionFromIndex(pageNumber, itemIndex));
                AddText(pageNumber, ((FeesStatementModel)workObject).Transactions[itemIndex].TransactionAmt.ToString("N2"), 12, 676, GetYPositionFromIndex(pageNumber, itemIndex));
            }
            else
            {
                // Builds the reference text from the transaction ID's string form. If that
                // contains a dot, space or dash, it is split on those characters, and the tokens
                // that parse as decimals are kept and joined with dashes, so an ID text of A-12 34
                // gives 12-34.
                var desc = ((FeesStatementModel)workObject).Transactions[itemIndex].TransactionID.ToString();
                bool isFirst =false;
                if ((desc.Contains("-") || desc.Contains(" ") || desc.Contains(".")))
                {
                    isFirst = false;
                    var arr = desc.Split(new char[] { '.', ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in arr)
                    {
                        decimal n;
                        if (decimal.TryParse(item, out n))
                        {
                            if (isFirst)
                            {
                                desc += "-" + item;
                            }
                            else
                            {
                                isFirst = true;
                                desc = item;
                            }
                        }
                        
                    }
                    // If no token is numeric, the second token is used instead, so A-B gives B.
                    if (!isFirst)
                    {
                        desc = ((FeesStatementModel)workObject).Transactions[itemIndex].TransactionID.ToString().Split(new char[] { '.', ' ', '-' }, StringSplitOptions.RemoveEmptyEntries)[1];
                    }

                }
                // Columns by x: date 26, reference 126, description 300, debit 506, credit 586,
                // balance 676.
                AddText(pageNumber, ((FeesStatementModel)workObject).Transactions[itemIndex].DateOfTransaction.ToString("dd - MMM - yyyy"), 12, 26, GetYPositionFromIndex(pageNumber, itemIndex));
                AddText(pageNumber, ((FeesStatementModel)workObject).Transactions[itemIndex].Description.ToString(), 12, 300, GetYPositionFromIndex(pageNumber, itemIndex));
                // A type that is neither debit nor credit prints no amount or reference.
                if (((FeesStatementModel)workObject).Transactions[itemIndex].TransactionType == TransactionTypes.Debit)
                {
                    //dbt
                    AddText(pageNumber, ((FeesStatementModel)workObject).Transactions[itemIndex].TransactionAmt.ToString("N2"), 12, 506, GetYPositionFromIndex(pageNumber, itemIndex));
                    // Debits carry an S- prefix on the reference, and credits, below, a P- prefix.
                    AddText(pageNumber, "S-" + desc, 12, 126, GetYPositionFromIndex(pageNumber, itemIndex));
                }
                if (((FeesStatementModel)workObject).Transactions[itemIndex].TransactionType == TransactionTypes.Credit)
                {
                    //add credit
                    AddText(pageNumber, ((FeesStatementModel)workObject).Transactions[itemIndex].TransactionAmt.ToString("N2"), 12, 586, GetYPositionFromIndex(pageNumber, itemIndex));
                    AddText(pageNumber, "P-" + desc, 12, 126, GetYPositionFromIndex(pageNumber, itemIndex));
                }
                // Every row after the opening one prints the running balance, including rows whose
                // type prints no amount.
                AddText(pageNumber, CalculateBalance(itemIndex), 12, 676, GetYPositionFromIndex(pageNumber, itemIndex));

            }
        }
        /// <summary>
        /// The running balance up to this row: the balance brought forward (row 0) plus debits less
        /// credits.
        /// </summary>
        string CalculateBalance(int itemIndex)
        {
            // Sums from row 0 on each call, and rows that are neither debit nor credit leave the
            // balance unchanged. For example, a balance brought forward of 100.00, a debit of
            // 50.00 and a credit of 30.00 give 150.00 at row 1 and 120.00 at row 2.
            var transactions = ((FeesStatementModel)workObject).Transactions;
            decimal balance = transactions[0].TransactionAmt;
            for (int i = 1; i <= itemIndex; i++)
            {
                if (transactions[i].TransactionType == TransactionTypes.Debit)
                    balance += transactions[i].TransactionAmt;
                if (transactions[i].TransactionType == TransactionTypes.Credit)
                    balance -= transactions[i].TransactionAmt;
            }
            return balance.ToString("N2");
        }

        /// <summary>
        /// The constructor sets Statement; StockTaking would raise the rows per page to 27 in
        /// InitValues.
        /// </summary>
        enum DocType
        {
            Invoice,
            Statement,
            StockTaking
        }
    }
}
