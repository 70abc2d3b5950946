/*
 * Extends a subject with an exam score, a remarks string and the ID of the exam result it belongs
 * to. Like the other models, each setter raises a change notification only when it receives a
 * different value.
 */
namespace Helper.Models
{
    public class ExamResultSubjectModel:SubjectModel
    {
        string                   remarks;
        decimal                  score;
        int                      examResultID;

        public ExamResultSubjectModel()
        {

        }
        /// <summary>
        /// Copies only the subject's name and ID; score and the result ID start at 0 and remarks at
        /// null.
        /// </summary>
        public ExamResultSubjectModel(SubjectModel sm)
        {
            NameOfSubject = sm.NameOfSubject;
            SubjectID     = sm.SubjectID;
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


        public decimal Score
        {
            get
            {
                return score;
            }

            set
            {
                // decimal equality ignores scale, so changing 1.0 to 1.00 raises no notification.
                if (value != score)
                {
                    score = value;
                    NotifyPropertyChanged("Score");
                }
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                if (value != remarks)
                {
                    remarks = value;
                    NotifyPropertyChanged("Remarks");
                }
            }
        }

        /// <summary>
        /// Clears score and remarks after the base reset; ExamResultID keeps its value, and Remarks
        /// becomes an empty string rather than null.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            Score = 0;
            Remarks = "";
        }

    }
}
