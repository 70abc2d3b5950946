/*
 * Holds one statement row: type, date, ID, description and amount. The parameterless constructor
 * fills neutral defaults (type All, the current local time, empty text, zero), the full
 * constructor copies each argument, and the balance constructor sets only ID and amount.
 */
using System;
using System.Linq;

namespace Helper.Models
{
    /// <summary>
    /// Plain data with no change notification, so the user interface will not see later edits.
    /// </summary>
    public class TransactionModel
    {
        public TransactionModel()
        {
            TransactionID = 0;
            TransactionType = TransactionTypes.All;
            DateOfTransaction = DateTime.Now;
            Description = "";
            TransactionAmt = 0;
        }
        public TransactionModel(int transactionID, TransactionTypes transactionType, DateTime dateOfTransaction,string description,decimal transactionAmt)
        {
            TransactionID     = transactionID;
            TransactionType   = transactionType;
            DateOfTransaction = dateOfTransaction;
            Description       = description;
            TransactionAmt    = transactionAmt;
        }

        // The balance brought forward.
        public TransactionModel(decimal bbf)
        {
            TransactionID = 0;
            // Description stays null and the date stays DateTime.MinValue here, so such a row
            // suits only index 0, where PrintHelper reads just the amount.
            TransactionAmt = bbf;
        }
        public TransactionTypes TransactionType { get; set; }
        public System.DateTime DateOfTransaction { get; set; }
        public int TransactionID { get; set; }
        public string Description { get; set; }
        public decimal TransactionAmt { get; set; }

    
    }
}
