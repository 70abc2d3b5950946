/*
 * Holds a student's fees statement as bindable properties. Each setter stores the value and raises
 * PropertyChanged only when the value differs, so assigning an equal value is silent. The
 * constructor calls Reset, which goes through the same setters. A new model therefore has student
 * 0, both dates at the current time, a zero total and an empty transaction list.
 */
using System;
using System.Collections.ObjectModel;

namespace Helper.Models
{
    /// <summary>
    /// A student's fees statement for a period. The first transaction is the balance brought
    /// forward.
    /// </summary>
    public class FeesStatementModel : ModelBase
    {
        int      studentID;
        DateTime startDate;
        DateTime endDate;
        decimal  totalAmt;
        /// <summary>
        /// The setter compares collections by reference. Adding or removing items in the same
        /// collection raises no Transactions change, only the collection's own events.
        /// </summary>
        ObservableCollection<TransactionModel> transactions;

        public FeesStatementModel()
        {
            Reset();
        }

        public int StudentID
        {
            get
            {
                return studentID;
            }

            set
            {
                if (value != studentID)
                {
                    studentID = value;
                    NotifyPropertyChanged("StudentID");
                }
            }
        }

        public DateTime StartDate
        {
            get
            {
                return startDate;
            }

            set
            {
                if (value != startDate)
                {
                    startDate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        public DateTime EndDate
        {
            get
            {
                return endDate;
            }

            set
            {
                if (value != endDate)
                {
                    endDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public decimal TotalAmt
        {
            get
            {
                return totalAmt;
            }

            set
            {
                if (value != totalAmt)
                {
                    totalAmt = value;
                    NotifyPropertyChanged("TotalAmt");
                }
            }
        }

        public ObservableCollection<TransactionModel> Transactions
        {
            get
            {
                return transactions;
            }

            set
            {
                if (value != transactions)
                {
                    transactions = value;
                    NotifyPropertyChanged("Transactions");
                }
            }
        }

        public override void Reset()
        {
            StudentID    = 0;
            // DateTime.Now is read once for each date and includes the time of day, so the two
            // dates can differ by a few ticks.
            StartDate    = DateTime.Now;
            EndDate      = DateTime.Now;
            TotalAmt     = 0;
            // Reset always assigns a new collection, so a view bound to Transactions is told to
            // rebind instead of keeping the old list.
            Transactions = new ObservableCollection<TransactionModel>();
        }
    }
}
