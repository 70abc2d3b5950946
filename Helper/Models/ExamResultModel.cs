/*
 * Holds one student's result for one exam as an observable model: three integer keys and a
 * collection of per-subject entries. Each setter raises a change notification only when the new
 * value differs from the stored one. Reset returns every property to its starting state through
 * those same setters, so bound views see the change.
 */
using Helper.Models;
using System.Collections.ObjectModel;

namespace Helper.Models
{
    public class ExamResultModel : ModelBase
    {
        int      examResultID;
        int      examID;
        int      studentID;
        /// <summary>
        /// Per-subject scores; Reset replaces the collection as a whole, so code holding the old
        /// collection keeps the old items.
        /// </summary>
        ObservableCollection<ExamResultSubjectModel> entries;

        /// <summary>
        /// The zero IDs raise no notification here, since the fields already start at 0, while
        /// Entries goes from null to a new collection and raises one.
        /// </summary>
        public ExamResultModel()
        {
            ExamResultID   = 0;
            StudentID      = 0;
            ExamID         = 0;
            Entries        = new ObservableCollection<ExamResultSubjectModel>();
        }
        

        public int ExamResultID
        {
            get
            {
                return examResultID;
            }

            set
            {
                if (value != examResultID)
                {
                    examResultID = value;
                    NotifyPropertyChanged("ExamResultID");
                }
            }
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

        public int ExamID
        {
            get
            {
                return examID;
            }

            set
            {
                if (value != examID)
                {
                    examID = value;
                    NotifyPropertyChanged("ExamID");
                }
            }
        }

        public ObservableCollection<ExamResultSubjectModel> Entries
        {
            get
            {
                return entries;
            }

            set
            {
                // Comparison is by reference: adding or removing items in the current collection
                // does not pass through here and is reported only by the collection's own change
                // events.
                if (value != entries)
                {
                    entries = value;
                    NotifyPropertyChanged("Entries");
                }
            }
        }
        public override void Reset()
        {
            ExamResultID       = 0;
            StudentID         = 0;
            ExamID            = 0;
            Entries           = new ObservableCollection<ExamResultSubjectModel>();
        }


    }
}
